using System.Collections.Generic;
using GameData;

// настройки игры
public class Settings
{
	public User								User					= new User();				// данные игрока
}

// данные игрока
public class User
{
	public Dictionary<string, bool>			ArtefactSetsProgress	= new Dictionary<string, bool>();	// id сета - собран ли
	public int								Gold;												// золото
	public int								Feathers;											// перья феникса
	public int								Lantern;											// фонари
	public int								SlotTokens;											// жетоны слотов

	private Dictionary<ItemType, int>		_items					= new Dictionary<ItemType, int>();	// предметы игрока

	// сколько таких предметов у игрока
	public int GetArtefactItemsCount(ItemType type)
	{
		return _items.GetValueOrDefault(type);
	}

	// добавить предметы
	public void AddItem(ItemType type, int count)
	{
		_items[type]						= GetArtefactItemsCount(type) + count;
	}

	// добавить золото
	public void AddGold(int count)
	{
		Gold								+= count;
	}
}
