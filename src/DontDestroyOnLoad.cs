using UnityEngine;

/// <summary>
/// prevents object from getting destroy when another scene is loaded.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour
{   
    /// <summary>
    /// Runs in Start, so the object is only marked persistent after its first frame begins, not on
    /// Awake.
    /// </summary>
    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
