/*
 * Static helpers that set a button's interactable flag, reset a RectTransform's local scale to
 * one, and set its pivot and both anchors together.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Privador.UI
{
	public static class UIUtil
	{
		public static void SetInteractability(Button button, bool interactable)
		{
			button.interactable = interactable;
		}

		public static void SetDefaultScale(RectTransform rect)
		{
			rect.localScale = Vector3.one;
		}

		public static void SetPivotAndAnhors(RectTransform rect, Vector2 pivot, Vector2 anchorMin, Vector2 anchorMax)
		{
			rect.pivot = pivot;
			rect.anchorMin = anchorMin;
			rect.anchorMax = anchorMax;
		}
	}
}
