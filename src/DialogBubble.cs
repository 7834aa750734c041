/*
 * Shows and hides one speech bubble by fading its background object and its CanvasGroup together.
 * m_isShowing records the state the bubble is heading to from the moment a fade starts. ShowText
 * runs as a coroutine: a bubble already up fades out, the text is swapped, then it fades back in.
 * Flip mirrors the bubble and mirrors the text back, so text still reads forward.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DialogBubble : MonoBehaviour
{
	public const float CHANGE_BUBBLE_SPEED = 0.3f;
	//------------------------------------------------------------------------
	// / описание объекта /
	//------------------------------------------------------------------------
	public CanvasGroup		m_canvasGroup;
	//------------------------------------------------------------------------
	public GameObject		m_Back;																																// таблица

	public Text				m_Text;																																// текст
	//------------------------------------------------------------------------
	// / информация о облачке /
	//------------------------------------------------------------------------
	protected bool			m_isShowing;														// показывается ли облачко с текстом?
	//------------------------------------------------------------------------
	// инициализация формы
	public void InitBubble()
	{
		// Call this before use; it starts the bubble fully transparent and marked hidden.
		Helpers.SetAlpha(m_Back, 0);
		m_canvasGroup.alpha						= 0;
		m_isShowing								= false;
	}

	// скрыть облачко
	public void HideBubbleForce()
	{
		// Cancelling stops a running show fade from bringing the background back.
		LeanTween.cancel(m_Back);
		Helpers.SetAlpha(m_Back, 0);
		m_canvasGroup.alpha						= 0;
		m_isShowing								= false;
	}

	// скрыть облачко
	public void HideBubble()
	{
		LeanTween.cancel(m_Back);
		LeanTween.alpha(m_Back, 0, CHANGE_BUBBLE_SPEED);
		Helpers.FadeOutCanvasGroup(m_Back, m_canvasGroup, CHANGE_BUBBLE_SPEED, true);
		// The flag turns false as soon as fading starts, so IsShowing reports false during the
		// fade.
		m_isShowing								= false;
	}

	// показать облачко
	public void ShowBubble()
	{
		LeanTween.cancel(m_Back);
		LeanTween.alpha(m_Back, 1, CHANGE_BUBBLE_SPEED);
		Helpers.FadeInCanvasGroup(m_Back, m_canvasGroup, CHANGE_BUBBLE_SPEED, true);
		m_isShowing								= true;
	}

	// действия с облачком при вводе нового текста
	public IEnumerator ShowText(string text)
	{
		// The text changes only after the old bubble has faded for CHANGE_BUBBLE_SPEED, so the old
		// bubble never shows the new text.
		if(m_isShowing == true)
		{
			HideBubble();
			yield return new WaitForSeconds(CHANGE_BUBBLE_SPEED);
		}

		m_Text.text								= text;

		ShowBubble();

		// This last wait lets a caller yielding on the coroutine resume after the fade-in ends.
		yield return new WaitForSeconds(CHANGE_BUBBLE_SPEED);
	}

	// true - облачко показывается
	public bool IsShowing()
	{
		return m_isShowing;
	}

	// отобразить облачко в зеркальном ряду
	public void Flip()
	{
		// Negating X on both mirrors the bubble but cancels out for the text.
		transform.localScale													= new Vector3(-transform.localScale.x, transform.localScale.y, 1);
		m_Text.transform.localScale												= new Vector3(-m_Text.transform.localScale.x, m_Text.transform.localScale.y, 1);
	}
	//------------------------------------------------------------------------
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
}
