/*
 * Runs a scripted tutorial as a stage counter that indexes both messages and checkpointStates.
 * Update first finds the Player, the HUD and the text view. After that, unless paused, it types
 * the current message into the view and checks the stage's checkpoint. Timed stages advance after
 * their duration, and event stages advance on a condition read from Player or HUD. Three hidden
 * object sets are shown once each by their event stage. Reaching maxCheckpoints saves completion
 * and asks the game controller to load the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour {
	
	public class TutCheckpointState {
		
		public int type;
		public float time;
		
		public TutCheckpointState(int t, float ti){
			type = t;
			time = ti;
		}
	}
	/// <summary>
	/// No table entry uses endCheckpoint. The tutorial ends when stage reaches maxCheckpoints or
	/// when the event check of that stage runs.
	/// </summary>
	const int timeBasedCheckpoint = 0;
	const int eventBasedCheckpoint = 1;
	const int endCheckpoint = 2;

	const int flyheightDistance = 570;
	const int groundDistance = 700;
	
	public const int textDelay = 1;
	/// <summary>
	/// Equals the last index of both tables, so stage can always index them.
	/// </summary>
	public const int maxCheckpoints = 13;
	
	public int stage;
	private int textDelayCounter;
	private bool isPaused;
	private Text textView;
	private float timeElapsed;
	private HUD hud;
	private Player player;

	private bool set1Spawned;
	private bool set2Spawned;
	private bool set3Spawned;

	[SerializeField]
	private GameObject enemySet1;
	[SerializeField]
	private GameObject enemySet2;
	[SerializeField]
	private GameObject hostageSet;

	[SerializeField]
	private GameObject ScoreLabel;
	[SerializeField]
	private GameObject ScoreText;
	
	/// <summary>
	/// Visible prefix of the current message. Clearing it restarts the typing effect.
	/// </summary>
	string text = string.Empty;
	
	public static readonly string[] messages = new string[]
	{
		string.Empty, //0
		"Welcome to airlift.", //1
		"Lets start with moving the aircraft.", //2
		"Touch on the screen and move your finger to manoeuvre the aircraft.", //3
		"Good. The aircraft will auto fire the main gun.", //4
		"Now destroy the incoming enemy by positioning our aircraft properly.", //5
		"Be careful of the incoming planes, avoid collision or else you'll lose health.", //6
		"We need to rescue the helpless people on the ground.", //7
		"Hover near the hostages for sometime so that they are successfully rescued.", //8
		"You can reduce the time taken to rescue by upgrading your equipments from the upgrade menu.", //9
		"The enemy is not happy that you are helping people here, they are coming for you.", //10
		"Use the powerups at the edge of the screen to destroy large number of enemies at once.", //11
		"Good, you are now ready to get into real action. Lets start the game.", //12
		"  " //13
	};
	
	public static readonly TutCheckpointState[] checkpointStates = new TutCheckpointState[]
	{
		new TutCheckpointState(timeBasedCheckpoint,0.2f), //0
		new TutCheckpointState(timeBasedCheckpoint,3.0f), //1
		new TutCheckpointState(timeBasedCheckpoint,6.0f), //2
		new TutCheckpointState(eventBasedCheckpoint,10.0f),  //3
		new TutCheckpointState(timeBasedCheckpoint,6.0f),  //4
		new TutCheckpointState(eventBasedCheckpoint,10.0f),  //5
		new TutCheckpointState(timeBasedCheckpoint,8.0f),  //6
		new TutCheckpointState(timeBasedCheckpoint,9.0f),  //7
		new TutCheckpointState(eventBasedCheckpoint,10.0f),  //8
		new TutCheckpointState(timeBasedCheckpoint,10.0f),  //9
		new TutCheckpointState(timeBasedCheckpoint,10.0f),  //10
		new TutCheckpointState(eventBasedCheckpoint,10.0f),  //11
		new TutCheckpointState(timeBasedCheckpoint,10.0f),  //12
		new TutCheckpointState(eventBasedCheckpoint,10.0f)  //13
	};


	// Use this for initialization
	void Start () {

		if(EventManager.Instance) {
			EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
			EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
		}

		enemySet1.SetActive (false);
		enemySet2.SetActive (false);
		hostageSet.SetActive (false);
		ScoreText.SetActive (false);
		ScoreLabel.SetActive (false);
	}

	void OnEnable() {
				
		AdsManager.S_HideBannerAd ();

		if(EventManager.Instance) {
			EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
			EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
		}
	}
	
	void OnDisable() {
		if(EventManager.Instance) {
			EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
			EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
		}
	}
	// Update is called once per frame
	void Update () {

		// The frame that finds the references ends here, so tutorial logic starts on the next
		// frame. The text view is only looked up once both references exist.
		if(player == null || hud == null) {

			if(player == null) {
				player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
				Debug.LogWarning(":: Player ref not found.Finding Player");
			}

			if(hud == null) {
				hud = GameObject.FindGameObjectWithTag("hudHandler").GetComponent<HUD>();
				Debug.LogWarning(":: HUD Ref not found.Finding HUD");
			}

			if(player && hud) {
				textView = GameObject.FindGameObjectWithTag("TutorialText").GetComponent<Text>();
				player.SetTutorialValues();
			}

			return;
		}
		
		if(isPaused) {
			return;
		}

		//delay for clarity
		if(textDelayCounter < textDelay) {
			textDelayCounter ++;
		} else {
			textDelayCounter = 0;
			if(text.Length < messages[stage].Length) {
				text = GetString(stage, text);
				textView.text = text;
			}
		}

		switch(checkpointStates[stage].type) {

		case timeBasedCheckpoint:
			CheckTime();
			break;
		case eventBasedCheckpoint:
			CheckEvents();
			break;
		case endCheckpoint:	
			EndTutorial();
			break;
		}
	}
	
	/// <summary>
	/// Clearing text and timeElapsed makes the next message type from empty and a timed stage count
	/// from zero.
	/// </summary>
	private void NextTutorialCheckpoint() {
		
		if(stage < maxCheckpoints) {
			stage ++;
		}
		
		text = string.Empty;
		textView.text = string.Empty;
		timeElapsed = 0;
		
		// If no GameController is found, EndTutorial returns and stage stays 13. Stage 13 is an
		// event checkpoint, so CheckEvents calls EndTutorial again every frame.
		if(stage == maxCheckpoints) {
			EndTutorial();
		}
	}
	
	/// <summary>
	/// Returns a prefix two characters longer than now, capped at the full message. For "Good." the
	/// steps are "Go", "Good", "Good.".
	/// </summary>
	private string GetString(int index, string now) {
		
		int current = now.Length;
		
		if(current + 2 < messages[index].Length) {
			return messages[index].Substring(0, current + 2);
		} else {
			return messages[index];
		}
	}
	
	private void CheckTime() {
		
		// Advancing happens on the first frame after the total reaches the limit. Stage 1 needs
		// deltas summing to 3.0 seconds.
		if(timeElapsed < checkpointStates[stage].time){
			timeElapsed += Time.deltaTime;
		} else {
			NextTutorialCheckpoint();
		}
	}
	
	private void CheckEvents() {
		
		// The cases match the event entries in checkpointStates (3, 5, 8, 11, 13). Their time
		// value of 10.0 is not read.
		switch (stage) {
			
		case 3:
			CheckMovement();
			break;
		
		case 5:
			CheckEnemies();
			break;
		
		case 8:
			CheckHostages();
			break;
		
		case 11:
			CheckPowerups();
			break;
		
		case maxCheckpoints:
			EndTutorial();
			break;
		}
	}

	private void CheckMovement() {
		
		if(player.GetTutorialTouchMoveTime() > 3f) {
			NextTutorialCheckpoint();
		}
	}
	
	private void CheckEnemies() {
		
		// The flag makes each set spawn once. It is placed flyheightDistance ahead of the player
		// on the centre line.
		if(!set1Spawned) {
			set1Spawned = true;
			enemySet1.SetActive(true);
			enemySet1.transform.position = new Vector3(0, 0, player.transform.position.z + flyheightDistance);
		}
		// Requires at least 4 deaths. Until then, this moves the whole set ahead again after it
		// passes the camera, since planes stop recycling themselves at 3 deaths.
		if(hud.GetEnemyDeath() > 3) {
			NextTutorialCheckpoint();
		}else if(enemySet1.transform.position.z < Camera.main.transform.position.z) {
			enemySet1.transform.position = new Vector3(0, 0, player.transform.position.z + flyheightDistance);
		}
	}
	
	private void CheckHostages() {
		
		if(!set2Spawned) {
			set2Spawned = true;
			hostageSet.SetActive(true);
			hostageSet.transform.position = new Vector3(0, 0, player.transform.position.z + flyheightDistance);
		}
		if(hud.GetHostageCount() > 0) {
			NextTutorialCheckpoint();
		}
	}
	
	private void CheckPowerups() {
		
		if(!set3Spawned) {
			set3Spawned = true;
			enemySet2.SetActive(true);
			enemySet2.transform.position = new Vector3(-250, 0, player.transform.position.z + flyheightDistance);
		}
		// The HUD death count is not reset here, so kills from the first set count toward this
		// threshold of more than 8.
		if(hud.GetEnemyDeath() > 8) {
			NextTutorialCheckpoint();
		}
	}

	public bool IsReadyForHostages() {
	
		// True from the hostage introduction message (stage 7) onward.
		if(stage >= 7) {
			return true;
		}

		return false;

	}

	private void EndTutorial() {
		
		// The flag is saved before the controller lookup, so it is set even when no GameController
		// exists.
		PlayerPrefs.SetInt("TUT_COMPLETE", 1);
		GameObject gc = GameObject.FindGameObjectWithTag("GameController");
		
		if(gc) {
			PlayerProfile.Instance.SetAfterTutorialDefaults();
			PlayerProfile.Instance.SaveProgress();
			gc.SendMessage("OnLoadMainMenuFromGame");
		}
	}

	public void OnGamePaused(params object[] args) {
		
		isPaused = true;
	}
	
	public void OnGameUnPaused(params object[] args) {
		
		isPaused = false;
	}

}
