/*
 * Shows a list of comic images one at a time and advances on each new touch. After the last image
 * is shown, the next touch hides every image and the tap-to-continue button, shows the loading
 * screen and enables LoadLevelByWait to load the next scene. Meanwhile, each frame the button's
 * image and text fade their alpha up and down between 0 and maxAlpha.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ComicStrip : MonoBehaviour
{
    [SerializeField]
    private List<Image> comicImages;

    private int currentComic = 0;

    private bool isComicStripFinished = false;

    [SerializeField]
    private Button tapToContinueBtn = null;
    private Image tapToContinueBtnImage = null;
    private Text tapToContinueBtnText = null;

    /// <summary>
    /// Starting at 0 makes the first frame pick an upward direction, so the prompt fades in first.
    /// </summary>
    private float currentAlpha = 0;

    [SerializeField]
    private GameObject loadingScreen = null;

    [SerializeField]
    private float fadeSpeed = 1;

    private bool isFadeInOut = true;
    private float maxAlpha = 1;
    private float transitionVal = 1;

    // Use this for initialization
    void Start()
    {
        tapToContinueBtnImage = tapToContinueBtn.GetComponent<Image>();
        tapToContinueBtnText = tapToContinueBtn.GetComponentInChildren<Text>();

        DeactivateComicStrips();
        // Shows image 0 before any touch. Example with three images: the first tap shows image 1,
        // the second shows image 2 and marks the strip finished, and the third hides all images
        // and starts loading.
        PlayNextComicStrips();
    }

    // Update is called once per frame
    void Update()
    {
        TouchInput();

        if (isFadeInOut)
        {
            ShowFadeInOutMessage();
        }
    }

    void MouseInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            currentComic++;
            PlayNextComicStrips();
        }
    }

    void TouchInput()
    {
        // Only the frame in which the first touch begins counts, so holding a finger does not skip
        // images.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                currentComic++;
                PlayNextComicStrips();
            }
        }
    }

    void DeactivateComicStrips()
    {
        for (int i = 0; i < comicImages.Count; i++)
        {
            if (comicImages[i] == null)
            {
                Debug.LogWarning(":: ComicStrip.cs :: DeactivateComicStrips :: Comic Image not found on index : " + i);
                // The loop stops at the first null entry, so images after it are left as they
                // were.
                break;
            }

            comicImages[i].gameObject.SetActive(false);
        }
    }

    void PlayNextComicStrips()
    {
        if (isComicStripFinished == false)
        {
            // Once the strip is finished, currentComic is no longer checked; any further touch
            // takes the branch that loads the next scene.
            if (currentComic >= 0 && currentComic < comicImages.Count)
            {
                for (int i = 0; i < comicImages.Count; i++)
                {
                    if (comicImages[i] == null)
                    {
                        Debug.LogWarning(":: ComicStrip.cs :: PlayComicStrips :: Comic Image not found on index : " + i);
                        break;
                    }

                    if (i == currentComic)
                    {
                        comicImages[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        comicImages[i].gameObject.SetActive(false);
                    }
                }

                // With a single image, this is true already at Start, so the first tap loads the
                // next scene.
                if (currentComic == comicImages.Count - 1)
                {
                    isComicStripFinished = true;
                }
            }
        }
        else
        {
            for (int i = 0; i < comicImages.Count; i++)
            {
                if (comicImages[i] == null)
                {
                    Debug.LogWarning(":: ComicStrip.cs :: PlayComicStrips :: Comic Image not found on index : " + i);
                    break;
                }

                comicImages[i].gameObject.SetActive(false);
            }

            tapToContinueBtn.gameObject.SetActive(false);

            loadingScreen.SetActive(true);
            LoadLevelByWait loadLevel = gameObject.GetComponent<LoadLevelByWait>();
            if(loadLevel)
            {
                loadLevel.enabled = true;
            }
            else
            {
                Debug.LogWarning(":: ComicStrip.cs :: PlayNextComicStrips :: LoadLevelByWait ref not found in the scene");
            }
        }
    }

    public void ShowFadeInOutMessage()
    {
        if (currentAlpha >= 1.0f)
        {
            // Flips direction at the bounds; the clamp below keeps the value between 0 and
            // maxAlpha even when a long frame would overshoot.
            transitionVal = -1;
        }
        else if (currentAlpha <= 0)
        {
            transitionVal = 1;
        }

        Color imgColor = tapToContinueBtnImage.color;
        Color textColor = tapToContinueBtnText.color;

        // With fadeSpeed 1, alpha changes by about 0.0167 per frame at 60 fps, so each fade in or
        // out takes about one second.
        currentAlpha += (Time.deltaTime * transitionVal) * fadeSpeed;
        currentAlpha = Mathf.Clamp(currentAlpha, 0f, maxAlpha);

        imgColor.a = currentAlpha;
        textColor.a = currentAlpha;

        tapToContinueBtnText.color = textColor;
        tapToContinueBtnImage.color = imgColor;
    }
}
