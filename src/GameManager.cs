// менеджер игры: общие системы
public class GameManager
{
	public AtlasFramesCache		AtlasFramesCache	= new AtlasFramesCache();
	/// <summary>
	/// The tests replace this Settings' User, so each test sees its own player data.
	/// </summary>
	public Settings				Settings			= new Settings();
	public EventManager			EventManager		= new EventManager();
	public GameFlow				GameFlow			= new GameFlow();
}
