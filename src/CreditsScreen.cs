/*
 * Shows the credits text asset in a UI text field, reports page views and navigation through
 * GameManager, and closes back to the previous screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Privador.UI;

public class CreditsScreen : UIScreen {
    public TextAsset m_CreditsTextFile;
    public Text m_CreditsDisplay;
	
	void Start()
	{
		if ( m_CreditsTextFile.text != null )
		{
			m_CreditsDisplay.text = m_CreditsTextFile.text;
		}
	}

    public override void OnButtonClick(Button button)
    {
        base.OnButtonClick(button);

        switch (button.name)
        {
            case "Close":
                {
                    GameManager.I.PageNavigation(button.name, "credits", "settings");
                    // Navigation is recorded first, then the screen history is popped, which
                    // returns to whichever screen comes before credits there.
                    UIScreenManager.Instance.GoBack();
                }
                break;
        }
    }

    public override void MenuStateChanged(bool opening)
    {
        base.MenuStateChanged(opening);

        if (opening == true)
        {
            GameManager.I.ViewPage("credits");
        }
    }
}
