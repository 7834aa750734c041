/*
 * Drives the collection-window row script and the dialog speaker script the way the engine would,
 * printing their state after each step. It takes the shared GameManager, gives the player items,
 * builds two set rows with Scene.SetRow and initialises them. Ten numbered checks follow: layout,
 * refill, fading, completion and re-localisation, then portraits, speech bubbles, flipping and
 * dialog data on a speaker from Scene.Speaker. Time moves only inside Engine.Pass, so each check
 * on an animation comes after a Pass long enough for it. The local functions Portraits and Bubble
 * at the end format what is printed.
 */
using System;
using System.Linq;
using GameData;
using UnityEngine;
using UnityEngine.UI;

// пример: играет роль Unity - строит сцену, вызывает скрипты, как окно коллекций и диалог, прокручивает кадры и печатает итог
GameManager game								= Singleton<GameManager>.Instance;
User user										= game.Settings.User;
game.GameFlow.SetCurrentScene(UIConsts.SCENE_ID.MAP);
// The handler reads user.Gold at the moment the event is raised. AddItem below only updates the
// item dictionary and raises no event, so nothing prints until a script raises it.
game.EventManager.OnGoldCountChangedEvent		+= e => Console.WriteLine($"   {e.Name}: player's gold {user.Gold}");
user.AddItem(ItemType.Gold, 2);
user.AddItem(ItemType.OilCan, 1);
user.AddItem(ItemType.PhoenixFeather, 1);
user.AddItem(ItemType.gold_treasure_chest_key, 3);

// окно коллекций: сет из 10 предметов на первой странице и сет из 5 на второй
ItemType[] four									= { ItemType.Gold, ItemType.OilCan, ItemType.PhoenixFeather, ItemType.gold_treasure_chest_key };
// i % 4 cycles through four, so the ten items are Gold, OilCan, PhoenixFeather, key, Gold, OilCan,
// PhoenixFeather, key, Gold, OilCan: three each of Gold and OilCan, two of the others.
ArtefactSetData sea								= new ArtefactSetData { Id = "set_sea", Reward = RewardType.RT_Gold, RewardInfo = "300",
	RequiredItems = Enumerable.Range(0, 10).Select(i => four[i % 4]).ToList() };
// Needs a SlotToken, which the player is never given here, so this set stays incomplete.
ArtefactSetData forest							= new ArtefactSetData { Id = "set_forest", Reward = RewardType.RT_CraftItem, RewardInfo = "PhoenixFeather 3",
	RequiredItems = { ItemType.SlotToken, ItemType.OilCan, ItemType.Gold, ItemType.gold_treasure_chest_key, ItemType.PhoenixFeather } };
ArtefactSet seaRow								= Scene.SetRow();
ArtefactSet forestRow							= Scene.SetRow();
// Both set ids get a progress entry marked not collected before their rows are initialised, as the
// tests' Row helper also does.
user.ArtefactSetsProgress[sea.Id]				= false;
user.ArtefactSetsProgress[forest.Id]			= false;
seaRow.InitSet(0, 0, sea);
forestRow.InitSet(1, 0, forest);
Engine.Pass(Engine.FRAME);

Console.WriteLine("1. layout");
foreach (ArtefactSet row in new[] { seaRow, forestRow })
{
	Transform first								= row.Slots[0];
	Console.WriteLine($"   {row.GetArtifactSetName()} \"{Scene.Child<Text>(row.transform, "ArtifactSetName").text}\" at {row.transform.localPosition}, active {row.gameObject.activeSelf}");
	Console.WriteLine($"   slots {string.Join(" ", row.Slots.Select(s => s.localPosition))}; reward slot {row.RewardSlot.localPosition}");
	// The sprite names come from the atlas frames Scene registers for each item type,
	// Slot_<type>.png and <type>.png.
	Console.WriteLine($"   first slot: {Scene.Child<Image>(first, "SilhouetteImage").sprite.name}, {Scene.Child<Image>(first, "Group", "ItemImage").sprite.name}, popup {first.GetComponent<PopupTrigger>().TextId}");
}

Console.WriteLine("2. refill from the player's data");
seaRow.Refill();
forestRow.Refill();
foreach (Transform slot in forestRow.Slots)
	Console.WriteLine($"   {slot.GetComponent<PopupTrigger>().TextId}: icon alpha {Scene.Child<Image>(slot, "Group", "ItemImage").color.a}, badge alpha {Scene.Child<Image>(slot, "Group", "CountBackImage").color.a} \"{Scene.Child<Text>(slot, "Group", "CountText").text}\"");
foreach (ArtefactSet row in new[] { seaRow, forestRow })
	Console.WriteLine($"   {row.GetArtifactSetName()} reward: {Scene.Child<Image>(row.RewardSlot, "RewardImage").sprite.name} \"{Scene.Child<Text>(row.RewardSlot, "CountText").text}\", checkmark scale {Scene.Child<Image>(row.RewardSlot, "CheckmarkImage").transform.localScale.x}");

Console.WriteLine("3. show and hide");
CanvasGroup forestGroup							= forestRow.GetComponent<CanvasGroup>();
forestRow.HideForce();
forestRow.Show();
Engine.Pass(0.1f);
Console.Write($"   Show: alpha {forestGroup.alpha:0.##} after 0.1 s, ");
Engine.Pass(0.2f);
Console.WriteLine($"{forestGroup.alpha:0.##} after 0.3 s, active {forestRow.gameObject.activeSelf}");
forestRow.Hide();
Engine.Pass(0.3f);
Console.WriteLine($"   Hide: alpha {forestGroup.alpha:0.##}, active {forestRow.gameObject.activeSelf}");

Console.WriteLine("4. can complete");
Console.WriteLine($"   {sea.Id} {seaRow.IsCanCompleteArtifactSet()}, {forest.Id} {forestRow.IsCanCompleteArtifactSet()}");

Console.WriteLine("5. complete the set");
seaRow.CompleteAnimation();
// Waits a quarter second per required slot plus one more: 10 × 0.25 + 0.25 = 2.75 s for the sea
// set.
Engine.Pass(seaRow.Slots.Count * 0.25f + 0.25f);
Transform icon									= seaRow.transform.Find("FloatingIcon");
Console.WriteLine($"   checkmark scale {Scene.Child<Image>(seaRow.RewardSlot, "CheckmarkImage").transform.localScale.x}, particles playing {Scene.Child<MaskedParticles>(seaRow.RewardSlot, "CheckmarkImage").IsPlaying}, completed {user.ArtefactSetsProgress[sea.Id]}, gold {user.Gold}");
Console.WriteLine($"   caption \"{Scene.Child<Text>(icon, "CollectingItemCaption", "Text").text}\", icon {Scene.Child<Image>(icon, "_iconTreasure").sprite.name}");
// A further 3.6 s lets the floating icon finish its flight; the gold test sees the reward arrive
// only near the end of a wait this long.
Engine.Pass(3.6f);
Console.WriteLine($"   the icon landed at {icon.position}; can complete now {seaRow.IsCanCompleteArtifactSet()}");

Console.WriteLine("6. re-localize");
Scene.Child<Text>(seaRow.transform, "ArtifactSetName").text	= "";
seaRow.ReInit();
Console.WriteLine($"   title \"{Scene.Child<Text>(seaRow.transform, "ArtifactSetName").text}\"");

// диалог: говорящий персонаж
Character speaker								= Scene.Speaker();
Console.WriteLine("7. portraits (calm, angry)");
speaker.InitCharacter("calm");
Console.Write($"   init {Portraits()}; ");
speaker.SetPortraitForce("calm", false);
Console.Write($"force calm {Portraits()}; ");
speaker.ChangePortrait("angry");
Engine.Pass(0.4f);
Console.Write($"change to angry {Portraits()}; ");
// nobody is not among the speaker's portrait names, so these lines show what the portraits do for
// an unknown name.
speaker.ChangePortrait("nobody");
Engine.Pass(0.4f);
Console.WriteLine($"to an unknown name {Portraits()}");
speaker.SetPortraitForce("nobody", false);
speaker.ShowCharacter();
Engine.Pass(0.4f);
Console.Write($"   force and show an unknown name {Portraits()}; ");
speaker.SetPortraitForce("calm", true);
speaker.ShowCharacter();
Engine.Pass(0.4f);
Console.Write($"show calm {Portraits()}; ");
speaker.HideCharacter();
Engine.Pass(0.4f);
Console.WriteLine($"hide {Portraits()}");

Console.WriteLine("8. speak");
speaker.ShowText("Hello, traveller!", "big");
Engine.Pass(0.4f);
// The bubble is found under BubblePlace by the kind name that was passed to ShowText.
Transform bubble								= speaker.transform.Find("BubblePlace").Find("big");
Console.WriteLine($"   {Bubble()}, showing {speaker.IsBubbleShowing()}");
// Bubble() also prints BubblePlace's child count, which shows whether the second text reuses the
// bubble or adds one.
speaker.ShowText("Safe journey.", "big");
Engine.Pass(0.2f);
Console.Write($"   second text, 0.2 s: {Bubble()}; ");
Engine.Pass(0.5f);
Console.WriteLine($"0.7 s: {Bubble()}");
Console.Write($"   HideBubble {speaker.HideBubble()}, ");
Console.WriteLine($"again {speaker.HideBubble()}, showing {speaker.IsBubbleShowing()}");

Console.WriteLine("9. flip");
speaker.Flip();
Console.WriteLine($"   scale x: speaker {speaker.transform.localScale.x}, bubble {bubble.localScale.x}, text {bubble.Find("Text").localScale.x}");

Console.WriteLine("10. dialog data");
DialogsData dialog								= new DialogsData { Name = "meeting", BackId = 2, CanSkip = true, Speeches = { new Speech(), new Speech() } };
Console.WriteLine($"   {dialog.Name}: back {dialog.BackId}, can skip {dialog.CanSkip}, {dialog.Speeches.Count} speeches");

// Alpha of each portrait image in list order, calm then angry, as Scene.Speaker adds them.
string Portraits() => string.Join(" ", speaker.m_Portraits.Select(p => p.color.a.ToString("0.##")));
string Bubble() => $"{bubble.parent.childCount} bubble under BubblePlace, \"{bubble.Find("Text").GetComponent<Text>().text}\", alpha {bubble.GetComponent<CanvasGroup>().alpha:0.##}, back {Scene.Child<Image>(bubble, "Back").color.a:0.##}";
