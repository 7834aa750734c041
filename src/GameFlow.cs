// ход игры: в какой сцене игрок
public class GameFlow
{
	private UIConsts.SCENE_ID			_currentScene;

	// задается при входе в сцену
	public void SetCurrentScene(UIConsts.SCENE_ID scene)
	{
		_currentScene					= scene;
	}

	public UIConsts.SCENE_ID GetCurrentScene()
	{
		return _currentScene;
	}
}
