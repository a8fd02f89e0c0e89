/*
 * Screen whose Escape handler only logs a message, and all other behaviour comes from UIScreen.
 */
using UnityEngine;
using UnityEngine.UI;
using Privador.UI;

public class AchievementsScreen : UIScreen {
    public override void Awake()
    {
        base.Awake();
        this.onEscape = delegate()
        {
            Debug.Log("Achievements OnEscape");
        };
    }
}
