// один общий экземпляр, создается при первом обращении
public class Singleton<T> where T : class, new()
{
	private static T		_instance;

	public static T Instance => _instance ??= new T();
}
