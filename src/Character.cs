using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Dialog speaker: a stack of portraits, only one visible at a time, and at most one speech bubble.
/// </summary>
public class Character : MonoBehaviour 
{
	public		GameObject					m_SmallBubblePrefab;													// небольшое облачко
	public		GameObject					m_BigBubblePrefab;														// большое облачко
	public		GameObject					m_TripleDotsPrefab;														// вот эти точки

	public		const float					CHANGE_SPEED			= 0.3f;											// скорость смены портрета
	//------------------------------------------------------------------------
	// / аватар, который показывает базовую эмоцию и излучает эмоцию по строке /
	//------------------------------------------------------------------------
	public		List<Image>					m_Portraits				= new List<Image>();							// подстрочные портреты
	public		List<GameObject>			m_AwailableBubbles		= new List<GameObject>();						// доступные виды облачек

	protected	int							m_currentPortraitId;													// с каким портретом сейчас работаем

	public		List<string>				m_PortraitsNames		= new List<string>();							// имена подстрочных портретов
	//------------------------------------------------------------------------
	// / информация о сообщениях /
	//------------------------------------------------------------------------
	public		Transform					m_bubblePlace;															// папка с облачками
	protected	DialogBubble				m_Bubble;																// облачко над головой
	//------------------------------------------------------------------------
	// / прочее /
	//------------------------------------------------------------------------
	public		Vector2						m_dXdY					= new Vector2(0, 0);							// смещение позиции для надписи
	public		string						m_name					= "";											// имя персонажа (ключик)
	protected	bool						m_fliped;																// смотрят ли глаза вправо?
	//------------------------------------------------------------------------
	// сначала запускаем эту функцию, затем уж показываем нужный портрет и т.д.
	public void InitCharacter(string portrait)
	{
		m_bubblePlace														= transform.Find("BubblePlace");

		SetPortraitForce(portrait, true);
	}

	// вернуть id по имени
	public int GetIdByName(string name)
	{
		for (int i = 0; i < m_PortraitsNames.Count; i++)
		{
			if (m_PortraitsNames[i] == name)
				return i;
		}

		// -1 means no portrait with that name: every method then shows none.
		return -1;
	}

	// принудительно назначить портрет
	public void SetPortraitForce(int id, bool hide)
	{
		m_currentPortraitId													= id;

		// прячем все подстрочные портреты
		for (int i = 0; i < m_Portraits.Count; i++)
		{
			// Zero duration makes the fade apply immediately, so every portrait is hidden before
			// the chosen one appears.
			m_Portraits[i].CrossFadeAlpha(0, 0, false);
		}

		// показываем требуемый
		if (!hide && m_currentPortraitId >= 0)
			m_Portraits[m_currentPortraitId].CrossFadeAlpha(1, 0, false);
	}

	// принудительно назначить портрет
	public void SetPortraitForce(string name, bool hide)
	{
		int id																= GetIdByName(name);
		SetPortraitForce(id, hide);
	}

	// сменить ориентацию лица
	public void Flip()
	{
		// Mirrors horizontally; the bubble is flipped too so its own text can be flipped back to
		// read correctly.
		transform.localScale												= new Vector3(-transform.localScale.x, transform.localScale.y, 1);

		if(m_Bubble != null)
			m_Bubble.Flip();

		m_fliped															= !m_fliped;
	}

	// меняем портрет
	public void ChangePortrait(int id)
	{
		// A negative id is allowed and simply leaves no portrait showing.
		if(m_currentPortraitId >= 0)
			m_Portraits[m_currentPortraitId].CrossFadeAlpha(0, CHANGE_SPEED, false);

		m_currentPortraitId													= id;

		if (m_currentPortraitId >= 0)
			m_Portraits[m_currentPortraitId].CrossFadeAlpha(1, CHANGE_SPEED, false);
	}

	// сменить портрет
	public void ChangePortrait(string name)
	{
		int id																= GetIdByName(name);
		ChangePortrait(id);
	}
	//------------------------------------------------------------------------
	// / отображение и сокрытие /
	//------------------------------------------------------------------------
	// сразу спрятать
	public void HideCharacterForce()
	{
		StopAllCoroutines();																		// смена текста не вернет облачко

		for (int i = 0; i < m_Portraits.Count; i++)
		{
			m_Portraits[i].CrossFadeAlpha(0, 0, false);
		}

		if(m_Bubble != null)
			m_Bubble.HideBubbleForce();
	}

	// плавно спрятать
	public void HideCharacter()
	{
		StopAllCoroutines();																		// смена текста не вернет облачко

		for (int i = 0; i < m_Portraits.Count; i++)
		{
			m_Portraits[i].CrossFadeAlpha(0, CHANGE_SPEED, false);
		}

		if (m_Bubble != null)
			m_Bubble.HideBubble();
	}

	/// <summary>
	/// Returns true only when a visible bubble was actually hidden, so callers can tell whether the
	/// action was consumed.
	/// </summary>
	public bool HideBubble()
	{
		if (m_Bubble != null && m_Bubble.IsShowing())
		{
			m_Bubble.HideBubble();
			return true;
		}

		return false;
	}

	// показать
	public void ShowCharacter()
	{
		if (m_currentPortraitId >= 0)
			m_Portraits[m_currentPortraitId].CrossFadeAlpha(1, CHANGE_SPEED, false);
	}
	//------------------------------------------------------------------------
	// / текст /
	//------------------------------------------------------------------------
	// создание облачка определенного типа
	protected void CreateBubble(string bubbleSize)
	{
		// Only one bubble is ever created per character; later calls reuse it and bubbleSize is
		// then ignored.
		if (m_Bubble != null)
			return;

		GameObject bubble										= Instantiate(bubbleSize == "small" ? m_SmallBubblePrefab : m_BigBubblePrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

		bubble.name												= bubbleSize;
		m_Bubble												= bubble.GetComponent<DialogBubble>();
		m_Bubble.InitBubble();

		m_Bubble.transform.SetParent(m_bubblePlace, true);
		m_Bubble.transform.localScale							= new Vector3(1, 1, 1);
		m_Bubble.transform.localPosition						= new Vector3(0, 0, 0);

		// A new bubble starts unflipped, so it is flipped to match a character that already faces
		// the other way.
		if (m_fliped == true)
			m_Bubble.Flip();

		// Keeps the bubble drawn above the portraits.
		m_bubblePlace.SetAsLastSibling();
	}

	// true - надпись отображается
	public bool IsBubbleShowing()
	{
		if (m_Bubble == null)
			return false;

		return m_Bubble.IsShowing();
	}

	// показ текста в зависимости от типа облачка
	public void ShowText(string realText, string bubbleSize)
	{
		CreateBubble(bubbleSize);

		StartCoroutine(m_Bubble.ShowText(realText));
	}
	//------------------------------------------------------------------------
	void Start()
	{
	}
	
	void Update()
	{
	}
}
