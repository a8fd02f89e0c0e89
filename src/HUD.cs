/*
 * Runs the in-game heads-up display. It counts score, kills, coins and rescued hostages, and
 * mirrors each count into GameVars so later screens can read them. It also keeps the three
 * power-up labels and buttons matched to the Player's counts every frame. Awake publishes the
 * instance through Instance, and Start finds the tagged labels and the Player and zeroes the
 * GameVars totals. Button clicks send pause and game-over to GameManager state changes, fire
 * power-ups on the Player, and then check whether all three power-ups have been used for an
 * achievement.
 */
using UnityEngine;
using UnityEngine.UI;
using Privador.UI;

public class HUD : UIScreen {

    // Set in the Inspector
    public Camera  cam;

    // Internal state
    public bool    isDamaged;

    private Vector3 spawnPoint;

    // Set from within Start method
    private static HUD     _instance;
    /// <summary>
    /// Resolved by tag in Start, and UpdateLabels writes to them without a check. Objects tagged
    /// hudBarrageCount, hudShieldCount and hudMegabombCount, each with a Text component, must exist
    /// in the scene.
    /// </summary>
    private Text           hudBarrageCount;
    private Text           hudShieldCount;
    private Text           hudMegabombCount;

    /// <summary>
    /// Returns whichever HUD ran Awake most recently, and null before any has.
    /// </summary>
    public static HUD Instance{
        get{
            return _instance;
        }
    }
    
    /// <summary>
    /// Counts kept per instance. Each Add method also raises the matching GameVars total, and the
    /// Get methods return these instance values.
    /// </summary>
    private int score;
    private int enemiesKilled;
    private int hostagesRescued;
    private int coinsCollected;

    //flag to track if all powerups are used atleast once
    private bool isBarrageUsed;
    private bool isShieldUsed;
    private bool isMegaBombUsed;

    /// <summary>
    /// UpdateLabels hides these whenever the matching power-up count drops below 1, so a power-up
    /// with none left cannot be clicked.
    /// </summary>
    [SerializeField]
    private GameObject barrageButton;
    [SerializeField]
    private GameObject shieldButton;
    [SerializeField]
    private GameObject bombButton;

    private Player player;
    /// <summary>
    /// Filled from GameManager.I on the first button click, and null-checked before the state
    /// transitions.
    /// </summary>
    private GameManager gamemanagerGO;

    
    /// <summary>
    /// Sets the static instance in Awake, so objects present at scene load can reach HUD.Instance
    /// from their own Start.
    /// </summary>
    public override void Awake(){
        base.Awake();
        _instance = this;
    }

    private void Start(){
        // Sends the base screen's escape handling to Escape, which acts as a click on the Pause
        // button.
        onEscape = Escape;
        hudBarrageCount       = GameObject.FindGameObjectWithTag ("hudBarrageCount").GetComponent<Text>();
        hudShieldCount = GameObject.FindGameObjectWithTag ("hudShieldCount").GetComponent<Text>();
        hudMegabombCount = GameObject.FindGameObjectWithTag ("hudMegabombCount").GetComponent<Text>();
        
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

        // Zeroes the shared GameVars totals when this HUD starts, so the level-finish screen reads
        // only the counts gathered from here on.
        GameVars.TotalScore = 0;
        GameVars.HostagesRescued = 0;
        GameVars.EnemiesKilled = 0;
        GameVars.CoinsCollected = 0;

        UpdateLabels();
    }

    public override void OnButtonClick(Button button){
        if (gamemanagerGO == null){
            gamemanagerGO = GameManager.I;
        }
        base.OnButtonClick(button);
        switch (button.name){
            case "Pause":
            {
                // Opens the pause menu, logs the navigation, stops music and moves the game into
                // the Pause state. PauseMenu's ReturnToGameState undoes these steps.
                UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.PauseMenu, true);
                GameManager.I.PageNavigation(button.name, "gameplay", "pause");
                AudioManager.StopMusic();
                if (gamemanagerGO)
                {
                    gamemanagerGO.TransitionToState(EAirliftStates.Pause);
                }

                break;
            }
            case "GameOver":
            {
                GameManager.I.PageNavigation(button.name, "gameplay", "game_over");
                if (gamemanagerGO)
                {
                    gamemanagerGO.TransitionToState(EAirliftStates.LevelEnd);
                }
                break;
            }
            case "PowerUp_Shield":
            {
                Debug.Log ("Calling shield");
                // Each power-up case acts only when a Player was found. It logs the use, triggers
                // the effect, marks that power-up as used and refreshes the labels at once, so the
                // count and button change before the next frame.
                if (player) {
                    GameManager.I.LogPowerUpused(button.name);
                    player.GetComponent<Player> ().SetShieldActive ();
                    isShieldUsed = true;
                    UpdateLabels ();
                }
                break;
            }
            case "PowerUp_Megabomb":
            {
                Debug.Log ("Calling megabomb");
                if (player) {
                    GameManager.I.LogPowerUpused(button.name);
                    player.GetComponent<Player> ().DetonateMegaBomb ();
                    isMegaBombUsed = true;
                    UpdateLabels ();
                }
                break;
            }
            case "PowerUp_Barrage":
            {
                Debug.Log ("Calling barrage");
                if (player) {
                    GameManager.I.LogPowerUpused(button.name);
                    player.GetComponent<Player> ().StartBarrage ();
                    isBarrageUsed = true;
                    UpdateLabels ();
                }
                break;
            }
            case "Action":
            {
                Debug.Log("action");
                break;
            }
        }
        // Checked after every click. Once shield, barrage and megabomb have each been used in this
        // HUD's lifetime, the flags stay true, so this click and every later one reports
        // Powerup_Sampler.
        if(isShieldUsed && isBarrageUsed && isMegaBombUsed && AirliftGPG.Instance)
        {
            AirliftGPG.Instance.TrackAchievement(1, EAchievement.Powerup_Sampler);
        }
    }
    public void OnMouseOver(){
    }

    /// <summary>
    /// Refreshes the labels every frame, so counts changed elsewhere appear without explicit calls.
    /// </summary>
    public override void Update(){
        base.Update();
        OnMouseOver();
        UpdateLabels();
    }

    /// <summary>
    /// Adds to the private score, overwrites GameVars.TotalScore with the running total and writes
    /// it to a child named Score if that child has a Text. For example, +50 then +25 shows 50, then
    /// 75.
    /// </summary>
    public void AddScore(int value){
        score += value;
        GameVars.TotalScore = score;
        GameObject go = transform.gameObject.FindInChildren("Score");
        if (go){
            Text text = go.GetComponent<Text>();
            if (text){
                text.text = string.Empty + score;
            }
        }
    }

    public void AddEnemyDeath()
    {
        enemiesKilled++;
        GameVars.EnemiesKilled++;
    }

    public void AddCoinCount()
    {
        coinsCollected++;
        GameVars.CoinsCollected++;

    }

    public void AddHostageCount()
    {
        hostagesRescued++;
        GameVars.HostagesRescued++;

    }

    public int GetEnemyDeath()
    {
        return enemiesKilled;
    }

    public int GetCoinCount()
    {
        return coinsCollected;
    }

    public int GetHostageCount()
    {
        return hostagesRescued;

    }

    public int GetScore()
    {
        return score;
    }

    private void Escape(){
        Debug.Log("Escape Called");
        // Builds the Pause button through GetButton and sends it through OnButtonClick, so escape
        // follows the same path as a tap.
        OnButtonClick(GetButton("Pause", true));
    }

    /// <summary>
    /// If the Player is missing, it tries to find one by tag and returns without touching the
    /// labels. The labels then update one frame after the Player is found.
    /// </summary>
    public void UpdateLabels(){
        if(player == null)
        {
            Debug.LogWarning("WARNING ==== player found to be null while updating labels on hud");
            GameObject playerGO = GameObject.FindGameObjectWithTag("Player");
            if (playerGO)
            {
                player = playerGO.GetComponent<Player>();
            }
            return;
        }

        hudBarrageCount.text       = string.Empty + player.GetBarrageCount ();
        hudMegabombCount.text      = string.Empty + player.GetMegabombCount ();
        hudShieldCount.text        = string.Empty + player.GetShieldCount ();
        // A button shows only while its count is at least 1. For example, a barrage count of 0
        // hides the barrage button and a count of 2 shows it.
        if(player.GetBarrageCount () < 1){
            barrageButton.SetActive(false);
        }else{
            barrageButton.SetActive(true);
        }

        if(player.GetMegabombCount () < 1){
            bombButton.SetActive(false);
        }else{
            bombButton.SetActive(true);
        }

        if(player.GetShieldCount () < 1){
            shieldButton.SetActive(false);
        }else{
            shieldButton.SetActive(true);
        }
    }
}
