namespace GameData
{
	// типы предметов
	public enum ItemType
	{
		None,
		Gold,
		OilCan,
		PhoenixFeather,
		gold_treasure_chest_key,
		SlotToken
	}

	// типы наград за сеты
	public enum RewardType
	{
		RT_Gold,
		RT_CraftItem,
		RT_SlotTocken
	}
}
