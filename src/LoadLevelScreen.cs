/*
 * Loading screen that shows a random gameplay tip, waits a set delay and then loads the scene
 * named in UIScreenManager.loadLevelName, which the screen that opened it has filled in.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Privador.UI;

public class LoadLevelScreen : UIScreen
{
    [SerializeField]
    Text tipsLabel;

    /// <summary>
    /// GetRandomTip draws from a fixed range of 0 to 11, which matches these twelve entries. Adding
    /// or removing a tip means changing that range as well.
    /// </summary>
    private readonly string[] tips = { 
        "Upgrade your weapons from the Upgrade menu if you feel your aircraft is weak",
        "Dying too much? Upgrade weapons and increase health by using the coins",
        "You can use the SHIELD not just to defend but also as a weapon. Hit and Kill",
        "Time and position appropriately when using the SHOCKWAVE BOMB to do maximum damage",
        "Upgrade WING CANNON to increase damage",
        "ROCKET BARRAGE destroys everything in its path, useful to eliminate rows of enemies at once",
        "You can dodge anti-aircraft guns by positioning yourself appropriately",
        "Destroy the weapons attached on the BOSS enemy. This way you cause more damage",
        "Visit the store to get more coins for upgrades",
        "You can record and upload gameplay video to showcase your skills to the world. Access recording options from Pause menu",
        "Did you know you can record and upload your gameplay videos with the world!!",
        "Share your game replay at the end of the level on Everplay and earn bonus coins by sharing it!"
};
    [SerializeField]
    private float fWaitTimeToLoadLevel = 1f;
    public override void Awake()
    {
        base.Awake();
    }

    IEnumerator Start()
    {
        if(tipsLabel != null)
        {
            tipsLabel.text = tips[GetRandomTip()]; 
        }

        // WaitForSeconds counts scaled time, so the load is delayed while Time.timeScale is
        // reduced and never happens while it is zero.
        yield return new WaitForSeconds(fWaitTimeToLoadLevel);

        if (UIScreenManager.Instance)
        {
            Application.LoadLevel(UIScreenManager.Instance.loadLevelName);
        }
        else
        {
            Debug.LogWarning(":: LoadLevelScreen :: Start :: UIScreenManager Instance not found.");
        }
    }

    private int GetRandomTip()
    {
        // Unity's integer Range excludes the upper bound, so this returns 0 to 11.
        return UnityEngine.Random.Range(0, 12);
    }
}
