/*
 * Pause screen. Resume, escape and back all return to the HUD, restart in-game music and move
 * GameManager to the Gameplay state, while Restart and Mainmenu hand control to GameManager. It
 * also drives Everyplay recording. While enabled it listens for recordings starting and stopping,
 * and it opens the sharing modal when one stops. Each time the menu opens, it sets the record
 * button label from the current recording state and shows the share button once a video exists.
 */
using UnityEngine;
using Privador.UI;
using UnityEngine.UI;

public class PauseMenu : UIScreen{

    /// <summary>
    /// Set when a recording stops and never cleared here, so the share button appears on every
    /// later opening of the menu.
    /// </summary>
    private bool videoAvailable;

    /// <summary>
    /// If left empty in the Inspector, Start fills it from GameManager.I. Restart uses it without a
    /// null check.
    /// </summary>
    [SerializeField]
    private GameManager gamemanagerGO;

    [SerializeField]
    private Text m_recordBtn;

    [SerializeField]
    private GameObject EveryplayBtnShare;

    [SerializeField]
    private GameObject m_RecordBtnGO;
    public override void Awake(){
        base.Awake();

    }

    void Start()
    {
        onEscape = delegate(){
            ReturnToGameState();
        };

        if (gamemanagerGO == null){
            gamemanagerGO = GameManager.I;
        }

        videoAvailable = false;
        
    }

    void OnEnable()
    {
        // Removing each handler before adding it keeps at most one subscription of each, however
        // often OnEnable runs.
        Everyplay.RecordingStopped -= Everyplay_RecordingStopped;
        Everyplay.RecordingStopped += Everyplay_RecordingStopped;
        Everyplay.RecordingStarted -= Everyplay_RecordingStarted;
        Everyplay.RecordingStarted += Everyplay_RecordingStarted;


    }
    void OnDisable()
    {
        Everyplay.RecordingStarted -= Everyplay_RecordingStarted;
        Everyplay.RecordingStopped -= Everyplay_RecordingStopped;
    }

    void Everyplay_RecordingStarted()
    {
        UIPopUpManager.Instance.ShowPopup("Recording Started, Click Resume to continue.", 3);
    }

    void Everyplay_RecordingStopped()
    {
        videoAvailable = true;
        Everyplay.SetMetadata("level", GameVars.CurrentLevel);
        Everyplay.ShowSharingModal();
    }
    public override void OnButtonClick(Button button){
        base.OnButtonClick(button);
        switch (button.name){
            case "Resume":
            {
                ReturnToGameState();
                GameManager.I.PageNavigation(button.name, "pause", "gameplay");
                break;
            }
            case "Restart":
            {                
                gamemanagerGO.LogEndLevelTime();
                gamemanagerGO.OnClickGameRestart();
                gamemanagerGO.PageNavigation(button.name, "pause", "gameplay");
                break;
            }
            case "Mainmenu":
            {
                GameManager.I.PageNavigation(button.name, "pause", "main_menu");
                if (gamemanagerGO){
                    gamemanagerGO.OnLoadMainMenuFromGame();
                }
                GameManager.I.LogGameplayEvent("level_quit");
                break;
            }
            case "EveryplayBtn":
            {
                // The action is chosen from the label text set in MenuStateChanged, not from
                // Everyplay's current state. With the label Recording Not Available, neither
                // branch runs.
                if (m_recordBtn.text.Equals("RECORD"))
                {
                    GameManager.I.PageNavigation(button.name, "pause", Analytic.Page.EveryplayRecord);
                    Everyplay.StartRecording();
                }
                else if(m_recordBtn.text.Equals("STOP"))
                {
                    Everyplay.StopRecording();
                    GameManager.I.PageNavigation(button.name, "pause", Analytic.Page.EveryplayStopRecord);
                }
                break;
            }
            case "EveryplayBtnShare":
            {
                GameManager.I.PageNavigation(button.name, "pause", "everyplay_share");
                Everyplay.SetMetadata("level", GameVars.CurrentLevel);
                Everyplay.ShowSharingModal();
                UIPopUpManager.Instance.ShowPopup("Sharing...", 2);
                break;
            }
        }


    }

    public override void GoBack()
    {
        base.GoBack();
        ReturnToGameState();
    }

    /// <summary>
    /// Shared by Resume, the escape handler and GoBack. When no GameManager is set, it logs a
    /// warning instead of changing state.
    /// </summary>
    private void ReturnToGameState()
    {
        UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.HUD, true);
        AudioManager.PlayMusic(ESounds.INGAME_BG);
        if (gamemanagerGO){
            gamemanagerGO.TransitionToState(EAirliftStates.Gameplay);
        }else{
            Debug.LogWarning("PauseMenu::UpdateGameState, GameManager not found");
        }
    }

    public override void MenuStateChanged(bool opening){
        base.MenuStateChanged(opening);

        
         // Stays as the label when Everyplay or recording is unsupported. Otherwise a recording in
         // progress at opening gives STOP, and no recording gives RECORD.
         string BtnText = "Recording Not Available";
         if (opening){

            GameManager.I.ViewPage("pause");
            if (Everyplay.IsSupported() && Everyplay.IsRecordingSupported())
            {
                m_RecordBtnGO.SetActive(true);

                if (videoAvailable)
                {
                    EveryplayBtnShare.SetActive(true);
                }
                else
                {
                    EveryplayBtnShare.SetActive(false);
                }
                if (Everyplay.IsRecording())
                {
                    BtnText = "STOP";
               }
               else
               {
                   BtnText = "RECORD";
               }
           }
           else
           {
                m_RecordBtnGO.SetActive(false);
                EveryplayBtnShare.SetActive(false);
           }
            m_recordBtn.text = BtnText;  
        }else{
            // Closing hides both Everyplay buttons.
            EveryplayBtnShare.SetActive(false);
            m_RecordBtnGO.SetActive(false);
        }
    }
}
