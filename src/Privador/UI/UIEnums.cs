/*
 * Lists the screen IDs that UIScreen.screenID and UIScreenManager use to find screens, with NONE
 * as the unset value, and the popup kinds that UIPopUpManager's overloads pass to the popup panel.
 */
using UnityEngine;

namespace Privador.UI
{
    public class UIEnums
    {
        public enum UIScreenID
        {
            MainMenu = 0,
            Achievements = 1,
            Settings = 2,
            Store = 3,
            LevelSelection = 4,
            Credits = 5,
            HUD = 6,
            PauseMenu = 7,
            GameOver = 8,
            Upgrade = 9,
            NONE = 10,
            LevelFinish = 11,
            Help = 12,
            Loading = 13,
        }
        public enum UIPopupType
        {
            Info = 0,
            Prompt = 1,
            Timed = 2,
            Static = 3
        }
    }
}
