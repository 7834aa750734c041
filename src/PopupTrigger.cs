using UnityEngine;

// всплывающая подсказка слота
public class PopupTrigger : MonoBehaviour
{
	public string			TextId;													// id текста подсказки

	public void SetTextId(string id)
	{
		TextId				= id;
	}
}
