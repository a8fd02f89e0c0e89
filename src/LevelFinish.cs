/*
 * End-of-level results screen. On enable it fills the coin, hostage and enemy labels from the
 * GameVars totals the HUD kept, takes the score from GameManager, and listens for an Everyplay
 * recording to stop so a video button can be shown. Closing logs the navigation, saves progress
 * and tells the GameController object to load the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Privador.UI;

public class LevelFinish : UIScreen
{
    [SerializeField]
    private Text starsCount;
    [SerializeField]
    private Text civilianCount;
    [SerializeField]
    private Text enemiesCount;
    [SerializeField]
    private Text scoreCount;

    /// <summary>
    /// Set when an Everyplay recording stops while this screen is enabled, and cleared when the
    /// screen closes.
    /// </summary>
    private bool showVideoBtn;
    [SerializeField]
    private Button videoBtn;

    public override void OnButtonClick(Button button)
    {
        base.OnButtonClick(button);
        switch (button.name) {
        case "close":
            GameManager.I.PageNavigation(button.name, "game_finish", "main_menu");
            GoBack();
            break;
        case "EveryplayBtn":
            GameManager.I.PageNavigation(button.name, "game_finish", "everyplay_share");
            Everyplay.SetMetadata("level", GameVars.CurrentLevel);
            Everyplay.ShowSharingModal();
            break;                    
        }

    }

    /// <summary>
    /// Progress is saved only when a GameController-tagged object is found. SendMessage then calls
    /// OnLoadMainMenuFromGame by name on that object's components.
    /// </summary>
    public override void GoBack()
    {
        base.GoBack();
        GameObject go = UnityEngine.GameObject.FindGameObjectWithTag ("GameController");
        if (go){
            PlayerProfile.Instance.SaveProgress();
            go.SendMessage("OnLoadMainMenuFromGame");
        }else{
            Debug.LogWarning("LevelFinish UI::GoBack, GameManager go not found");
        }
    }

    public override void MenuStateChanged(bool opening)
    {
        base.MenuStateChanged(opening);
        // The flag is applied before it is cleared, so on closing the button keeps the value it
        // had while the screen was open.
        videoBtn.gameObject.SetActive(showVideoBtn);

        if (!opening)
        {
            showVideoBtn = false;
        }else{
            GameManager.I.ViewPage("game_finish");
        }
    }

    // Invoked by Everyplay plugin.
    void Everyplay_RecordingStopped()
    {
        showVideoBtn = true;
        videoBtn.gameObject.SetActive(showVideoBtn);
    }

    public override void Awake()
    {
        base.Awake();
    }
    void OnEnable()
    {
        starsCount.text = ""+GameVars.CoinsCollected;

        civilianCount.text = ""+GameVars.HostagesRescued;


        enemiesCount.text = ""+GameVars.EnemiesKilled;


        scoreCount.text = ""+GameManager.I.GetCurrentLevelScore();

        // Subscribed here and removed in OnDisable, so the handler runs only while this screen is
        // enabled.
        Everyplay.RecordingStopped += Everyplay_RecordingStopped;
    }
    void OnDisable()
    {
        Everyplay.RecordingStopped -= Everyplay_RecordingStopped;
    }
}
