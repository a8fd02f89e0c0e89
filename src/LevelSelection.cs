/*
 * Level-selection screen. It shows the mission buttons with their lock state for the chosen
 * difficulty, the task descriptions with completion ticks, and the selected mission's high score.
 * Awake finds the MissionHandler and LevelHandler by tag, starts on the last unlocked mission at
 * Normal difficulty and scrolls the list to it. Mission and difficulty clicks change
 * m_iMissionIndex or GameVars.SubLevel, then re-run LoadMissionInfo and both UI refresh methods.
 * Start passes the scene name to UIScreenManager before switching to the loading screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Privador.UI;
using System.Collections.Generic;

public class LevelSelection : UIScreen {
    
    private GameObject mhgo;

    private MissionHandler mh;

    #region Level UI

    //button sprites    
    [SerializeField]
    private Sprite lvlButtonNormalState;

    //button sprites    
    [SerializeField]
    private Sprite lvlButtonSelectedState;

    //button sprites    
    [SerializeField]
    private Sprite missionButtonNormalState;

    //button sprites    
    [SerializeField]
    private Sprite missionButtonSelectedState;

    [SerializeField]
    private Text missionIndexText;

    [SerializeField]
    private Text missionHighScoreText;

    /// <summary>
    /// Horizontal x offsets for the mission list, one per mission, indexed by mission number minus
    /// 1.
    /// </summary>
    [SerializeField]
    private List<float> scrollPosition = new List<float>();

    #endregion

    private LevelHandler m_LevelHandler;

    
    /// <summary>
    /// The selected mission number, starting at 1. It is passed to IsLevelUnlocked and GetMissions,
    /// and minus 1 it indexes scrollPosition.
    /// </summary>
    [SerializeField]
    public int m_iMissionIndex;
    
    [SerializeField]
    private Text[] m_Texts;

    [SerializeField]
    private Image[] TasksDone;


    [SerializeField]
    private List<Button> lstMission;

    [SerializeField]
    private GameObject missionListParentObj;

    [SerializeField]
    private Button[] lstLevels;

    public override void Awake(){
        base.Awake();

        if (mhgo == null){
            mhgo = GameObject.FindGameObjectWithTag("MissionHandler");
        }

        if (m_LevelHandler == null)
        {
            GameObject lhgo = GameObject.FindGameObjectWithTag("LevelHandler");
            if (lhgo)
            {
                m_LevelHandler = lhgo.GetComponent<LevelHandler>();
            }
        }

        // Resets the current level to 1 and the difficulty to Normal each time this screen wakes.
        GameVars.CurrentLevel = 1;
        GameVars.SubLevel = GameConst.Difficulty.Normal.ToInt();

        // m_LevelHandler is used here without a null check, so a LevelHandler-tagged object must
        // exist. For example, a last unlocked level of 3 selects mission 3 and reads
        // scrollPosition[2].
        m_iMissionIndex = m_LevelHandler.GetLastUnlockedLevel();
        LoadMissionInfo();

        UpdateSelectedLvlInUI();
        UpdateSelectedMissionInUI();

        RectTransform rt = missionListParentObj.GetComponent<RectTransform>();
        rt.localPosition = new Vector3(scrollPosition[m_iMissionIndex - 1], rt.localPosition.y, rt.localPosition.z);
        missionListParentObj.GetComponent<RectTransform>().localPosition = rt.localPosition;
    }
   
    private void LoadMissionInfo()
    {

        if (mhgo)
        {
            if (mh == null)
            {
                mh = mhgo.GetComponent<MissionHandler>();
            }
            if (mh != null)
            {
                // The descriptions come from the mission that LoadMission(1, ...) makes current.
                // The completion ticks come from GetMissions for m_iMissionIndex at the same
                // difficulty.
                mh.LoadMission(1, GameVars.SubLevel);
                MissionInfo mi = mh.CurrentMission;
                if (mi != null)
                {                    
                    List<bool> states = m_LevelHandler.GetMissions(m_iMissionIndex, GameVars.SubLevel);
                    for (int i = 0; i < mi.Missions.Count; i++)
                    {
                        // Texts and ticks are written only when m_Texts has exactly one entry per
                        // mission. TasksDone and states are indexed in step with it and must be at
                        // least that long.
                        if (m_Texts != null && m_Texts.Length == mi.Missions.Count)
                        {
                            m_Texts[i].text = mi.Missions[i].Description;
                            TasksDone[i].gameObject.SetActive(states[i]);
                        }
                    }
                }
            }
            else
            {
                Debug.LogWarning("LevelSelection::Enable, mission handler component not found");
            }
        }
        else
        {
            Debug.LogWarning("LevelSelection::Enable, mission handler GO not found");
        }
    }
    public override void OnButtonClick(Button button)
    {
        base.OnButtonClick(button);
        switch (button.name)
        {
            case "Start":                
                // A locked mission makes Start do nothing beyond the base click handling.
                if (!m_LevelHandler.IsLevelUnlocked(m_iMissionIndex, GameVars.SubLevel))
                {
                    break;
                }
                LevelChanged();

                if (GameManager.I)
                {
                    GameManager.I.OnClickPlayMainMenu();
                }
                // The scene name is built from GameVars.CurrentLevel, so CurrentLevel 1 gives
                // Level_1. It must be stored in loadLevelName before the loading screen opens,
                // because that screen reads it.
                string sceneName = "Level_" + GameVars.CurrentLevel;

                Debug.Log("LoadLevelAirlift::Loading " + sceneName);
                UIScreenManager.Instance.loadLevelName = sceneName;
                UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.Loading, true);
                GameManager.I.PageNavigation(button.name, "level_selection", "gameplay");
                break;

            case "EasyButton":
                // Both difficulty buttons re-read the mission texts and redraw both button rows,
                // because unlock state and ticks depend on SubLevel.
                GameVars.SubLevel = GameConst.Difficulty.Normal.ToInt();
                LoadMissionInfo();
                UpdateSelectedLvlInUI();
                UpdateSelectedMissionInUI();
                break;

            case "HardButton":
                GameVars.SubLevel = GameConst.Difficulty.Hard.ToInt();
                LoadMissionInfo();
                UpdateSelectedLvlInUI();
                UpdateSelectedMissionInUI();
                break;

            case "Button":
                UIScreenManager.Instance.GoBack();
                GameManager.I.PageNavigation("back", "level_selection", "main_menu");
                break;
        }

        // Runs after the switch for every click. A name like Mission_4 splits into Mission and 4
        // and selects mission 4. A second part that is not numeric makes Convert.ToInt16 throw.
        if (button.name.Contains("Mission_"))
        {
            char[] separator = { '_' };
            string[] nameParts = button.name.Split(separator);
            if (nameParts != null && nameParts.Length >= 2)
            {
                int index = System.Convert.ToInt16(nameParts[1]);
                SelectedLevel(index);
            }
        }
    }

    public void LevelChanged()
    {
        if (GameManager.I)
        {
            GameManager.I.SelectLevel(m_iMissionIndex);
        }
    }

    /// <summary>
    /// The cast truncates toward zero, so 2.9 selects mission 2.
    /// </summary>
    public void ClickedLevel(float a_newLevel)
    {
        SelectedLevel((int)a_newLevel);
    }

    /// <summary>
    /// After redrawing, it passes the new index straight to GameManager through LevelChanged.
    /// </summary>
    private void SelectedLevel(int a_newLevel)
    {
        Debug.Log("Clicked :" + a_newLevel);
        m_iMissionIndex = a_newLevel;
        LoadMissionInfo();
        UpdateSelectedLvlInUI();
        UpdateSelectedMissionInUI();
        LevelChanged();
    }
   

    private void UpdateSelectedLvlInUI()
    {
        for (int i = 0; i < lstMission.Count; i++)
        {
            Image im = lstMission[i].gameObject.GetComponent<Image>();

            // Difficulty buttons are matched by position. The button at index i is selected when
            // SubLevel equals i + 1, so SubLevel 2 highlights the second button.
            if (GameVars.SubLevel == i + 1)
            {
                //button press by default, only difficulty
                im.sprite = lvlButtonSelectedState;
            }
            else
            {
                im.sprite = lvlButtonNormalState;
            }
        }
    }

    private void UpdateSelectedMissionInUI()
    {
        // Re-collected on every call, inactive children included, and matched by hierarchy order:
        // the i-th button stands for mission i + 1.
        lstLevels = missionListParentObj.GetComponentsInChildren<Button>(true);
        
        for (int i = 0; i < lstLevels.Length; i++)
        {
            int missionIndex = i + 1;
            Image im = lstLevels[i].gameObject.GetComponent<Image>();
            bool isUnlocked = m_LevelHandler.IsLevelUnlocked(missionIndex, GameVars.SubLevel);

            // Locked missions have their label hidden and stop taking clicks; unlocked ones get both back.
            Button btn = lstLevels[i].gameObject.GetComponent<Button>();
            Text t = lstLevels[i].gameObject.GetComponentInChildren<Text>(true);
            if (t)
            {
                t.gameObject.SetActive(isUnlocked);
            }
            if (btn)
            {
                btn.interactable = isUnlocked;
            }

            // The selected mission gets the selected sprite even if it is locked. Locked buttons
            // that are not selected keep whatever sprite they already had.
            if (m_iMissionIndex == missionIndex)
            {
                //button press by default, only mission number
                im.sprite = missionButtonSelectedState;

                missionIndexText.text = "MISSION-" + m_iMissionIndex;
                if (PlayerProfile.Instance)
                {
                    // The high score shown is read from GetEasyLevelScore for the selected mission
                    // number.
                    missionHighScoreText.text = PlayerProfile.Instance.GetEasyLevelScore(m_iMissionIndex).ToString();
                }
                else
                {
                    Debug.LogWarning(":: Levelselection.cs :: UpdateSelectedMissionInUI :: PlayerProfile instance not found.");
                }
            }
            else if (isUnlocked)
            {
                im.sprite = missionButtonNormalState;
            }
        }
    }

    /// <summary>
    /// Opening logs the page view and calls S_ShowIntertitial. Closing calls S_CancelInterstitial.
    /// </summary>
    public override void MenuStateChanged(bool opening){
        base.MenuStateChanged(opening);
        if (opening){            
            GameManager.I.ViewPage("level_selection");
            AdsManager.S_ShowIntertitial();
        } else {
            AdsManager.S_CancelInterstitial();
        }
    }
}
