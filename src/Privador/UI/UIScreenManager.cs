using UnityEngine;
using System.Collections.Generic;

namespace Privador.UI
{
	public class UIScreenManager : MonoBehaviour {

		public UIEnums.UIScreenID currentScreen = UIEnums.UIScreenID.NONE;
		[SerializeField]
		private List<UIEnums.UIScreenID> _previousScreens = new List<UIEnums.UIScreenID>();

		//debug
		public UIEnums.UIScreenID screenToStart = UIEnums.UIScreenID.NONE;
		public string loadLevelName = string.Empty;
		
		private static UIScreenManager _instance = null;
		
		public static UIScreenManager Instance { get { return _instance; } }
		
		/// <summary>
		/// A second manager logs an error and leaves the first as Instance.
		/// </summary>
		void Awake () 
		{
			// gives you some idea if you screwed up
			if(_instance != null)
			{
				Debug.LogError("UIScreenManager - two or more ui managers created/found" + name);
				return;
			}
			_instance = this;
		}

		// Use this for initialization
		void Start () 
		{
			if(screenToStart != UIEnums.UIScreenID.NONE)
			{
				// GoToScreen returns early when the current screen cannot be found, so the current
				// screen is set to the target before the first call.
				currentScreen = screenToStart;
				GoToScreen(screenToStart);
			}
		}
		
		// Update is called once per frame
		void Update () 
		{
			// onEscape always runs first. canGoBack then decides whether history is used. With one
			// entry or none, or on the first screen of the history, Escape asks to quit instead of
			// going back. Without a current screen Escape does nothing.
			if (Input.GetKeyDown (KeyCode.Escape)) {
				UIScreen screen = GetCurrentScreen ();
				if (screen == null) {
					return;
				}
				if (screen.onEscape != null) {
					screen.onEscape ();
				}

				if (screen.canGoBack) 
				{
					if(_previousScreens.Count <= 1 || _previousScreens.IndexOf(currentScreen) == 0)
					{
						Debug.Log("QuitPoopup");
						UIPopUpManager.Instance.ShowPopup("Do you want to Quit the game ?",QuitYes,QuitNo);
					}
					else
					{
						GoBack();
					}
				}
			}
		}

		private void QuitYes()
		{
			Application.Quit();
		}

		/// <summary>
		/// Does nothing; the popup handles its own dismissal.
		/// </summary>
		private void QuitNo()
		{
			return;
		}


		/// <summary>
		/// Steps: close the current screen, open the new one, then record both in history.
		/// currentScreen changes last because the close step looks it up.
		/// </summary>
		public void GoToScreen(UIEnums.UIScreenID screen, bool disableCurrentScreen = true)
		{
			Debug.Log("GoToScreen::" + screen);
			UIScreen currentScr = GetScreen(currentScreen);
			UIScreen newScreen = GetScreen(screen);

			if (currentScr == null) 
			{
				Debug.LogError("[UI Framework] - Could not find the screen : " + currentScreen + " : please make sure the screen exists");
				return;
			}
			if (newScreen == null) 
			{
				Debug.LogError("[UI Framework] - Could not find the screen : " + screen + " : please make sure the screen exists");
				return;
			}

			//close the current screen
			if (currentScr.animator != null) {
				// When the screen is to be closed and is not yet closing, the close animation
				// starts and UIScreen.Update deactivates the screen when the clip ends.
				if (disableCurrentScreen && !currentScr.animator.GetCurrentAnimatorStateInfo (0).IsName ("Close")) {
					currentScr.IsOpen = false;
				}
				else
				{
					if (disableCurrentScreen)
					{
						currentScr.gameObject.SetActive (false);
					}
					else
					{
						// disable input to current screen	
						newScreen.transform.SetSiblingIndex(currentScr.transform.GetSiblingIndex() + 1);
					}	
				}
			}
			else
			{
				if (disableCurrentScreen)
				{
					currentScr.gameObject.SetActive (false);
				}
				else
				{
					// disable input to current screen	
					newScreen.transform.SetSiblingIndex(currentScr.transform.GetSiblingIndex() + 1);
				}	
			}
			//disable input to current screen
			currentScr.SetInteractable(false);
			currentScr.MenuStateChanged(false);
			
			// Enable the new screen
			newScreen.gameObject.SetActive (true);
			if (newScreen.animator != null) {
				if (!newScreen.animator.GetCurrentAnimatorStateInfo(0).IsName ("Open")) 
				{
					newScreen.IsOpen = true;
				}
			}
			
			// enable input to the new screen
			newScreen.SetInteractable(true);
			newScreen.MenuStateChanged(true);
			
			// Each screen is stored once, in first-visit order. Revisiting a screen does not move
			// it. MainMenu→Settings→Credits gives [MainMenu, Settings, Credits].
			if (!_previousScreens.Contains (currentScreen)) {
				_previousScreens.Add (currentScreen);
			}

			if (!_previousScreens.Contains (screen)) {
				_previousScreens.Add (screen);
			}

			currentScreen = screen;
		}

		private UIScreen GetScreen(UIEnums.UIScreenID screenID)
		{
			// Includes inactive children, since closed screens are deactivated. Returns the first
			// screen with a matching ID.
			UIScreen[] screens = GetComponentsInChildren<UIScreen>(true);
			foreach (UIScreen screen in screens) 
			{
				if(screen.screenID == screenID)
				{
					return screen;
				}
			}
			Debug.Log("Cannot get the screen " + screenID);
			return null;
		}
		
		/// <summary>
		/// Example: with [MainMenu, Settings, Credits] and Credits current, it opens index 2-1=1
		/// (Settings), leaving [MainMenu, Settings]. If the current screen is not in history, the
		/// last entry opens.
		/// </summary>
		public void GoBack()
		{
			int nextIndex = 0;
			UIEnums.UIScreenID tempCurrent = currentScreen;

			if (_previousScreens.Count <= 1) {
				GoToScreen(UIEnums.UIScreenID.MainMenu);
				_previousScreens.Remove(tempCurrent);
			} else {
				if (_previousScreens.Contains (tempCurrent)) {
					nextIndex = _previousScreens.IndexOf(tempCurrent) - 1;
				} else {
					nextIndex = (_previousScreens.Count-1);			
				}

				GoToScreen(_previousScreens[nextIndex]);

				// Removed after GoToScreen because GoToScreen adds the current screen back when it
				// is missing.
				_previousScreens.Remove (tempCurrent);
			}

		}

		public UIScreen GetCurrentScreen()
		{
			return GetScreen(currentScreen);
		}

		//incase of transitions between UI Screen
		public void EnableOrDisableInput(UIEnums.UIScreenID screen, bool value)
		{
			UIScreen currentScr = GetScreen(screen);
			if (currentScr != null) {
				currentScr.canvasGroup.blocksRaycasts = value;
			}
		}

		/// <summary>
		/// True for any screen still in history, not only the visible one.
		/// </summary>
		public bool IsScreenOpened(UIEnums.UIScreenID screen)
		{
			return _previousScreens.Contains(screen);
		}
	}
}
