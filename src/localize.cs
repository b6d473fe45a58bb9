// The game ships in English alone, and its keys are their own English text.
public class localize
{
	
	public static string getText (string key)
	{
		return key;
	}
	
}
