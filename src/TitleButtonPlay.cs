/*
 * Play button on the title page. It turns the menu to the page holding the last level played,
 * using MenuPages' page thresholds. Anything at or past firstLevelPg5 goes to page 5.
 */
using UnityEngine;

public class TitleButtonPlay : MonoBehaviour
{

    public MenuPages MenuPagesScript;

    public void ButtonPressed()
    {
        // Levels below firstLevelPg1 also land on page 1 here, whereas InitialRotation shows page
        // 0 for them. MenuPages ignores the press while a turn is running.
        if (MainMenuManager.menuManagerInstance.lastLevelPlayed < MenuPagesScript.firstLevelPg2)
        {
            MenuPagesScript.ButtonPressed(1);
        }
        else if (MainMenuManager.menuManagerInstance.lastLevelPlayed < MenuPagesScript.firstLevelPg3)
        {
            MenuPagesScript.ButtonPressed(2);
        }
        else if (MainMenuManager.menuManagerInstance.lastLevelPlayed < MenuPagesScript.firstLevelPg4)
        {
            MenuPagesScript.ButtonPressed(3);
        }
        else if (MainMenuManager.menuManagerInstance.lastLevelPlayed < MenuPagesScript.firstLevelPg5)
        {
            MenuPagesScript.ButtonPressed(4);
        }
        else
        {
            MenuPagesScript.ButtonPressed(5);
        }
    }
}
