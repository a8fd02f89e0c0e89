/*
 * Copies the whole text of the assigned text asset into the UI Text element once, when the
 * component starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Credits : MonoBehaviour {

    public TextAsset m_CreditsTextFile;
    public Text m_CreditsDisplay;

    public float speed = 0.1f;
    private RectTransform _rectTransform;
    private Vector3 basePos;

    void Start()
    {
        if (m_CreditsTextFile.text != null)
        {
            m_CreditsDisplay.text = m_CreditsTextFile.text;
        }
    }


}
