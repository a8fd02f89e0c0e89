/*
 * Builds popups from one prefab and passes their text, icon, type and callbacks to a UIPopupPanel.
 * Each short overload fills in the rest and calls the full ShowPopup: Info passes its cancel
 * action as the close event, Prompt passes yes and no actions, Static passes none, and Timed
 * passes its closing time. A missing title becomes an empty string, and every non-timed type
 * passes a timeToClose of 1.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Privador.UI
{
	public class UIPopUpManager : MonoBehaviour
	{
		private static UIPopUpManager _instance;

		public static UIPopUpManager Instance { get { return _instance; } }

		void Awake ()
		{
			// Each Awake overwrites the instance, so callers reach whichever manager woke last.
			_instance = this;
		}

		// Info popups
		public void ShowPopup(string msg, UnityAction cancelEvent)
		{
			ShowPopup(string.Empty, msg, cancelEvent);
		}

		public void ShowPopup(string title, string msg, UnityAction cancelEvent)
		{
			ShowPopup(title, null, msg, UIEnums.UIPopupType.Info, null, null, cancelEvent, 1f);
		}

		public void ShowPopup(string title, Sprite icon, string msg, UnityAction cancelEvent)
		{
			ShowPopup(title, icon, msg, UIEnums.UIPopupType.Info, null, null, cancelEvent, 1f);
		}

		// Prompt popups
		public void ShowPopup(string msg, UnityAction yesEvent, UnityAction noEvent)
		{
			ShowPopup(string.Empty, msg, yesEvent, noEvent);
		}

		public void ShowPopup(string title, string msg, UnityAction yesEvent, UnityAction noEvent)
		{
			ShowPopup(title, null, msg, UIEnums.UIPopupType.Prompt, yesEvent, noEvent, null, 1f);
		}

		public void ShowPopup(string title, Sprite icon, string msg, UnityAction yesEvent, UnityAction noEvent)
		{
			ShowPopup(title, icon, msg, UIEnums.UIPopupType.Prompt, yesEvent, noEvent, null, 1f);
		}

		// Static popups
		public void ShowPopup(string msg)
		{
			ShowPopup(string.Empty, msg);
		}

		public void ShowPopup(string title, string msg)
		{
			ShowPopup(title, null, msg, UIEnums.UIPopupType.Static, null, null, null, 1f);
		}

		public void ShowPopup(string title, Sprite icon, string msg)
		{
			ShowPopup(title, icon, msg, UIEnums.UIPopupType.Static, null, null, null, 1f);
		}

		// Timed popups
		public void ShowPopup(string msg, float timeToClose)
		{
			ShowPopup(string.Empty, msg, timeToClose);
		}

		public void ShowPopup(string title, string msg, float timeToClose)
		{
			ShowPopup(title, null, msg, UIEnums.UIPopupType.Timed, null, null, null, timeToClose);
		}

		public void ShowPopup(string title, Sprite icon, string msg, float timeToClose)
		{
			ShowPopup(title, icon, msg, UIEnums.UIPopupType.Timed, null, null, null, timeToClose);
		}

		public void ShowPopup(string title, Sprite icon, string msg, UIEnums.UIPopupType type, UnityAction yesEvent, UnityAction noEvent, UnityAction closeEvent, float timeToClose = 1f)
		{
			// The prefab is loaded from Resources on every call, and each call creates a new popup
			// instance.
			GameObject prefab = Resources.Load("Popups/POP_UP") as GameObject;
			GameObject popup = Instantiate(prefab, transform.position, Quaternion.identity);
			// Parenting under the manager makes the manager's rect the one the popup stretches
			// over.
			popup.transform.SetParent(transform);

			// stretch the popup over the whole parent
			RectTransform rect = popup.GetComponent<RectTransform>();
			UIUtil.SetDefaultScale(rect);
			UIUtil.SetPivotAndAnhors(rect, new Vector2(0.5f, 0.5f), Vector2.zero, Vector2.one);
			// A sizeDelta of zero makes the rect exactly the span of its anchors.
			rect.sizeDelta = new Vector2(0, 0);
			rect.localRotation = Quaternion.identity;

			UIPopupPanel panel = popup.GetComponent<UIPopupPanel>();
			// The panel receives every argument, whichever overload was used.
			panel.Setup(title, icon, msg, type, yesEvent, noEvent, closeEvent, timeToClose);
		}
	}
}
