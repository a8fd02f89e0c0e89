using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Privador.UI
{
	
	/// <summary>
	/// Scene-wide pop-up helper that parents every spawned pop-up under its own transform, so the
	/// pop-ups move and get destroyed with this object.
	/// </summary>
	public class Gratification: MonoBehaviour
	{


		/// <summary>
		/// Awake writes this, so Instance returns the last Gratification to wake, and it is null
		/// before any Awake has run.
		/// </summary>
		static Gratification _instance;
		bool isDamagePrefabCreated, isLevelUpPrefabCreated;

		GameObject damagePointsPopUp;
		GameObject levelUpPopUp;
		Animator floatingPoints;
		Animator levelUp;
		
		
		GameObject popUpDamage;
		GameObject popUpLevel;
		
		
		/// <summary>
		/// LevelUpText adds to and resets this accumulator, DamagePointsSpawn its own damageTime,
		/// so each pop-up keeps its own timing.
		/// </summary>
		float time;
		float damageTime;
		
		public static Gratification Instance
			
		{
			
			get{ return _instance;}
		}
		
		
		void Awake ()
		{
			
			_instance = this;					
		}
		


		void Start ()
		{

			// Both prefabs must sit in a Resources folder under these paths. Start fails on the
			// next lines if either one is missing.
			damagePointsPopUp = Resources.Load("Popups/DamagePoints") as GameObject;
			 levelUpPopUp = Resources.Load("Popups/LevelUpText") as GameObject;
			// These animators sit on the first child of the prefab assets; each spawn points them
			// at the first child of its copy and plays that one.
			floatingPoints = damagePointsPopUp.transform.GetChild(0).GetComponent<Animator>();
			levelUp = levelUpPopUp.transform.GetChild(0).GetComponent<Animator>();
		}
		
		void Update ()
		{
			if(Input.GetMouseButtonDown(0) && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
			{

			}
		}



		/// <summary>
		/// Meant to be called every frame. The first call spawns the pop-up once, and the first
		/// call after 1 second destroys it and resets. At exactly 1 second neither branch runs.
		/// </summary>
		public void LevelUpText(string textToDisplay)
		{
			
			time += Time.deltaTime;
			
			Debug.Log("time"+time);
			if(time < 1f)
			{
				if(!isLevelUpPrefabCreated)
				{

					popUpLevel = Instantiate(levelUpPopUp, transform.position, Quaternion.identity);
					// The prefab needs a child named "Text" that holds a Text component.
					popUpLevel.transform.FindChild("Text").GetComponent<Text>().text = textToDisplay;
					isLevelUpPrefabCreated = true;
					popUpLevel.transform.SetParent(this.transform);
					levelUp = popUpLevel.transform.GetChild(0).GetComponent<Animator>();
					levelUp.StartPlayback();
				}
				
			}
			else if( time > 1f)
			{
				Destroy(popUpLevel);
				isLevelUpPrefabCreated = false;
				time = 0;
			}

			
		}

		
		
		/// <summary>
		/// for diplaying Damage points
		/// </summary>
		/// <param name="damagePoint">transform position</param>
		/// <param name="pointsWon">Value for Current Score as Text.</param>
		/// <param name="duration">float value for how much value to delay before running again</param>
		/// <param name="mainCamera">reference to main camera.</param>
		public void DamagePointsSpawn(Vector3 damagePoint, int pointsWon, float duration, Camera mainCamera)
		{
			
			float delay = 0.5f;
			damageTime += Time.deltaTime;
			// Time is divided by 0.5, so duration counts half-seconds. With duration 2 the pop-up
			// stays about 1 second.
			float t = damageTime/delay;
			if(t < duration)
			{
				if(!isDamagePrefabCreated)
				{
					popUpDamage = Instantiate(damagePointsPopUp, damagePoint, Quaternion.identity);
					floatingPoints = popUpDamage.transform.GetChild(0).GetComponent<Animator>();
					floatingPoints.StartPlayback();
					// The child path "DamagePoints/Text" must exist in the prefab.
					popUpDamage.transform.FindChild("DamagePoints/Text").GetComponent<Text>().text = pointsWon.ToString();
					
					isDamagePrefabCreated = true;
					
					
					
					popUpDamage.transform.SetParent(this.transform);
				}
				
			}
			else if( t > duration)
			{
				
				Destroy(popUpDamage);
				isDamagePrefabCreated = false;
				damageTime = 0;
				
			}
			
			
			
		}
		

		/// <summary>
		/// Scores the ticker.
		/// Display Damage points as text with Coroutine function
		/// </summary>
		/// <returns>The ticker.</returns>
		/// <param name="currentScore">Current score.</param>
		/// <param name="targetScore">Target score.</param>
		/// <param name="targetText">Target text.</param>
		/// <param name="delta">Delta.</param>
		public IEnumerator ScoreTicker (int currentScore, int targetScore, Text targetText, int delta) 
		{
			// delta is the most the value moves per frame. For example, 0 to 250 with delta 100
			// shows 100, 200, 250 over three frames. delta must be positive when the scores
			// differ, or the loop never ends.
			while( currentScore != targetScore ) 
			{
				currentScore = Mathf.FloorToInt( Mathf.MoveTowards( currentScore, targetScore, delta ) );
				targetText.text = currentScore.ToString( "0" );
				yield return null;
			}	
			currentScore = targetScore;
			targetText.text = currentScore.ToString( "0" );

		}
		
		
		
		
		/// <summary>
		/// use this function for updating the fill amount of player health bar
		/// </summary>
		/// <param name="val">Value.</param>
		/// <param name="playerHealthBar">Player health bar image.</param>
		public void UpdatePlayerHealth(int val, Image playerHealthBar)
		{
			
			
			float targetvalue = playerHealthBar.fillAmount;
			// val is a percent of a full bar. Taking 25 from a fill of 1.0 leaves 0.75, and Image
			// clamps the result to the 0 to 1 range.
			float goaltargetvalue = val/100.0f;
			Debug.Log("targetvalue"+goaltargetvalue);
			goaltargetvalue = targetvalue - goaltargetvalue;

			playerHealthBar.fillAmount = goaltargetvalue;
			
			
		}

		
	}
	
}
