// меню матч-3: подъем собранного предмета перед полетом к счетчику
public class Match3MainMenuWindowUIController
{
	public const float	MIN_ITEM_POSITION_TO_FLY			= 100f;						// на сколько поднимается
	public const float	COLLECT_ANIMATION_TIME				= 2.0f;						// время подъема
}
