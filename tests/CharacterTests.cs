/*
 * xUnit tests for a Character from the example scene. Each test calls Character methods, advances
 * time with Engine.Pass, then reads portrait alphas, bubble alpha, text and localScale back from
 * the scene hierarchy.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// говорящий из сцены примера с портретами calm и angry
public class CharacterTests
{
	/// <summary>
	/// xUnit builds a new class instance for every test, so each fact gets its own speaker.
	/// </summary>
	readonly Character _speaker			= Scene.Speaker();

	/// <summary>
	/// Index 1 is angry: after SetPortraitForce("angry") this returns {0, 1}.
	/// </summary>
	float[] Portraits() => _speaker.m_Portraits.Select(p => p.color.a).ToArray();
	Transform Bubble() => _speaker.transform.Find("BubblePlace").Find("big");
	float BubbleAlpha() => Bubble().GetComponent<CanvasGroup>().alpha;

	[Fact]
	public void PortraitsAreSetChangedShownAndHidden()
	{
		_speaker.InitCharacter("calm");
		Assert.Equal(new[] { 0f, 0 }, Portraits());
		// The forced set applies at once, with no Engine.Pass needed.
		_speaker.SetPortraitForce("angry", false);
		Assert.Equal(new[] { 0f, 1 }, Portraits());

		_speaker.ChangePortrait("calm");
		// At 0.16s both alphas sit between 0.3 and 0.7; by 0.36s the crossfade has finished.
		Engine.Pass(0.16f);
		Assert.All(Portraits(), a => Assert.InRange(a, 0.3f, 0.7f));
		Engine.Pass(0.2f);
		Assert.Equal(new[] { 1f, 0 }, Portraits());

		_speaker.HideCharacter();
		Engine.Pass(0.4f);
		Assert.Equal(new[] { 0f, 0 }, Portraits());
		_speaker.ShowCharacter();
		Engine.Pass(0.4f);
		Assert.Equal(new[] { 1f, 0 }, Portraits());
		// The forced hide zeroes both portraits without any time passing.
		_speaker.HideCharacterForce();
		Assert.Equal(new[] { 0f, 0 }, Portraits());
	}

	[Fact]
	public void AnUnknownPortraitNameShowsNone()
	{
		_speaker.InitCharacter("calm");
		_speaker.SetPortraitForce("calm", false);
		// An unknown name fades out the current portrait and shows nothing in its place.
		_speaker.ChangePortrait("nobody");
		Engine.Pass(0.4f);
		Assert.Equal(new[] { 0f, 0 }, Portraits());

		_speaker.SetPortraitForce("nobody", false);
		_speaker.ShowCharacter();
		Engine.Pass(0.4f);
		Assert.Equal(new[] { 0f, 0 }, Portraits());
	}

	[Fact]
	public void ShowTextUsesOneBubbleAndChangesTheTextAfterTheFadeOut()
	{
		Character small					= Scene.Speaker();
		small.InitCharacter("calm");
		small.ShowText("Hi", "small");
		// Bubble kind "small" selects the SmallBubble sprite on its Back image.
		Assert.Equal("SmallBubble", Scene.Child<Image>(small.transform, "BubblePlace", "small", "Back").sprite.name);

		_speaker.InitCharacter("calm");
		// False while no bubble is showing.
		Assert.False(_speaker.HideBubble());
		_speaker.ShowText("Hello", "big");
		Engine.Pass(0.4f);
		Text text						= Bubble().Find("Text").GetComponent<Text>();
		Assert.Equal("Hello", text.text);
		Assert.Equal(1, BubbleAlpha());
		Assert.Equal(1, Scene.Child<Image>(Bubble(), "Back").color.a);
		Assert.True(_speaker.IsBubbleShowing());

		_speaker.ShowText("Bye", "big");
		// At 0.2s the old text remains and the bubble is mid-fade. After 0.7s the text is swapped,
		// alpha is back to 1 and BubblePlace still has one child.
		Engine.Pass(0.2f);
		Assert.Equal("Hello", text.text);
		Assert.InRange(BubbleAlpha(), 0.1f, 0.9f);
		Engine.Pass(0.5f);
		Assert.Equal("Bye", text.text);
		Assert.Equal(1, BubbleAlpha());
		Assert.Equal(1, _speaker.transform.Find("BubblePlace").childCount);

		Assert.True(_speaker.HideBubble());
		// A second hide reports false.
		Assert.False(_speaker.HideBubble());
		Engine.Pass(0.4f);
		Assert.Equal(0, BubbleAlpha());

		_speaker.ShowText("Again", "big");
		Engine.Pass(0.4f);
		_speaker.HideCharacterForce();
		Assert.Equal(0, BubbleAlpha());
		Assert.False(_speaker.IsBubbleShowing());
	}

	[Fact]
	public void FlipMirrorsTheSpeakerTheBubbleAndCounterFlipsTheText()
	{
		_speaker.InitCharacter("calm");
		_speaker.ShowText("Hello", "big");
		_speaker.Flip();
		Assert.Equal(-1, _speaker.transform.localScale.x);
		Assert.Equal(-1, Bubble().localScale.x);
		// Text at -1 inside a bubble at -1 gives a net scale of +1, so it reads unmirrored.
		Assert.Equal(-1, Bubble().Find("Text").localScale.x);
	}

	[Fact]
	public void ABubbleMadeAfterAFlipStartsFlippedAndFlipsBackWithTheSpeaker()
	{
		_speaker.InitCharacter("calm");
		_speaker.Flip();
		_speaker.ShowText("Hello", "big");
		Assert.Equal(-1, Bubble().localScale.x);
		Assert.Equal(-1, Bubble().Find("Text").localScale.x);
		_speaker.Flip();
		Assert.Equal(1, Bubble().localScale.x);
		Assert.Equal(1, Bubble().Find("Text").localScale.x);
	}
}
