using System;
using System.Collections.Generic;
using System.Linq;
using GameData;
using UnityEngine;
using UnityEngine.UI;

// то, что в игре держат сцена и префабы и собирает Unity; пример и тесты строят это здесь
public static class Scene
{
	// префабы из Resources и пустые кадры-заглушки атласа предметов
	static Scene()
	{
		// Enum.GetValues includes None, so every item type, None too, gets a Slot_ frame and a
		// plain frame under the one atlas path, and LoadAll returns them together.
		foreach (ItemType type in Enum.GetValues<ItemType>())
		{
			Resources.Add("art/items/items_atlas", Art("Slot_" + type + ".png"));
			Resources.Add("art/items/items_atlas", Art(type + ".png"));
		}
		Resources.Add("Prefabs/UI/artefacts_window/ArtefactCompleteEffect", Node("ArtefactCompleteEffect", null));
		Resources.Add("Prefabs/Effects/Sunburst/SunburstMatch3", Node("SunburstMatch3", null));
		// The caption prefab carries a CanvasGroup and a Text child; the tests read that text as
		// FloatingIcon/CollectingItemCaption/Text.
		GameObject caption							= Node("CollectingItemCaption", null);
		caption.AddComponent<CanvasGroup>();
		Add<Text>("Text", caption);
		Resources.Add("Prefabs/Match3/Board/Effects/CollectingItemCaption", caption);
	}

	static Sprite Art(string name) => new Sprite { name = name };

	static GameObject Node(string name, GameObject parent)
	{
		GameObject node								= new GameObject { name = name };
		if (parent != null)
			node.transform.SetParent(parent.transform, false);
		return node;
	}

	static T Add<T>(string name, GameObject parent) where T : Component, new() => Node(name, parent).AddComponent<T>();

	// компонент потомка по пути из имен
	public static T Child<T>(Transform parent, params string[] path) => path.Aggregate(parent, (node, name) => node.Find(name)).GetComponent<T>();

	// ряд сета в окне коллекций с префабами слотов и спрайтами наград
	public static ArtefactSet SetRow()
	{
		GameObject row								= Node("ArtefactSet", null);
		row.AddComponent<CanvasGroup>();
		Add<Text>("ArtifactSetName", row);
		ArtefactSet set								= row.AddComponent<ArtefactSet>();

		GameObject slot								= Node("ArtefactRequiredSlot", null);
		slot.AddComponent<PopupTrigger>();
		GameObject group							= Add<Canvas>("Group", slot).gameObject;
		Add<Image>("ItemImage", group);
		Add<Image>("CountBackImage", group);
		Add<Text>("CountText", group);
		Add<Image>("SilhouetteImage", slot);
		set.ArtefactRequiredSlotPrefab				= slot;

		GameObject reward							= Node("ArtefactRewardSlot", null);
		Add<Text>("CountText", reward);
		Add<Image>("RewardImage", reward);
		Add<Image>("CheckmarkImage", reward).gameObject.AddComponent<MaskedParticles>();
		set.ArtefactRewardSlotPrefab				= reward;

		// The first four reward fields point to the same objects as RewardSprites; the other three
		// sprites exist only in their own fields.
		set.RewardSprites							= new List<Sprite> { Art("GoldBar"), Art("PhoenixFeather"), Art("GoldKey"), Art("SlotToken") };
		set.GoldBarReward							= set.RewardSprites[0];
		set.PhoenifFeatherReward					= set.RewardSprites[1];
		set.GoldKeyReward							= set.RewardSprites[2];
		set.SlotTokenReward							= set.RewardSprites[3];
		set.OilCanReward							= Art("OilCan");
		set.LanternReward							= Art("Lantern");
		set.TradeTicketReward						= Art("TradeTicket");
		return set;
	}

	// говорящий с портретами calm и angry, местом для облачка и префабом облачка
	public static Character Speaker()
	{
		GameObject speaker							= Node("Speaker", null);
		Character character							= speaker.AddComponent<Character>();
		Node("BubblePlace", speaker);
		foreach (string portrait in new[] { "calm", "angry" })
		{
			// Images and names are added in pairs, so index i of m_Portraits matches index i of
			// m_PortraitsNames.
			character.m_Portraits.Add(Add<Image>(portrait, speaker));
			character.m_PortraitsNames.Add(portrait);
		}

		character.m_SmallBubblePrefab				= Bubble("SmallBubble");
		character.m_BigBubblePrefab					= Bubble("BigBubble");
		return character;
	}

	// префаб облачка: подложка со своей картинкой и текст
	static GameObject Bubble(string art)
	{
		GameObject bubble							= Node(art, null);
		DialogBubble dialogBubble					= bubble.AddComponent<DialogBubble>();
		dialogBubble.m_canvasGroup					= bubble.AddComponent<CanvasGroup>();
		dialogBubble.m_Back							= Add<Image>("Back", bubble).gameObject;
		dialogBubble.m_Back.GetComponent<Image>().sprite	= Art(art);
		dialogBubble.m_Text							= Add<Text>("Text", bubble);
		return bubble;
	}
}
