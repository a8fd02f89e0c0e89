/*
 * Game-over screen that, each time it is enabled, fills its stat labels from GameVars, adds the
 * HUD's counts to the player profile, saves it and requests an ad head. It shows a video button
 * only after a recording stops, and it offers replay, a return to the main menu and sharing. The
 * ad and the recording subscription set up in OnEnable are undone in OnDisable.
 */
using UnityEngine;
using Privador.UI;
using GreedyGame.Runtime.Common;
using UnityEngine.UI;

public class GameOverScreen : UIScreen 
{
	[SerializeField]
	private Text starsCount;
	[SerializeField]
	private Text civilianCount;
	[SerializeField]
	private Text enemiesCount;
	[SerializeField]
	private Text scoreCount;
    [SerializeField]
    private GameManager gamemanagerGO;
    /// <summary>
    /// Set when a recording stops and cleared when the screen closes, so an earlier recording does
    /// not show the button on the next open.
    /// </summary>
    bool showVideoBtn = false;
    [SerializeField]
    private Button videoBtn;

    public override void MenuStateChanged(bool opening)
    {
        base.MenuStateChanged(opening);
        // Visibility is applied again on every open and close, before the flag is reset.
        videoBtn.gameObject.SetActive(showVideoBtn);
        if (opening == false) {
            showVideoBtn = false;
		} else {
            GameManager.I.ViewPage ("game_over");
		}
    }

    void OnEnable()
    {
        GreedyAdManager.Instance.FetchAdHead("YOUR_FLOAT_UNIT_ID");

        // Without a HUD no stats are copied or saved, but the recording handler is still attached.
        GameObject gameControllerGO = HUD.Instance ? HUD.Instance.gameObject : null;
        if (gameControllerGO)
        {
            HUD hud = gameControllerGO.GetComponent<HUD>();
            if (hud)
            {
				starsCount.text = string.Empty + GameVars.CoinsCollected;
				civilianCount.text = string.Empty +	GameVars.HostagesRescued;
				enemiesCount.text = string.Empty +	GameVars.EnemiesKilled;
				scoreCount.text = string.Empty +	GameVars.TotalScore;
                PlayerProfile.Instance.AddScore(hud.GetScore());
                PlayerProfile.Instance.AddCoins(hud.GetCoinCount());
                PlayerProfile.Instance.AddEnemyDeath(hud.GetEnemyDeath());
                PlayerProfile.Instance.AddHostageRescue(hud.GetHostageCount());
                PlayerProfile.Instance.SaveProgress();
            }
            else
            {
                Debug.Log("hud not found");
            }
        }
        // Paired with the removal in OnDisable, so each enable adds exactly one handler.
        Everyplay.RecordingStopped += Everyplay_RecordingStopped;
    }

    void Everyplay_RecordingStopped()
    {
        showVideoBtn = true;
       videoBtn.gameObject.SetActive(showVideoBtn);
    }

	void Start()
	{
        // Falls back to the GameManager singleton when none is assigned in the inspector, so
        // Replay has a target.
        if ( gamemanagerGO == null )
        {
            gamemanagerGO = GameManager.I;
        }
    }

    public override void OnButtonClick(Button button)
    {
        base.OnButtonClick(button);

        switch (button.name)
        {
            case "Replay":
                {
                    gamemanagerGO.OnClickGameRestart();
                    GameManager.I.PageNavigation(button.name, "game_over", "gameplay");
                }
                break;
            // The base handler also treats "Back" as going back in screen history, and it runs
            // before this case.
            case "Back":
               {
                    GameObject gameControllerGO = GameObject.FindGameObjectWithTag("GameController");
                    if (gameControllerGO)
                    {
                        GameManager.I.PageNavigation(button.name, "game_over", "main_menu");
                       // Progress is saved again before leaving for the main menu.
                       PlayerProfile.Instance.SaveProgress();
                       gameControllerGO.SendMessage("OnLoadMainMenuFromGame");
                    }
                    else
                    {
                        Debug.LogWarning("GameOverScreen UI::OnButtonClick::Back, GameManager go not found");
                    }
                }
                break;
            case "EveryplayBtn":
                {
                    GameManager.I.PageNavigation(button.name, "game_over", "everyplay_share");
                    Everyplay.SetMetadata("level", GameVars.CurrentLevel);
                    Everyplay.ShowSharingModal();
                }
                break;
        }
    }
    void OnDisable()
    {
        GreedyAdManager.Instance.RemoveAllAdHead();
        Everyplay.RecordingStopped -= Everyplay_RecordingStopped;
    }

    public override void Awake()
    {
        base.Awake();
    }
}
