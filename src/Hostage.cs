/*
 * Runs a rescue point that the player frees by hovering inside its child trigger. HostageCollider
 * passes on the player's stay and exit. TriggerStayChild then draws a line to the player and
 * counts hoverTime down while the game is not paused. RescueSuccess raises the rescue event,
 * awards rescueScore and disables the hostage. Start reads the hover time from the player's rescue
 * upgrade level and adds this hostage to GameVars.TotalHostages, which the rescue mission tracker
 * uses as its target.
 */
using UnityEngine;

public class Hostage : MonoBehaviour
{
    public float hoverTime = 3f;
    public float heightOffset = 10f;
    public int rescueScore = 100;

    LineRenderer m_Linerender;

    PlayerProfile profile;
    UpgradeHandler upgrades;

    bool isPaused;
    // Use this for initialization
    void Start()
    {
        // OnEnable runs before Start and has already fetched the LineRenderer, so here both line
        // points collapse onto the hostage.
        ResetLine();
        if (profile == null)
        {
            profile = GameObject.FindGameObjectWithTag("PlayerProfileManager").GetComponent<PlayerProfile>();
        }
        else
        {
            Debug.LogWarning(":: Hostages :: Start :: PlayerProfile reference not found.");
        }

        if (upgrades == null)
        {
            upgrades = GameObject.FindGameObjectWithTag("UpgradeHandler").GetComponent<UpgradeHandler>();
            try
            {
                // Index 0 of the equipment data for the current rescue level becomes the hover
                // time; any exception falls back to 3 seconds.
                hoverTime = upgrades.GetEquipmentData(EShipEquipment.RescueEquipment, profile.GetUpgradeLevel("RESCUE_LEVEL"))[0];
            }
            catch (System.Exception ex)
            {
                Debug.LogError(":: Hostage.cs :: Start :: Exception Thrown : " + ex.Message);
                hoverTime = 3f;
            }
        }
        else
        {
            Debug.LogWarning(":: Hostages :: Start :: UpgradeHandler reference not found.");
        }

        // Each started hostage raises the total once; a hostage enabled again later does not add
        // to it, since Start runs only once.
        GameVars.TotalHostages++;
    }

    void OnGUI()
    {

    }

    void Update()
    {

    }

    public void TriggerStayChild(Vector3 position)
    {
        if (m_Linerender)
        {
            m_Linerender.SetPosition(0, position);
        }

        if (!isPaused)
        {
            // hoverTime is never refilled on exit, so time spent inside adds up across visits.
            // Starting from 3 seconds, staying 2, leaving and coming back needs 1 more.
            hoverTime -= Time.deltaTime;
        }
        if (hoverTime <= 0)
        {
            RescueSuccess();
        }
    }

    public void PlayerMovedOut()
    {
        if (m_Linerender)
        {
            m_Linerender.SetPosition(0, transform.position);
        }
    }

    public void TriggerExitChild(Vector3 position)
    {
        ResetLine();
    }

    void ResetLine()
    {
        if (m_Linerender)
        {
            m_Linerender.SetPosition(0, transform.position);
            m_Linerender.SetPosition(1, transform.position);
        }
    }

    public void RescueSuccess()
    {
        if (EventManager.Instance)
        {
            // HostageRescued is the event that MissionTrackerRescueHostages counts.
            EventManager.Instance.TriggerEvent(EventManager.eGameEvents.HostageRescued);
        }
        GameObject textHandler = GameObject.FindGameObjectWithTag(GameConst.Tag.CollectibleHandler);
        if (textHandler)
        {
            textHandler.GetComponent<CollectableHandler>().ShowText("SAVED!!", transform.position);
        }
        else
        {
            Debug.LogWarning("Enemy.cs :: CheckHealth :: Gameobject with tag 'CollectableHandler' not found.");
        }
        EventManager.Instance.TriggerEvent(EventManager.eGameEvents.AddPoints, rescueScore);

        GameObject HUDRef = GameObject.FindGameObjectWithTag("hudHandler");
        if (HUDRef)
        {
            HUD hud = HUDRef.GetComponent<HUD>();
            if (hud)
            {
                hud.AddScore(rescueScore);
                hud.AddHostageCount();
            }
            else
            {
                Debug.Log("hud not found");
            }
        }

        // Disabling stops further trigger callbacks, and through OnDisable it also drops the pause
        // listeners.
        gameObject.SetActive(false);
    }


    public virtual void OnEnable()
    {
        if (EventManager.Instance)
        {
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
        }

        if (GameObject.FindGameObjectWithTag("TutorialManager") != null)
        {
            // With a tutorial manager in the scene, the hostage is moved to a fixed height.
            transform.position = new Vector3(transform.position.x, -35f, transform.position.z);
        }

        m_Linerender = GetComponent<LineRenderer>();
        m_Linerender.SetPosition(0, transform.position);
        m_Linerender.SetPosition(1, transform.position);
    }

    public virtual void OnDisable()
    {
        if (EventManager.Instance)
        {
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
        }
    }

    public void OnGamePaused(params object[] args)
    {
        isPaused = true;
    }

    public void OnGameUnPaused(params object[] args)
    {
        isPaused = false;
    }

    
}
