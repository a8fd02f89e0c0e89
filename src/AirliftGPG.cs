/*
 * Wraps Google Play Games achievements and leaderboards in one scene component that other code
 * reaches through the static Instance. When the Inspector flag is on, Start configures and
 * activates the Play Games platform, starts a sign-in and loads each achievement's saved progress
 * from PlayerPrefs. Game code reports progress with TrackAchievement, which saves the state
 * locally and reports the unlock once the target is met. Leaderboard calls map an ELeaderboard to
 * a configured id. Each online action checks sign-in first; when the player is not signed in, it
 * calls Login and starts a coroutine that polls every frame until authentication succeeds and then
 * does the same action.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Serializable so AirliftGPG's achievement list can be filled in the Inspector; progress and
/// isUnlocked are overwritten from PlayerPrefs when services are enabled at Start.
/// </summary>
[System.Serializable]
public class CAchievement
{
    //! Is Achievement locked or unlocked
    public bool isUnlocked;
    /// <summary>
    /// Holds the last value passed to TrackAchievement, which is saved as the part before the
    /// underscore in PlayerPrefs; it is set to 1 once the achievement unlocks.
    /// </summary>
    public int progress;
    /// <summary>
    /// A reported progress equal to or above this value unlocks the achievement, so a target of 0
    /// unlocks on the first report.
    /// </summary>
    public int target;

    /// <summary>
    /// GetAchievementByEnum matches on this value and returns the first entry in the list that has
    /// it.
    /// </summary>
    public EAchievement eAchievement = EAchievement.Accomplished_Mission_1;
    public int achievementId = -1;
    /// <summary>
    /// Serves both as the PlayerPrefs key for the saved progress and as the achievement id sent to
    /// Play Games when the achievement unlocks.
    /// </summary>
    public string achievementName = string.Empty;
    public string description = string.Empty;
}

[System.Serializable]
public class CLeaderBoard
{
    public ELeaderboard eLeaderboard;
    /// <summary>
    /// The Play Games id used for scores and the leaderboard UI; a lookup that finds no entry
    /// yields an empty id, which ShowLeaderBoard treats as a request for the list of all
    /// leaderboards.
    /// </summary>
    public string leaderbaordId = string.Empty;
}

public class AirliftGPG : MonoBehaviour
{
    #region Achievements Region

    //! Different achievements and @class CAchievement details
    [SerializeField]
    private List<CAchievement> lstAchievements = null;

    //! Different Leaderboards and their details
    [SerializeField]
    private List<CLeaderBoard> lstleaderboards = null;

    #endregion

    //! Is google playservices enabled
    [SerializeField]
    private bool isEnableGooglePlayServices = false;

    /// <summary>
    /// Set while an Authenticate call is pending and cleared in its callback, so repeated Login
    /// calls from the waiting paths do not start overlapping sign-ins.
    /// </summary>
    private bool isAuthenticating = false;

    private static System.Action<bool> mf;

    private static AirliftGPG instance = null;

    //! Track the achievements after each x seconds
    [SerializeField]
    private float achievementTrackingDuration = 1.0f;

    /// <summary>
    /// Falls back to searching the scene if read before Awake has assigned the instance; if no
    /// AirliftGPG exists, it returns null.
    /// </summary>
    public static AirliftGPG Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (AirliftGPG)FindObjectOfType(typeof(AirliftGPG));
            }

            return instance;
        }
        private set
        {
            instance = value;
        }
    }

    /// <summary>
    /// Exposes the same list object, so a caller that changes an entry changes the state this
    /// component tracks and saves.
    /// </summary>
    public List<CAchievement> AchievementsList
    {
        get
        {
            return lstAchievements;
        }
    }

    // Use this for intialization
    void Awake()
    {
        // Assigned in Awake so the instance is set before the Start methods of objects in the
        // loaded scene run.
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // With the flag off, none of this runs and saved progress is not loaded; TrackAchievement
        // still saves locally but does not report unlocks.
        if (isEnableGooglePlayServices)
        {
            InitializeGPG();
            // Runs right after sign-in is started without waiting for it, because the saved state
            // is read from local PlayerPrefs.
            CheckAchievementsStatus();

            StartAchievementTracking();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator StartAchievementTracking()
    {
        yield return new WaitForSeconds(achievementTrackingDuration);
    }

    public bool IsUserAuthenticated()
    {
        return PlayGamesPlatform.Instance.localUser.authenticated;
    }

    public void Login()
    {
        //! No point in calling Login function in Unity Editor
        if (Application.isEditor == true)
        {
            return;
        }

        // Only one sign-in runs at a time; when the player is already signed in or a sign-in is
        // pending, the method only logs.
        if (!IsUserAuthenticated() && !isAuthenticating)
        {
            isAuthenticating = true;

            // The result arrives later in this callback, so callers cannot assume they are signed
            // in when Login returns; the Wait coroutines poll for that instead.
            Social.localUser.Authenticate((bool success) =>
            {
                isAuthenticating = false;

                if (success == true)
                {
                    Debug.Log("You've successfully logged in : " + Social.localUser.userName);
                }
                else
                {
                    Debug.Log("Login failed for some reason");
                }
            });
        }
        else
        {
            Debug.Log("::: GooglePlayServices :: Login :: User " + Social.localUser.userName + " is already logged in.");
        }
    }

    void InitializeGPG()
    {
        PlayGamesClientConfiguration config = new
                        PlayGamesClientConfiguration.Builder().Build();

        // InitializeInstance comes before Activate; Activate makes Play Games the platform behind
        // Unity's Social API, which the Social calls and the PlayGamesPlatform cast in
        // IncrementAchievement rely on.
        PlayGamesPlatform.InitializeInstance(config);

        // Activate the Google Play Games platform
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

        Login();
    }

    void CheckAchievementsStatus()
    {
        for (int i = 0; i < lstAchievements.Count; i++)
        {
            CAchievement achieve = lstAchievements[i];

            // The saved format is "progress_unlocked", for example "3_False"; a missing key is
            // seeded with "0_false" so the split below yields two parts.
            string strUnlocked = PlayerPrefs.GetString(lstAchievements[i].achievementName);

            if (string.IsNullOrEmpty(strUnlocked))
            {
                strUnlocked = "0_false";
                PlayerPrefs.SetString(achieve.achievementName, strUnlocked);
            }

            // bool.Parse ignores case, so the seeded "false" and the "False" written by
            // TrackAchievement both parse; a stored value in any other shape makes the Parse calls
            // throw.
            string[] progress = Regex.Split(strUnlocked, "_");

            achieve.progress = int.Parse(progress[0]);
            achieve.isUnlocked = bool.Parse(progress[1]);
        }
    }

    public void TrackAchievement(int progress, EAchievement a_eAchievement)
    {
        CAchievement achievement = GetAchievementByEnum(a_eAchievement);

        // Once an achievement is unlocked, later reports change nothing and are neither saved nor
        // sent again.
        if (achievement.isUnlocked == true)
        {
            return;
        }

        // The argument replaces the stored progress rather than adding to it. Example: with a
        // target of 5, TrackAchievement(7, ...) sets progress to 7, which meets the target, so
        // progress becomes 1, isUnlocked becomes true and "1_True" is saved.
        achievement.progress = progress;

        if (achievement.progress >= achievement.target)
        {
            achievement.progress = 1;
            achievement.isUnlocked = true;

            Debug.Log(":: AirliftGPG.cs :: TrackAchievement :: Achievement " + achievement.achievementName + " Unlocked Successfully");
            if (isEnableGooglePlayServices)
            {
                // The unlock is reported only when services are enabled, but the unlocked state is
                // saved locally either way.
                UnlockAchievement(achievement.achievementName);
            }
        }

        // Saved on every call that gets this far, whether or not it unlocked, so the next
        // CheckAchievementsStatus restores it.
        PlayerPrefs.SetString(achievement.achievementName, achievement.progress + "_" + achievement.isUnlocked);
    }

    void UnlockAchievement(string achievementName)
    {
        if (IsUserAuthenticated() == true)
        {
            // A value of 100 reports the achievement as fully complete; the achievement name is
            // used as its Play Games id.
            Social.ReportProgress(achievementName, 100, (bool success) =>
            {
                if (success == true)
                {
                    CAchievement achievement = GetAchievementByName(achievementName);
                    Debug.Log("Call From GPG : Achievement " + achievement.achievementName + " Unlocked Successfully");
                }
                else
                {
                    Debug.Log("Error while unlocking achievement.");
                }
            });
        }
        else
        {
            // Starts sign-in and defers the unlock to a coroutine that reports it after
            // authentication.
            Login();

            StartCoroutine(WaitToUnlockAchievement(achievementName));
        }
    }

    IEnumerator WaitToUnlockAchievement(string achievementId)
    {
        // Polls once per frame with no time limit, so if sign-in never succeeds the coroutine runs
        // until its GameObject is deactivated or destroyed.
        while (IsUserAuthenticated() == false)
        {
            // No point in waiting further in Unity Editor
            if (Application.isEditor == true)
            {
                // The deferred unlock is dropped here rather than performed.
                yield break;
            }
            yield return null;
        }

        Social.ReportProgress(achievementId, 100, (bool success) =>
       {
           if (success == true)
           {
               CAchievement achievement = GetAchievementByName(achievementId);
               Debug.Log("Call From GPG : Achievement " + achievement.achievementName + " Unlocked Successfully");
           }
           else
           {
               Debug.Log("Error while unlocking achievement.");
           }
       });
    }

    /// <summary>
    /// Linear search that returns the first entry whose name matches exactly, or null when none
    /// does.
    /// </summary>
    CAchievement GetAchievementByName(string a_eAchievementName)
    {
        for (int i = 0; i < lstAchievements.Count; i++)
        {
            if (lstAchievements[i].achievementName == a_eAchievementName)
            {
                return lstAchievements[i];
            }
        }

        return null;
    }

    CAchievement GetAchievementByEnum(EAchievement a_eAchievement)
    {
        for (int i = 0; i < lstAchievements.Count; i++)
        {
            if (lstAchievements[i].eAchievement == a_eAchievement)
            {
                return lstAchievements[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Unlike TrackAchievement, sends the steps straight to Play Games without saving anything
    /// locally and without checking isEnableGooglePlayServices.
    /// </summary>
    public void IncrementAchievement(string achievementId, int steps)
    {
        if (IsUserAuthenticated() == true)
        {
            ((PlayGamesPlatform)Social.Active).IncrementAchievement(achievementId, steps, (bool success) =>
            {
                if (success == true)
                {
                    Debug.Log("Achievement Incremented.");
                }
                else
                {
                    Debug.Log("Error generated for incremental achievement");
                }
            });
        }
        else
        {
            Login();

            // Sign-in is started and the same increment is sent by the coroutine once the player
            // is authenticated.
            StartCoroutine(WaitForAchievementIncrement(achievementId, steps));
        }
    }

    IEnumerator WaitForAchievementIncrement(string achievementId, int steps)
    {
        while (IsUserAuthenticated() == false)
        {
            // No point in waiting further in Unity Editor
            if (Application.isEditor == true)
            {
                yield break;
            }
            yield return null;
        }
        ((PlayGamesPlatform)Social.Active).IncrementAchievement(achievementId, steps, (bool success) =>
            {
                if (success == true)
                {
                    Debug.Log("Achievement Incremented.");
                }
                else
                {
                    Debug.Log("Error generated for incremental achievement");
                }
            });
    }

    public void ShowAchievementUI()
    {
        // Does nothing when services are disabled; otherwise it shows the UI now or after sign-in.
        if (isEnableGooglePlayServices)
        {
            if (IsUserAuthenticated() == true)
            {
                Social.ShowAchievementsUI();
            }
            else
            {
                Login();

                StartCoroutine(WaitToShowAchievementUI());
            }
        }
    }

    IEnumerator WaitToShowAchievementUI()
    {
        while (IsUserAuthenticated() == false)
        {
            // No point in waiting further in Unity Editor
            if (Application.isEditor == true)
            {
                yield break;
            }
            yield return null;
        }

        Social.ShowAchievementsUI();
    }

    /// <summary>
    /// Returns the id of the first entry whose enum matches, or an empty string when none does.
    /// </summary>
    string GetLeaderboardByEnum(ELeaderboard a_eleaderboard)
    {
        for (int i = 0; i < lstleaderboards.Count; i++)
        {
            if (lstleaderboards[i].eLeaderboard == a_eleaderboard)
            {
                return lstleaderboards[i].leaderbaordId;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Reverse lookup used only for the success log message; an unknown id yields
    /// ELeaderboard.NONE.
    /// </summary>
    ELeaderboard GetLeaderboardById(string a_leaderboardId)
    {
        for (int i = 0; i < lstleaderboards.Count; i++)
        {
            if (lstleaderboards[i].leaderbaordId == a_leaderboardId)
            {
                return lstleaderboards[i].eLeaderboard;
            }
        }

        return ELeaderboard.NONE;
    }

    public void ShowLeaderBoard(ELeaderboard a_eLeaderBoard)
    {
        if (isEnableGooglePlayServices)
        {
            string leaderboardId = GetLeaderboardByEnum(a_eLeaderBoard);
            ShowLeaderBoard(leaderboardId);
        }
    }

    /// <summary>
    /// An empty id, which is the default, opens the list of all leaderboards, and any other id
    /// opens that single board; unlike the enum overload, this one does not check
    /// isEnableGooglePlayServices.
    /// </summary>
    public void ShowLeaderBoard(string leaderboardId = "")
    {
        if (IsUserAuthenticated() == true)
        {
            if (!string.IsNullOrEmpty(leaderboardId))
            {
                Debug.Log("Showing leaderboard with id : " + leaderboardId);
                PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
            }
            else
            {
                Social.ShowLeaderboardUI();
            }
        }
        else
        {
            Login();

            StartCoroutine(WaitToShowLeaderboard(leaderboardId));
        }
    }

    IEnumerator WaitToShowLeaderboard(string leaderboardId = "")
    {
        while (IsUserAuthenticated() == false)
        {
            // No point in waiting further in Unity Editor
            if (Application.isEditor == true)
            {
                yield break;
            }
            yield return null;
        }

        if (!string.IsNullOrEmpty(leaderboardId))
        {
            Debug.Log("Showing leaderboard with id : " + leaderboardId);
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
        }
        else
        {
            Social.ShowLeaderboardUI();
        }
    }

    public void PostScoreInLeaderboard(ELeaderboard a_eLeaderboard, int score)
    {
        if (isEnableGooglePlayServices)
        {
            // An enum with no configured entry maps to an empty id, which PostScore passes on to
            // ReportScore unchanged.
            PostScore(score, GetLeaderboardByEnum(a_eLeaderboard));
        }
    }

    /// <summary>
    /// Called only from PostScoreInLeaderboard, so the enabled check has already passed; the
    /// signed-out path defers the same score to WaitToPostScore.
    /// </summary>
    void PostScore(int score, string leaderboardId)
    {
        if (IsUserAuthenticated() == true)
        {
            //! System.Action<bool> Can directly be passed as argument in Lambda
            //! by default it store bool parameter value. 

            Social.ReportScore(score, leaderboardId, (bool success) =>
            {
                if (success == true)
                {
                    Debug.Log("Score posted successfully for leaderboard : " + GetLeaderboardById(leaderboardId));
                }
                else
                {
                    Debug.Log("Error posting score");
                }
            });
        }
        else
        {
            Login();

            StartCoroutine(WaitToPostScore(score, leaderboardId));
        }
    }

    IEnumerator WaitToPostScore(int score, string leaderboardId)
    {
        while (IsUserAuthenticated() == false)
        {
            // No point in waiting further in Unity Editor
            if (Application.isEditor == true)
            {
                yield break;
            }
            yield return null;
        }

        Social.ReportScore(score, leaderboardId, (bool success) =>
        {
            if (success == true)
            {
                Debug.Log("Score posted successfully for leaderboard : " + GetLeaderboardById(leaderboardId));
            }
            else
            {
                Debug.Log("Error posting score");
            }
        });
    }

    public void LogOut()
    {
        // Signs out only when currently authenticated; the local achievement state in PlayerPrefs
        // stays as it is.
        if (IsUserAuthenticated() == true)
        {
            PlayGamesPlatform.Instance.SignOut();
        }
    }
}
