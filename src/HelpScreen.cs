/*
 * Help screen whose Close button returns to the previous screen through UIScreenManager.
 */
using UnityEngine;
using Privador.UI;

public class HelpScreen : UIScreen {

    public override void OnButtonClick(UnityEngine.UI.Button button){
        base.OnButtonClick(button);
        switch (button.name) {
        case "Close":
        UIScreenManager.Instance.GoBack();
            break;
        }
    }
}
