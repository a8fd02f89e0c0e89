/*
 * Screen whose Close button ends the level by moving the game to the LevelEnd state, while other
 * buttons get only the base handling.
 */
using UnityEngine;
using UnityEngine.UI;
using Privador.UI;

public class EmptyNoneScreen : UIScreen {
    public override void OnButtonClick(Button button)
    {
        base.OnButtonClick(button);

        switch (button.name)
        {
            case "Close":
                {
                    GameManager.I.TransitionToState(EAirliftStates.LevelEnd);
                }
                break;
        }
    }
}
