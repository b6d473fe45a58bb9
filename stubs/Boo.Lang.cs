// Stand-in for the Boo runtime's callable interface, which the game's other scripts hand in as callbacks.
namespace Boo.Lang
{
	public interface ICallable
	{
		object Call (object[] args);
	}
}
