/*
 * Builds and drives one row of an artefact collection window: a row of slots for required items
 * plus one reward slot, laid out from an ArtefactSetData. InitSet must run first, since it creates
 * the slots. Refill then reads the user's item counts and set progress to show counts, item
 * pictures and either the reward or a checkmark. When a set is finished, CompleteAnimation pulses
 * each slot in turn. ShowCheckMark then marks the set done, grants the reward and sends a floating
 * icon with a caption up and then toward a corner of the screen. Show and Hide fade the whole row
 * through its CanvasGroup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using GameData;
using System.Collections.Generic;

/// <summary>
/// Serialized description of one set. Id is both the localization key for the heading and the key
/// into the user's ArtefactSetsProgress. RewardInfo is read as a plain integer for gold and slot
/// tokens, and as an item name, a space and an integer for craft items, for example "GoldKey 2".
/// </summary>
[Serializable]
public class ArtefactSetData
{
	public int Priority;
	public string Id;
	public List<ItemType> RequiredItems = new List<ItemType>();
	public RewardType Reward;
	public string RewardInfo;
}

[Serializable]
public class ArtifactSetData
{
	public string Id;
	public List<ItemType> RequiredItems = new List<ItemType>();
	public RewardType Reward;
	public string RewardInfo;
}

public class ArtefactSet : MonoBehaviour
{
	private const float ALL_SLOTS_WIDTH = 620f;														// ширина области со слотами
	private const float SLOTS_DY = 150f;															// высота одного слота

	/// <summary>
	/// Local X of the reward slot, just right of the 620-wide required-slot area that starts at
	/// START_POS_X.
	/// </summary>
	private const float REWARD_SLOT_X = 652f;

	private const int START_POS_X = -310;
	private const int START_POS_Y = 100;															// стартовая позиция	

	/// <summary>
	/// Show and Hide scale this full fade length by how much alpha is still left to cover.
	/// </summary>
	private const float SHOW_HIDE_SPEED = 0.2f;														// время отображения

	public GameObject ArtefactRequiredSlotPrefab;
	public GameObject ArtefactRewardSlotPrefab;
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	public List<Transform> Slots { get; set; }														// все слоты с необходимыми предметами
	public Transform RewardSlot { get; set; }														// слот награды
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	private ArtefactSetData _data;
	/// <summary>
	/// Reward slot sprites by index as Refill reads them: 0 gold, 1 phoenix feather, 2 gold key, 3
	/// slot token.
	/// </summary>
	public List<Sprite> RewardSprites;
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	private int _slotNumber;
	private GameObject _sunburstPrefab;
	/// <summary>
	/// Loaded in Start; ShowCollectedAnimaion instantiates it, so the reward animation depends on
	/// Start having run.
	/// </summary>
	private GameObject _itemNamePrefab;
	/// <summary>
	/// Icons for the floating reward animation, picked by addTreasureImage from the icon name that
	/// AddRewardForSet chooses.
	/// </summary>
	public Sprite GoldBarReward;
	public Sprite OilCanReward;
	public Sprite PhoenifFeatherReward;
	public Sprite LanternReward;
	public Sprite GoldKeyReward;
	public Sprite SlotTokenReward;
	public Sprite TradeTicketReward;

	// инициализация
	public void InitSet(int pageNumber, int onPageNumber, ArtefactSetData data)
	{
		_data						= data;
		name						= data.Id;
		//-------------------
		Slots						= new List<Transform>();
		// Rows stack downward by SLOTS_DY per position on the page: onPageNumber 2 gives local Y
		// 100 - 300 = -200.
		transform.localPosition		= new Vector3(START_POS_X, START_POS_Y - onPageNumber*SLOTS_DY, -0.1f);

		// Slots share the 620 width. Ten items would get 62 each, so the width is doubled to 124
		// and the items wrap into two rows of five, matching five items at 620/5 = 124.
		float width					= ALL_SLOTS_WIDTH / _data.RequiredItems.Count;
		if (_data.RequiredItems.Count == 10) width *= 2f;
		for (int i = 0; i < _data.RequiredItems.Count; i++)
		{
			GameObject slotObject	= Instantiate(ArtefactRequiredSlotPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			Transform requiredSlot	= slotObject.transform;
			requiredSlot.parent		= transform;
			requiredSlot.SetAsLastSibling();
			// Five slots per row, with integer division giving the row: at width 124, item i = 7
			// goes to x = 2*124 = 248, y = -(7/5)*150 = -150.
			requiredSlot.localPosition = new Vector3(i % 5 * width, -(i / 5) * SLOTS_DY, -0.1f);

			Slots.Add(requiredSlot);

			// The slot prefab needs children named Group, SilhouetteImage and Group/ItemImage;
			// Find returns null otherwise and the GetComponent calls throw.
			Transform group			= requiredSlot.Find("Group");
			Image silhouetteImage	= requiredSlot.Find("SilhouetteImage").GetComponent<Image>();
			Image itemImage			= group.Find("ItemImage").GetComponent<Image>();

			// Sprite names come from the ItemType name: the silhouette adds the Slot_ prefix, the
			// item image uses the bare name, both from the same atlas.
			silhouetteImage.sprite	= Singleton<GameManager>.Instance.AtlasFramesCache.CreateSpriteFromAtlas("art/items/items_atlas", "Slot_" + _data.RequiredItems[i] + ".png");
			silhouetteImage.SetNativeSize();

			itemImage.sprite		= Singleton<GameManager>.Instance.AtlasFramesCache.CreateSpriteFromAtlas("art/items/items_atlas", _data.RequiredItems[i] + ".png");
			itemImage.SetNativeSize();

			// The item type name doubles as the popup text id.
			requiredSlot.GetComponent<PopupTrigger>().SetTextId(_data.RequiredItems[i].ToString());
		}

		GameObject rewardSlotObject	= Instantiate(ArtefactRewardSlotPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		RewardSlot					= rewardSlotObject.transform;
		RewardSlot.parent			= transform;
		RewardSlot.SetAsLastSibling();
		// Integer division centres the reward slot vertically. Ten items give 10/5/2 = 1 and Y =
		// -1*150/2 = -75, halfway between the two rows; fewer than ten give 0.
		RewardSlot.localPosition	= new Vector3(REWARD_SLOT_X, -(_data.RequiredItems.Count/5/2) * SLOTS_DY/2, -0.1f);

		// Only sets the localized heading; counts and the reward appear once Refill is called.
		ReInit();

		// Only sets on the first page start visible; the rest wait for Show or ShowForce.
		if (pageNumber != 0)
			gameObject.SetActive(false);
	}

	// установить собранные предметы
	public void Refill()
	{
		// Relies on Slots matching RequiredItems one to one, as InitSet builds them.
		for (int i = 0; i < _data.RequiredItems.Count; i++)
		{
			Transform requiredSlot			= Slots[i];
			Transform group					= requiredSlot.Find("Group");
			// Puts the slot contents on the UI sorting layer at order 2 on every refill.
			group.GetComponent<Canvas>().sortingLayerName = "UI";
			group.GetComponent<Canvas>().sortingOrder = 2;
			Image itemImage					= group.Find("ItemImage").GetComponent<Image>();
			Image countBackImage			= group.Find("CountBackImage").GetComponent<Image>();
			Text countText					= group.Find("CountText").GetComponent<Text>();

			int artefactItemsCount			= Singleton<GameManager>.Instance.Settings.User.GetArtefactItemsCount(_data.RequiredItems[i]);
			// The number and its badge appear only from two up. Zero also hides the item image so
			// only the silhouette shows; one shows the item without a number.
			if (artefactItemsCount < 2)
			{
				countBackImage.color		= new Color(1, 1, 1, 0);
				countText.text				= string.Empty;
			}
			else
			{
				countBackImage.color		= new Color(1, 1, 1, 1);
				countText.text				= artefactItemsCount.ToString();
			}

			if (artefactItemsCount == 0)
				itemImage.color				= new Color(1, 1, 1, 0);
			else
				itemImage.color				= new Color(1, 1, 1, 1);
		}

		Text rewardCountText				= RewardSlot.Find("CountText").GetComponent<Text>();
		Image rewardImage					= RewardSlot.Find("RewardImage").GetComponent<Image>();
		Image checkmarkImage				= RewardSlot.Find("CheckmarkImage").GetComponent<Image>();

		// A completed set hides the reward picture and text and shows the checkmark at full scale;
		// otherwise the checkmark is scaled to zero.
		if (Singleton<GameManager>.Instance.Settings.User.ArtefactSetsProgress[_data.Id])
		{
			rewardImage.color				= new Color(1, 1, 1, 0);
			checkmarkImage.transform.localScale = new Vector3(1, 1, 1);
			rewardCountText.text			= string.Empty;
		}
		else
		{
			rewardImage.color				= new Color(1, 1, 1, 1);
			checkmarkImage.transform.localScale = new Vector3(0, 0, 0);
			string rewardInfo				= _data.RewardInfo;
			// The raw RewardInfo is shown by default. Feather and key rewards replace it with the
			// number after the name, so "PhoenixFeather 3" shows 3.
			rewardCountText.text			= rewardInfo;
			Sprite sprite					= null;
			switch (_data.Reward)
			{
				case RewardType.RT_Gold:
					sprite					= RewardSprites[0];
					break;
				case RewardType.RT_CraftItem:
					// Craft items other than PhoenixFeather and GoldKey keep the full RewardInfo
					// as text and a null sprite; for those two names words[1] must exist.
					string[] words			= rewardInfo.Split(' ');
					string itemName			= words[0];
					if (itemName == "PhoenixFeather")
					{
						rewardCountText.text = words[1];
						sprite				= RewardSprites[1];
					}
					if (itemName == "GoldKey")
					{
						rewardCountText.text = words[1];
						sprite				= RewardSprites[2];
					}
					break;
				case RewardType.RT_SlotTocken:
					sprite					= RewardSprites[3];
					break;
			}
			rewardImage.sprite				= sprite;
		}
	}

	// показать
	public void Show()
	{
		gameObject.SetActive(true);
		// Raycasts turn on at once, so the row takes clicks while it fades in.
		gameObject.GetComponent<CanvasGroup>().blocksRaycasts	= true;
		// Cancelling first stops a running Hide, whose completion would otherwise deactivate the
		// row.
		LeanTween.cancel(gameObject);
		// Duration scales with the distance left: from alpha 0.5 the fade takes 0.2*(1-0.5) = 0.1
		// s, and from alpha 1 it takes zero.
		LeanTween.value(gameObject, gameObject.GetComponent<CanvasGroup>().alpha, 1, SHOW_HIDE_SPEED*(1 - gameObject.GetComponent<CanvasGroup>().alpha))
			.setOnUpdate((float val) => {
				gameObject.GetComponent<CanvasGroup>().alpha = val;
				});
	}

	// спрятать с анимацией
	public void Hide()
	{
		// Clicks stop as soon as hiding starts, before the fade ends.
		gameObject.GetComponent<CanvasGroup>().blocksRaycasts	= false;
		LeanTween.cancel(gameObject);
		// Duration is 0.2 times the current alpha, so a half-visible row hides in 0.1 s; the row
		// is deactivated only when the fade completes.
		LeanTween.value(gameObject, gameObject.GetComponent<CanvasGroup>().alpha, 0, SHOW_HIDE_SPEED * gameObject.GetComponent<CanvasGroup>().alpha)
			.setOnUpdate((float val) => {
				gameObject.GetComponent<CanvasGroup>().alpha = val;
			})
			.setOnComplete(() => {
				gameObject.SetActive(false);
			});
	}

	// показать без анимации
	public void ShowForce()
	{
		gameObject.SetActive(true);
		LeanTween.cancel(gameObject);
		gameObject.GetComponent<CanvasGroup>().alpha			= 1;
		gameObject.GetComponent<CanvasGroup>().blocksRaycasts	= true;
	}

	// спрятать без анимации
	public void HideForce()
	{
		gameObject.SetActive(false);
		// Cancelling drops any running fade and a pending Hide completion, so alpha stays at 0.
		LeanTween.cancel(gameObject);
		gameObject.GetComponent<CanvasGroup>().alpha			= 0;
		gameObject.GetComponent<CanvasGroup>().blocksRaycasts	= false;
	}

	// узнать id этого сета
	public string GetArtifactSetName()
	{
		return _data.Id;
	}

	// можно ли собрать этот сет
	public bool IsCanCompleteArtifactSet()
	{
		// A set already marked done can't be completed again; otherwise every required item needs
		// a count above zero. An empty RequiredItems list gives true as long as the set isn't
		// done.
		if (Singleton<GameManager>.Instance.Settings.User.ArtefactSetsProgress[_data.Id])
			return false;

		for (int i = 0; i < _data.RequiredItems.Count; i++)
		{
			if (Singleton<GameManager>.Instance.Settings.User.GetArtefactItemsCount(_data.RequiredItems[i]) <= 0)
				return false;
		}

		return true;
	}

	// анимация сбора сета
	public void CompleteAnimation()
	{
		// Effects start 0.25 s apart and the checkmark comes 0.25 s after the last one starts: 4
		// slots give effects at 0, 0.25, 0.5 and 0.75 s and the checkmark at 1.25 s.
		float checkmarkDelay														= Slots.Count * 0.25f + 0.25f;

		_slotNumber																	= 0;
		// Invoke calls by method name, so renaming CreateEffect or ShowCheckMark breaks these
		// calls. Each call runs the same method, which takes its slot from _slotNumber.
		for (int i = 0; i < Slots.Count; i++)
			Invoke("CreateEffect", i*0.25f);
		Invoke("ShowCheckMark", checkmarkDelay);
	}

	// появление эффекта
	private void CreateEffect()
	{
		// The effect is parented to the current slot at its centre and put first among its
		// children, so the slot contents draw over it. It is destroyed after 3.5 s.
		GameObject effect															= (GameObject)Instantiate(Resources.Load("Prefabs/UI/artefacts_window/ArtefactCompleteEffect"));
		effect.transform.parent														= Slots[_slotNumber].transform;
		effect.transform.localPosition												= new Vector3(0, 0, -0.1f);
		effect.transform.SetAsFirstSibling();
		Destroy(effect, 3.5f);

		// Pulses to 115% of the slot's current scale and back, as a ping-pong loop with a count of
		// 2.
		Vector3 scale																= Slots[_slotNumber].localScale;
		scale.x																		*= 1.15f;
		scale.y																		*= 1.15f;
		LeanTween.scale(Slots[_slotNumber].gameObject, scale, 0.3f).setLoopPingPong().setLoopCount(2);

		// Moves on to the slot for the next delayed call.
		_slotNumber																	+= 1;
	}

	// появление галочки награды
	private void ShowCheckMark()
	{
		Text rewardCountText		= RewardSlot.Find("CountText").GetComponent<Text>();
		Image rewardImage			= RewardSlot.Find("RewardImage").GetComponent<Image>();
		// The reward picture and its count fade out over 0.5 s while the checkmark appears at
		// once.
		rewardImage.CrossFadeAlpha(0f, 0.5f, false);
		Transform checkmarkImage	= RewardSlot.Find("CheckmarkImage");
		checkmarkImage.localScale	= new Vector3(1, 1, 1);
		rewardCountText.CrossFadeAlpha(0f, 0.5f, false);

		// добавляем награду
		AddRewardForSet();

		// Set DestroyOnComplete and PlayTime before Init and Play, so the checkmark particles run
		// for one second.
		MaskedParticles maskedParticles	= checkmarkImage.GetComponent<MaskedParticles>();
		maskedParticles.DestroyOnComplete = false;
		maskedParticles.PlayTime		= 1f;
		maskedParticles.Init();
		maskedParticles.Play();
	}
	//------------------------------------------------------------------------
	// / добавление награды за сборку сета /
	//------------------------------------------------------------------------
	private void AddRewardForSet()
	{
		// Progress is marked before any reward is granted, so IsCanCompleteArtifactSet turns false
		// and Refill shows the checkmark from now on.
		Singleton<GameManager>.Instance.Settings.User.ArtefactSetsProgress[_data.Id] = true;
		// count stays 1 for rewards without a number (OilCan, Lantern) and feeds the caption.
		// iconName picks both the icon sprite and the caption's localization key.
		int count			= 1;
		ItemType itemType	= ItemType.None;
		string iconName		= "---";
		switch (_data.Reward)
		{
			case RewardType.RT_Gold:															// золото
				itemType	= ItemType.Gold;
				// Gold RewardInfo must be a plain integer, since int.Parse throws on anything
				// else. The gold is added only after the delay, while the floating icon starts at
				// once.
				count		= int.Parse(_data.RewardInfo);
				LeanTween.delayedCall(UIConsts.EFFECTS_FLY_OBSTACLE_TWEEN_TIME + 2.5f, () => {
					AddGoldBar(count);
				});
				iconName	= "Gold";
				break;
			case RewardType.RT_CraftItem:														// предмет из мастерской
				// RewardInfo is split on spaces into a name and, for PhoenixFeather and GoldKey, a
				// count in the second word; OilCan and Lantern each give one.
				string[] words			= _data.RewardInfo.Split(' ');
				string itemName			= words[0];
				if (itemName == "OilCan")
				{
					itemType			= ItemType.OilCan;
					Singleton<GameManager>.Instance.Settings.User.AddItem(ItemType.OilCan, 1);
					iconName			= "OilCan";
				}
				else
				if (itemName == "PhoenixFeather")
				{
					itemType			= ItemType.PhoenixFeather;
					count				= int.Parse(words[1]);
					Singleton<GameManager>.Instance.Settings.User.Feathers += count;
					iconName			= "PhoenixFeather";
				}
				else
				if (itemName == "Lantern")
				{
					Singleton<GameManager>.Instance.Settings.User.Lantern += 1;
					iconName			= "CI_Lantern";
				}
				else
				if (itemName == "GoldKey")
				{
					itemType			= ItemType.gold_treasure_chest_key;
					count				= int.Parse(words[1]);
					Singleton<GameManager>.Instance.Settings.User.AddItem(ItemType.gold_treasure_chest_key, count);
					iconName			= "gold_treasure_chest_key";
				}
				break;
			case RewardType.RT_SlotTocken:														// жетон слотов
				itemType				= ItemType.SlotToken;
				// Slot token RewardInfo is a plain integer, parsed like gold but added at once.
				count					= int.Parse(_data.RewardInfo);
				Singleton<GameManager>.Instance.Settings.User.SlotTokens += count;
				iconName				= "SlotToken";
				break;
		}

		// анимация сбора награды с подъемом вверх и позиции слота на позицию кошелечка и счетчика монет
		ShowCollectedAnimaion(count, iconName);
	}
	// добавляет золотые слитки игроку
	private void AddGoldBar(int count)
	{
		// Adds the gold, then raises the gold-count event so its listeners refresh the shown
		// amount.
		Singleton<GameManager>.Instance.Settings.User.AddGold(count);

		// обновляем монеты в левом нижнем углу экрана
		EventData eventData = new EventData("OnGoldCountChangedEvent");
		Singleton<GameManager>.Instance.EventManager.CallOnGoldCountChangedEvent(eventData);
	}

	// показать анимацию сбора награды
	private void ShowCollectedAnimaion(int count, string iconName)
	{
		bool isUpMove				= true;

		// создаем объект
		GameObject item				= new GameObject();
		item.name					= "FloatingIcon";
		// The container and RewardSlot share this row as parent, so the slot's local position
		// places the container on the slot. The container starts invisible and ignores clicks.
		item.transform.parent		= transform;
		RectTransform itemRect		= item.AddComponent<RectTransform>();
		itemRect.pivot				= new Vector2(0.5f, 0.5f);
		itemRect.anchorMin			= new Vector2(0.5f, 0.5f);
		itemRect.anchorMax			= new Vector2(0.5f, 0.5f);
		itemRect.sizeDelta			= new Vector2(0, 0);
		Vector3 position			= RewardSlot.localPosition;
		itemRect.anchoredPosition3D	= position;
		itemRect.transform.localScale = Vector3.one;

		CanvasGroup itemGroup		= item.AddComponent<CanvasGroup>();
		itemGroup.alpha				= 0;
		itemGroup.blocksRaycasts	= false;

		// подпись
		GameObject itemName			= Instantiate(_itemNamePrefab, Vector3.zero, Quaternion.identity) as GameObject;
		itemName.transform.SetParent(item.transform, false);
		string nameText				= Localer.GetText(iconName);
		// From two up the caption uses the plural key with the number: count 3 with PhoenixFeather
		// reads "3 " plus the text for PhoenixFeather_plural.
		if (count > 1)
			nameText				= string.Format("{0} {1}", count, Localer.GetText(iconName + "_plural"));
		itemName.transform.Find("Text").GetComponent<Text>().text = nameText;

		// The caption prefab must carry a CanvasGroup. Its text fades out over 0.5 s after a 2 s
		// delay.
		LeanTween.value(itemName, 1, 0, 0.5f)
			.setDelay(2f)
			.setOnUpdate((float val) => {
				itemName.GetComponent<CanvasGroup>().alpha = val;
			});

		// иконка предмета
		GameObject icon				= addTreasureImage(Vector3.zero, iconName);
		icon.transform.SetParent(item.transform, false);
		// The rise ends MIN_ITEM_POSITION_TO_FLY above the reward slot.
		Vector3 target				= position + new Vector3(0, Match3MainMenuWindowUIController.MIN_ITEM_POSITION_TO_FLY, 0);

		LeanTween.value(item, 0, 1, 0.5f)
			.setOnUpdate((float val) => {
			itemGroup.alpha			= val;
				});

		if (isUpMove)
		{
			// When the rise ends, ContinueFly takes over, using the gold target when the icon is
			// Gold.
			LeanTween.moveLocalY(item, target.y, Match3MainMenuWindowUIController.COLLECT_ANIMATION_TIME).setOnComplete(() => {
				ContinueFly(item, iconName == "Gold");
			});
		}
		else
		{
			LeanTween.moveLocalY(item, item.transform.localPosition.y, Match3MainMenuWindowUIController.COLLECT_ANIMATION_TIME).setOnComplete(() => {
				ContinueFly(item, iconName == "Gold");
			});
		}
	}

	// продолжаем движение в сторону левого нижнего угла
	private void ContinueFly(GameObject item, bool isGold)
	{
		// Cancels tweens still on the container, including its fade-in if that hasn't finished, so
		// only the tweens below drive it.
		LeanTween.cancel(item);
		// Targets are world positions: (4.64, 3.47) by default, or (2.3, 3.47) for gold.
		Vector3 target																= new Vector3(4.64f, 3.47f, 0);								// целевая позиция
		if (isGold)																															// если золото
			target																	= new Vector3(2.3f, 3.47f, 0);								// целевая позиция
		// On the map scene both coordinates are scaled by 1.62907, so the gold target becomes
		// about (3.747, 5.653).
		if (Singleton<GameManager>.Instance.GameFlow.GetCurrentScene() == UIConsts.SCENE_ID.MAP)											// на карте
		{
			target.x																*= 1.62907f;
			target.y																*= 1.62907f;
		}
		CanvasGroup cg																= item.GetComponent<CanvasGroup>();

		// The move waits EFFECTS_FLY_OBSTACLE_DELAY_TIME, while the fade and shrink below wait
		// EFFECTS_FLY_OBSTACLE_TWEEN_TIME, both counted from this call.
		LeanTween.value(item, item.transform.position, target, UIConsts.EFFECTS_FLY_OBSTACLE_TWEEN_TIME)
			.setEase(LeanTweenType.easeInOutCubic)
			.setDelay(UIConsts.EFFECTS_FLY_OBSTACLE_DELAY_TIME)
			.setOnUpdate((Vector3 val) => {
				item.transform.position												= val;
				}, null);

		LeanTween.value(item, 1, 0, 0.5f)
			.setDelay(UIConsts.EFFECTS_FLY_OBSTACLE_TWEEN_TIME)
			.setOnUpdate((float val) => {
				cg.alpha															= val;
				});

		// After shrinking, the container is detached from the row and destroyed a second later.
		LeanTween.scale(item, Vector3.zero, 0.55f).setDelay(UIConsts.EFFECTS_FLY_OBSTACLE_TWEEN_TIME)
			.setOnComplete(() => {
				item.transform.SetParent(null);
				LeanTween.cancel(item);
				Destroy(item, 1.0f);																				// удалить
			});
	}

	// add treasure icon
	private GameObject addTreasureImage(Vector3 pos, string iconName)
	{
		// The icon ignores clicks through its CanvasGroup. Its sprite is chosen by iconName, and a
		// name outside the listed ones leaves the sprite null.
		GameObject icon																= new GameObject();
		icon.name																	= "_iconTreasure";

		CanvasGroup cg																= icon.AddComponent<CanvasGroup>();
		cg.blocksRaycasts															= false;

		icon.transform.parent														= gameObject.transform;
		RectTransform rectTransform													= icon.AddComponent<RectTransform>();
		Image img																	= icon.AddComponent<Image>();

		if (iconName == "Gold")
			img.sprite																= GoldBarReward;
		else
		if (iconName == "OilCan")
			img.sprite																= OilCanReward;
		else
		if (iconName == "PhoenixFeather")
			img.sprite																= PhoenifFeatherReward;
		else
		if (iconName == "CI_Lantern")
			img.sprite																= LanternReward;
		else
		if (iconName == "gold_treasure_chest_key")
			img.sprite																= GoldKeyReward;
		else
		if (iconName == "SlotToken")
			img.sprite																= SlotTokenReward;
		else
		if (iconName == "TradeTicket")
			img.sprite																= TradeTicketReward;

		// Centred pivot and anchors with zero size, then moved to pos; SetNativeSize then sizes
		// the image from its sprite.
		rectTransform.anchoredPosition3D											= new Vector3(0, 0, 0);
		rectTransform.pivot															= new Vector2(0.5f, 0.5f);
		rectTransform.anchorMin														= new Vector2(0.5f, 0.5f);
		rectTransform.anchorMax														= new Vector2(0.5f, 0.5f);
		rectTransform.sizeDelta														= new Vector2(0, 0);

		rectTransform.anchoredPosition3D											= pos;
		img.SetNativeSize();
		img.transform.localScale													= new Vector3(1, 1, 1);
		return icon;
	}

	void Start()
	{
		// Both prefabs load here, and the reward animation needs the caption prefab.
		_sunburstPrefab																= Resources.Load("Prefabs/Effects/Sunburst/SunburstMatch3", typeof(GameObject)) as GameObject;
		_itemNamePrefab																= Resources.Load("Prefabs/Match3/Board/Effects/CollectingItemCaption", typeof(GameObject)) as GameObject;
	}

	void Update()
	{
	}

	// переинициализация при смене языка
	public void ReInit()
	{
		// The heading text is the localized Id. InitSet calls this once, and later calls refresh
		// the text.
		Text artifactSetName														= transform.Find("ArtifactSetName").GetComponent<Text>();
		artifactSetName.text														= Localer.GetText(_data.Id);
	}
}
