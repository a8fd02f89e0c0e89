using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Privador.UI
{
	/// <summary>
	/// The panel of the "Popups/POP_UP" prefab. Setup fills it and shows the buttons of its type; a
	/// button calls its action, if any, and closes the popup.
	/// </summary>
	public class UIPopupPanel : MonoBehaviour
	{
		[SerializeField]
		private Text _titleText;
		[SerializeField]
		private Text _messageText;
		[SerializeField]
		private Image _iconImage;
		[SerializeField]
		private Button _yesButton;
		[SerializeField]
		private Button _noButton;
		[SerializeField]
		private Button _closeButton;

		/// <summary>
		/// Info and Static show the close button, Prompt shows yes and no, Timed shows none and
		/// closes itself after timeToClose seconds.
		/// </summary>
		public void Setup(string title, Sprite icon, string msg, UIEnums.UIPopupType type, UnityAction yesEvent, UnityAction noEvent, UnityAction closeEvent, float timeToClose)
		{
			_titleText.text = title;
			_messageText.text = msg;
			_iconImage.sprite = icon;
			_iconImage.enabled = icon != null;

			_yesButton.gameObject.SetActive(type == UIEnums.UIPopupType.Prompt);
			_noButton.gameObject.SetActive(type == UIEnums.UIPopupType.Prompt);
			_closeButton.gameObject.SetActive(type == UIEnums.UIPopupType.Info || type == UIEnums.UIPopupType.Static);

			_yesButton.onClick.AddListener(() => OnButton(yesEvent));
			_noButton.onClick.AddListener(() => OnButton(noEvent));
			_closeButton.onClick.AddListener(() => OnButton(closeEvent));

			if (type == UIEnums.UIPopupType.Timed)
			{
				StartCoroutine(CloseAfter(timeToClose));
			}
		}

		private void OnButton(UnityAction action)
		{
			if (action != null)
			{
				action();
			}
			Close();
		}

		private IEnumerator CloseAfter(float time)
		{
			yield return new WaitForSeconds(time);
			Close();
		}

		private void Close()
		{
			Debug.Log("UIPopupPanel :: Close :: " + _messageText.text);
			Destroy(gameObject);
		}
	}
}
