using System;
using System.Linq;
using GameData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// ряд сета из сцены примера, как его заполняет окно коллекций
public class ArtefactSetTests
{
	readonly User _user = new User();

	public ArtefactSetTests()
	{
		Singleton<GameManager>.Instance.Settings.User	= _user;
	}

	/// <summary>
	/// Marks the id not collected before InitSet, passes the page as both first arguments, and runs
	/// one frame so Start has run before the test looks.
	/// </summary>
	ArtefactSet Row(string id, int page, RewardType reward, string info, params ItemType[] items)
	{
		_user.ArtefactSetsProgress[id]	= false;
		ArtefactSet row					= Scene.SetRow();
		row.InitSet(page, page, new ArtefactSetData { Id = id, Reward = reward, RewardInfo = info, RequiredItems = items.ToList() });
		Engine.Pass(Engine.FRAME);
		return row;
	}

	static float[] Alphas(ArtefactSet row, string image) => row.Slots.Select(s => Scene.Child<Image>(s, "Group", image).color.a).ToArray();

	[Fact]
	public void InitSetLaysOutSlotsInRowsOfFive()
	{
		ArtefactSet ten					= Row("ten", 0, RewardType.RT_Gold, "1", Enumerable.Repeat(ItemType.OilCan, 9).Append(ItemType.Gold).ToArray());
		ArtefactSet five				= Row("five", 1, RewardType.RT_Gold, "1", Enumerable.Repeat(ItemType.Gold, 5).ToArray());

		// Slots step 124 to the right, five per row, and a second row sits 150 lower; with two
		// rows the reward slot is at x 652, 156 past the last slot, and y -75, halfway between the
		// rows.
		Assert.Equal(new[] { 0f, 124, 248, 372, 496, 0, 124, 248, 372, 496 }, ten.Slots.Select(s => s.localPosition.x));
		Assert.Equal(new[] { 0f, 0, 0, 0, 0, -150, -150, -150, -150, -150 }, ten.Slots.Select(s => s.localPosition.y));
		Assert.Equal(new Vector3(652, -75, -0.1f), ten.RewardSlot.localPosition);
		Assert.Equal(new[] { 0f, 124, 248, 372, 496 }, five.Slots.Select(s => s.localPosition.x));
		Assert.Equal(0, five.RewardSlot.localPosition.y);
		Assert.Equal(new Vector3(-310, -50, -0.1f), five.transform.localPosition);

		Transform last					= ten.Slots[9];
		Assert.Equal("Slot_Gold.png", Scene.Child<Image>(last, "SilhouetteImage").sprite.name);
		Assert.Equal("Gold.png", Scene.Child<Image>(last, "Group", "ItemImage").sprite.name);
		Assert.Equal("Gold", last.GetComponent<PopupTrigger>().TextId);
		Assert.Equal("ten", ten.GetArtifactSetName());
		Assert.True(ten.gameObject.activeSelf);
		Assert.False(five.gameObject.activeSelf);
	}

	[Fact]
	public void RefillShowsHeldItemsAndTheReward()
	{
		_user.AddItem(ItemType.OilCan, 1);
		_user.AddItem(ItemType.PhoenixFeather, 2);
		ArtefactSet row					= Row("a", 0, RewardType.RT_Gold, "300", ItemType.Gold, ItemType.OilCan, ItemType.PhoenixFeather);
		row.Refill();

		// OilCan is held once, PhoenixFeather twice and Gold not at all: the count and its badge
		// show only for 2, and the icon is hidden only for the missing Gold.
		Assert.Equal(new[] { "", "", "2" }, row.Slots.Select(s => Scene.Child<Text>(s, "Group", "CountText").text));
		Assert.Equal(new[] { 0f, 0, 1 }, Alphas(row, "CountBackImage"));
		Assert.Equal(new[] { 0f, 1, 1 }, Alphas(row, "ItemImage"));
		Assert.Equal("GoldBar", Scene.Child<Image>(row.RewardSlot, "RewardImage").sprite.name);
		Assert.Equal("300", Scene.Child<Text>(row.RewardSlot, "CountText").text);
		Assert.Equal(0, row.RewardSlot.Find("CheckmarkImage").localScale.x);
	}

	[Fact]
	public void RefillShowsTheRewardByTypeAndTheCheckmarkOnceCompleted()
	{
		// Each case uses its info as the set id, so the rows do not share progress; the expected
		// sprite and count are the two parts of info, and SlotToken's info holds the count alone.
		foreach (var (reward, info, sprite, text) in new[] { (RewardType.RT_CraftItem, "PhoenixFeather 3", "PhoenixFeather", "3"),
			(RewardType.RT_CraftItem, "GoldKey 2", "GoldKey", "2"), (RewardType.RT_SlotTocken, "5", "SlotToken", "5") })
		{
			ArtefactSet row				= Row(info, 0, reward, info, ItemType.Gold);
			row.Refill();
			Assert.Equal(sprite, Scene.Child<Image>(row.RewardSlot, "RewardImage").sprite.name);
			Assert.Equal(text, Scene.Child<Text>(row.RewardSlot, "CountText").text);
		}

		ArtefactSet done				= Row("done", 0, RewardType.RT_Gold, "300", ItemType.Gold);
		// Marked collected after InitSet, so only Refill sees it: the reward image turns
		// transparent, the count empties and the checkmark is at full scale.
		_user.ArtefactSetsProgress["done"]	= true;
		done.Refill();
		Assert.Equal(0, Scene.Child<Image>(done.RewardSlot, "RewardImage").color.a);
		Assert.Equal("", Scene.Child<Text>(done.RewardSlot, "CountText").text);
		Assert.Equal(1, done.RewardSlot.Find("CheckmarkImage").localScale.x);
	}

	[Fact]
	public void ShowAndHideFadeTheRow()
	{
		ArtefactSet row					= Row("a", 1, RewardType.RT_Gold, "1", ItemType.Gold);
		CanvasGroup group				= row.GetComponent<CanvasGroup>();
		row.HideForce();
		row.Show();
		Engine.Pass(0.1f);
		Assert.True(row.gameObject.activeSelf && group.blocksRaycasts);
		// After 0.1 s, five frames, the fade is about halfway; by 0.25 s it must be complete.
		Assert.InRange(group.alpha, 0.4f, 0.6f);
		Engine.Pass(0.15f);
		Assert.Equal(1, group.alpha);

		row.Hide();
		Engine.Pass(0.1f);
		Assert.True(row.gameObject.activeSelf);
		// Clicks stop at once, but the row stays active until the fade ends.
		Assert.False(group.blocksRaycasts);
		Engine.Pass(0.15f);
		Assert.False(row.gameObject.activeSelf);
		Assert.Equal(0, group.alpha);

		row.ShowForce();
		Assert.True(row.gameObject.activeSelf && group.blocksRaycasts);
		Assert.Equal(1, group.alpha);
	}

	[Fact]
	public void HideForceCancelsAPendingHide()
	{
		ArtefactSet row					= Row("a", 0, RewardType.RT_Gold, "1", ItemType.Gold);
		row.Hide();
		row.HideForce();
		// Reactivated by hand; if the hide queued by Hide still ran, the row would be inactive
		// after 0.3 s.
		row.gameObject.SetActive(true);
		Engine.Pass(0.3f);
		Assert.True(row.gameObject.activeSelf);
	}

	[Fact]
	public void CanCompleteOnlyWithEveryItemAndOnce()
	{
		_user.AddItem(ItemType.Gold, 1);
		ArtefactSet row					= Row("a", 0, RewardType.RT_Gold, "1", ItemType.Gold, ItemType.OilCan);
		Assert.False(row.IsCanCompleteArtifactSet());
		_user.AddItem(ItemType.OilCan, 1);
		Assert.True(row.IsCanCompleteArtifactSet());
		_user.ArtefactSetsProgress["a"]	= true;
		Assert.False(row.IsCanCompleteArtifactSet());
	}

	[Fact]
	public void CompletingGivesTheGoldWhenTheIconLands()
	{
		// The tests expect a different landing point for the icon in MATCH3 than in MAP.
		Singleton<GameManager>.Instance.GameFlow.SetCurrentScene(UIConsts.SCENE_ID.MATCH3);
		int events						= 0;
		Action<EventData> counter		= e => events++;
		Singleton<GameManager>.Instance.EventManager.OnGoldCountChangedEvent += counter;
		ArtefactSet row					= Row("a", 0, RewardType.RT_Gold, "300", Enumerable.Repeat(ItemType.Gold, 5).ToArray());

		row.CompleteAnimation();
		Engine.Pass(1.5f);
		Transform icon					= row.transform.Find("FloatingIcon");
		Assert.Equal(1, row.RewardSlot.Find("CheckmarkImage").localScale.x);
		Assert.True(Scene.Child<MaskedParticles>(row.RewardSlot, "CheckmarkImage").IsPlaying);
		Assert.True(_user.ArtefactSetsProgress["a"]);
		Assert.Equal("300 gold bars", Scene.Child<Text>(icon, "CollectingItemCaption", "Text").text);
		Engine.Pass(3.4f);
		// No gold after 4.9 s, then 300 gold and one event after 5.1 s, so the reward is paid when
		// the icon lands, not when the set completes.
		Assert.Equal((0, 0), (_user.Gold, events));
		Engine.Pass(0.2f);
		Singleton<GameManager>.Instance.EventManager.OnGoldCountChangedEvent -= counter;
		Assert.Equal((300, 1), (_user.Gold, events));
		Assert.Equal(2.3f, icon.position.x, 3);
		Assert.Equal(3.47f, icon.position.y, 3);
	}

	[Fact]
	public void EachRewardIsGrantedWithItsCaptionAndFliesToTheCounterOnTheMap()
	{
		Singleton<GameManager>.Instance.GameFlow.SetCurrentScene(UIConsts.SCENE_ID.MAP);
		ArtefactSet row					= null;
		// The User is fresh, so each amount held equals that reward; OilCan and the key go into
		// the item counts, while feathers, lanterns and tokens go into their own fields.
		foreach (var (reward, info, count, caption, held) in new (RewardType, string, int, string, Func<int>)[] {
			(RewardType.RT_CraftItem, "OilCan", 1, "oil can", () => _user.GetArtefactItemsCount(ItemType.OilCan)),
			(RewardType.RT_CraftItem, "PhoenixFeather 3", 3, "3 phoenix feathers", () => _user.Feathers),
			(RewardType.RT_CraftItem, "Lantern", 1, "lantern", () => _user.Lantern),
			(RewardType.RT_CraftItem, "GoldKey 2", 2, "2 golden keys", () => _user.GetArtefactItemsCount(ItemType.gold_treasure_chest_key)),
			(RewardType.RT_SlotTocken, "5", 5, "5 slot tokens", () => _user.SlotTokens) })
		{
			// row keeps the last row, the slot-token one, for the flight check after the loop.
			row							= Row(info, 0, reward, info, ItemType.Gold);
			row.CompleteAnimation();
			Engine.Pass(0.5f);
			Assert.Equal(count, held());
			Assert.Equal(caption, Scene.Child<Text>(row.transform.Find("FloatingIcon"), "CollectingItemCaption", "Text").text);
		}

		Transform icon					= row.transform.Find("FloatingIcon");
		Engine.Pass(3.6f);
		Assert.Equal(4.64f * 1.62907f, icon.position.x, 3);
		Assert.Equal(3.47f * 1.62907f, icon.position.y, 3);
	}

	[Fact]
	public void ReInitLocalizesTheTitleAgain()
	{
		ArtefactSet row					= Row("set_sea", 0, RewardType.RT_Gold, "1", ItemType.Gold);
		Text title						= Scene.Child<Text>(row.transform, "ArtifactSetName");
		title.text						= "";
		row.ReInit();
		// Expects the title back from the localisation table rather than left empty.
		Assert.Equal("Sea treasures", title.text);
	}
}
