using UnityEngine;
using UnityEngine.UI;

// общие помощники интерфейса
public static class Helpers
{
	// прозрачность графики объекта
	public static void SetAlpha(GameObject obj, float alpha)
	{
		Graphic graphic					= obj.GetComponent<Graphic>();
		Color color						= graphic.color;
		color.a							= alpha;
		graphic.color					= color;
	}

	// плавно показать группу твином на owner; с флагом группа ловит нажатия
	public static void FadeInCanvasGroup(GameObject owner, CanvasGroup group, float time, bool blocksRaycasts)
	{
		FadeCanvasGroup(owner, group, 1, time, blocksRaycasts);
	}

	// плавно спрятать группу твином на owner; с флагом группа перестает ловить нажатия
	public static void FadeOutCanvasGroup(GameObject owner, CanvasGroup group, float time, bool blocksRaycasts)
	{
		FadeCanvasGroup(owner, group, 0, time, blocksRaycasts);
	}

	private static void FadeCanvasGroup(GameObject owner, CanvasGroup group, float alpha, float time, bool blocksRaycasts)
	{
		if (blocksRaycasts)
			group.blocksRaycasts		= alpha > 0;
		LeanTween.value(owner, group.alpha, alpha, time).setOnUpdate((float val) => {
			group.alpha					= val;
		});
	}
}
