/*
 * Sits on a trigger volume that moves through the generated level. When a collider tagged
 * LevelTile leaves it, the tile is handed back to LevelTiler for removal. When a tile enters, each
 * of its hostagepos children may spawn a hostage. A hostage spawns only if a random roll passes,
 * the hostage count is below the difficulty's limit, GameManager allows spawning and any
 * TutorialManager is ready.
 */
using UnityEngine;

public class LevelChunkTrigger : MonoBehaviour
{
    [SerializeField]
    private LevelTiler m_lvlTiler = null;
    [SerializeField]
    private LevelHandler levelHandler = null;

    private GameObject hostagePrefabReff = null;

    public LevelTiler LvlTiler
    {
        get
        {
            return m_lvlTiler;
        }
        set
        {
            m_lvlTiler = value;
        }
    }

    private void Start()
    {
        // Searched by tag only when no tiler was assigned in the Inspector.
        GameObject levelTiler = GameObject.FindGameObjectWithTag("LevelTiler");
        if (levelTiler && m_lvlTiler == null)
        {
            m_lvlTiler = levelTiler.GetComponent<LevelTiler>();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (m_lvlTiler)
        {
            if (other.tag == "LevelTile")
            {
                m_lvlTiler.RemoveLevelItem(other.gameObject);
            }
        }
        else
        {
            Debug.LogWarning("LevelChunk Trigger :: Level tiler not found " + name);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "LevelTile")
        {
            System.Collections.Generic.List<GameObject> hostages = other.gameObject.FindInChildWithTag("hostagepos");

            foreach (var hostagePoint in hostages)
            {
                // Random.Range with int arguments returns 0 to 99, so a roll above 50 passes on 49
                // of 100 values, about a 49 percent chance per point.
                float roll = Random.Range(0, 100);
                if (roll > 50)
                {
                    // The handler is found once and cached; if it cannot be found, the return
                    // skips all remaining points of this tile.
                    if (levelHandler == null)
                    {
                        GameObject manager = GameObject.FindGameObjectWithTag("LevelHandler");
                        if (manager)
                        {
                            levelHandler = manager.GetComponent<LevelHandler>();
                        }
                        else
                        {
                            Debug.LogWarning("LevelChunkTrigger::OnTriggerEnter:: LevelHandler not found ");
                            return;
                        }
                    }

                    LevelDifficultyData levelData = levelHandler.GetLevelDataBasedOnDifficulty();
                    // A hostage spawns only while GameVars.TotalHostages is below the total set
                    // for the current difficulty and GameManager allows spawning.
                    if (GameVars.TotalHostages < levelData.totalHostages && GameManager.I.CanSpawnHostages())
                    {
                        GameObject tutorialManager = GameObject.FindGameObjectWithTag("TutorialManager");
                        if (tutorialManager != null)
                        {
                            // A tutorial that is not ready skips only this point; the loop goes on
                            // to roll for the rest.
                            if (tutorialManager.GetComponent<TutorialManager>().IsReadyForHostages() == false)
                            {
                                Debug.Log("Not to spawn hostages");
                                continue;
                            }
                            else
                            {
                                Debug.Log("Continuing to spawn hostages");
                            }
                        }

                        if (hostagePrefabReff == null)
                        {
                            // Loaded from Resources on first use and cached for later spawns.
                            hostagePrefabReff = Resources.Load<GameObject>("InGameElements/Hostage");
                        }
                        Instantiate(hostagePrefabReff, hostagePoint.transform.position, hostagePoint.transform.rotation);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true whenever any object tagged TutorialManager exists in the scene, whatever its
    /// state.
    /// </summary>
    public bool IsPlayingTutorial()
    {
        if (GameObject.FindGameObjectWithTag("TutorialManager") != null)
        {
            return true;
        }

        return false;
    }
}
