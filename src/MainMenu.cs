/*
 * Main menu screen. It plays menu music on Awake, shows an ad head while enabled and removes it
 * when disabled, and shows the Google logout button only while the user is signed in. Button
 * clicks open other screens through UIScreenManager, start the tutorial scene until the tutorial
 * is marked complete, show the leaderboard or log out, and report the navigation to GameManager.
 * Every opening of the menu except the first shows an interstitial ad.
 */
using UnityEngine;
using Privador.UI;
using GreedyGame.Runtime.Common;
using UnityEngine.UI;

public class MainMenu : UIScreen {

    /// <summary>
    /// True until the menu first opens, so the first opening shows no interstitial.
    /// </summary>
    private bool firstLoad = true;

    [SerializeField]
    private Button googleLogoutBtn;
    
    public override void Awake(){        
        base.Awake();
        AudioManager.PlayMusic(ESounds.MENU_BG);

    }

    void OnEnable()
    {        
        GreedyAdManager.Instance.FetchAdHead("FLOAT_UNIT_ID_PLACEHOLDER");
    }

    public override void Update()
    {
        base.Update();
        // Polled each frame, so the logout button follows sign-in and sign-out without any
        // callback.
        if (AirliftGPG.Instance)
        {
            googleLogoutBtn.gameObject.SetActive(AirliftGPG.Instance.IsUserAuthenticated());
        }
    }

    void OnDisable()
    {
        GreedyAdManager.Instance.RemoveAllAdHead();
    }

    public override void OnButtonClick(Button button){
        base.OnButtonClick(button);

        Debug.Log("Main menu button clicked : "+button.name);
        
        switch (button.name)
        {
            case "Start":
                {
                    // TUT_COMPLETE defaults to 0 when unset, so a fresh install loads the Tutorial
                    // scene with in-game music. Any other stored value goes to level selection.
                    int tutorial = PlayerPrefs.GetInt("TUT_COMPLETE", 0);
                    
                    if(tutorial == 0)
                    {
                        Application.LoadLevel("Tutorial");
                        AudioManager.PlayMusic(ESounds.INGAME_BG);
                    }
                    else{
                        UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.LevelSelection, true);
                    }
                    // Logged as level_selection in both branches, the tutorial one included.
                    GameManager.I.PageNavigation(button.name, "main_menu", "level_selection");

                    break;
                }
            case "Settings":
                {
                    UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.Settings, true);
                    GameManager.I.PageNavigation(button.name, "main_menu", "settings");
                    break;
                }
            case "Achievements":
                {
                    UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.Achievements, true);
                    break;
                }
            case "Store":
                {
                    UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.Store, true);
                    GameManager.I.PageNavigation(button.name, "main_menu", "store");
                    break;
                }
            case "Credits":
                {
                    UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.Credits, true);                   
                    break;
                }
            case "Leaderboard":
                {
                    if (AirliftGPG.Instance)
                    {
                        AirliftGPG.Instance.ShowLeaderBoard(ELeaderboard.LEADERBOARDS_1);
                    }
                    else
                    {
                        Debug.LogWarning(":: MainMenu.cs :: OnButtonClick :: AirliftGPG instance not found.");
                    }
                    GameManager.I.PageNavigation(button.name, "main_menu", "leaderboard");
                    break;
                }
            case "Upgrade":
                {
                    UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.Upgrade, true);
                    GameManager.I.PageNavigation(button.name, "main_menu", "upgrade");
                    break;
                }
            // Facebook and Twitter do nothing beyond the base click handling.
            case "Facebook":
                {                    
                    break;
                }
            case "Twitter":
                {                    
                    break;
                }
            case "GooglePlus":
                {
                    // Logs out, and logs the navigation, only when the AirliftGPG instance exists.
                    if (AirliftGPG.Instance)
                    {
                        AirliftGPG.Instance.LogOut();
                        GameManager.I.PageNavigation(button.name, "main_menu", "google_logout");
                    }                        
                    else
                    {
                        Debug.LogWarning(":: MainMenu.cs :: OnButtonClick :: AirliftGPG instance not found.");
                    }
                    break;
                }
        }
    }

    private void OnSelectYes()
    {
        Debug.Log("YES Selected");
    }

    private void OnSelectNo()
    {
        Debug.Log("NO selected");
    }

    private void OnSelectCancel()
    {
        Debug.Log("Cancel Selected");
    }

    public override void MenuStateChanged(bool opening)
    {
        base.MenuStateChanged(opening);
        // For example, the first opening sets firstLoad to false without an ad, and each later
        // return to the menu calls S_ShowIntertitial.
        if (opening)
        {
            GameManager.I.ViewPage("main_menu");
            if (!firstLoad)
            {
                AdsManager.S_ShowIntertitial();
            }
            firstLoad = false;
        }
        else
        {
            AdsManager.S_CancelInterstitial();
        }
    }

}
