// константы интерфейса
public class UIConsts
{
	public const float	EFFECTS_FLY_OBSTACLE_TWEEN_TIME		= 1.0f;						// время полета к счетчику
	public const float	EFFECTS_FLY_OBSTACLE_DELAY_TIME		= 0.5f;						// задержка перед полетом

	// сцены игры
	public enum SCENE_ID
	{
		MAP,
		MATCH3
	}
}
