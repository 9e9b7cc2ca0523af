/// <summary>
/// Gives one shared T per type argument, created when the type is first used. The getter rebuilds
/// it if it was set to null, and the setter can replace it.
/// </summary>
public class Singleton<T> where T: new()
{
	protected static T instance = new T ();

	protected Singleton()
	{}
	
	public static T Instance
	{
		set
		{
			instance = value;
		}
		get
		{
			if (instance == null)
				instance = new T ();
			
			return instance;
		}
	}
}
