using System.Collections;
using UnityEngine;

/// <summary>
/// Once enabled, waits its seconds and loads its scene.
/// </summary>
public class LoadLevelByWait : MonoBehaviour
{
    [SerializeField]
    private float waitTime = 1f;

    [SerializeField]
    private string levelName = "MainMenu";

    void OnEnable()
    {
        StartCoroutine(LoadLevel());
    }

    IEnumerator LoadLevel()
    {
        yield return new WaitForSeconds(waitTime);
        Debug.Log(":: LoadLevelByWait.cs :: LoadLevel :: Loading " + levelName);
        Application.LoadLevel(levelName);
    }
}
