/*
 * Settings menu screen: it routes Help, Close and Credits clicks to the screen manager and maps
 * the sound and music toggles onto AudioManager's mute flags. A volume slider drives
 * AudioListener. On opening it logs the page view, loads the toggles from the saved mute flags and
 * shows the banner ad, and on closing it hides the banner.
 */
using UnityEngine;
using UnityEngine.UI;
using Privador.UI;


public class Settings : UIScreen
{
    [SerializeField]
    Toggle musicToggle;

    [SerializeField]
    Toggle soundToggle;
    public Settings() { }

    public override void OnButtonClick(Button button)
    {
        base.OnButtonClick(button);
        // Buttons are matched by their GameObject name; Help navigates without logging a page
        // change, unlike Close and Credits.
        switch (button.name)
        {
            case "Help":
                UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.Help, true);
                break;
            case "Close":
                UIScreenManager.Instance.GoBack();
                GameManager.I.PageNavigation(button.name,"settings","main_menu");
                break;
            case "Credits":
                UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.Credits,true);
                GameManager.I.PageNavigation(button.name, "settings", "credits");
                break;
           

        }
    }

    public void MusicSlider(Slider a_SliderReff)
    {
        // AudioListener.volume is the global listener volume, so the slider scales all audio heard
        // in the scene.
        AudioListener.volume = a_SliderReff.value;
    }

    public void ToggleSound()
    {
        if (AudioManager.Instance)
        {
            // A toggle that is on means not muted, so the flag is set to its inverse.
            AudioManager.Instance.IsMuteSound = !soundToggle.isOn;
            
        }
        else
        {
            Debug.LogWarning(" :: Settings :: ToggleSound :: Audiomanager reference not found in the scene.");
        }
    }
    public void ToggleMusic()
    {
        if (AudioManager.Instance)
        {
            AudioManager.Instance.IsMuteMusic = !musicToggle.isOn;
        }
        else
        {
            Debug.LogWarning(" :: Settings :: ToggleMusic :: Audiomanager reference not found in the scene.");
        }
    }

    public override void MenuStateChanged(bool opening)
    {
        base.MenuStateChanged(opening);
        if (opening)
        {
            GameManager.I.ViewPage("settings");
            // The toggles show the saved state: on while their sound plays.
            if (AudioManager.Instance)
            {
                soundToggle.isOn = !AudioManager.Instance.IsMuteSound;
                musicToggle.isOn = !AudioManager.Instance.IsMuteMusic;
            }
            AdsManager.S_ShowBanner();
        }
        else
            AdsManager.S_HideBannerAd();

    }

}
