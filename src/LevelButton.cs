/*
 * Sets up a level-select button from saved progress. It tints the button when the level has any
 * score and shows one star per whole score point. It locks itself when its prerequisite level has
 * no score. Pressing the button starts loading the level through DPLoadScreen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class LevelButton : MonoBehaviour
{

    public int levelNumber;
    public int levelThatUnlocks;

    public Button button;
    public string levelString;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public Color beatenColor = Color.green;

    public Sprite lockedImage;

    public TextMeshProUGUI levelNumberText;

    float levelRecordedScore;




    // Start is called before the first frame update
    void Start()
    {
        levelRecordedScore = MainMenuManager.menuManagerInstance.levelScore[levelNumber];

        if (levelRecordedScore > 0f)
        {
            var colors = button.GetComponent<Button>().colors;
            colors.normalColor = beatenColor;
            button.GetComponent<Button>().colors = colors;
            
        }

        // The comparisons are exact, so a 0.1 score (cleared with many restarts) gets the beaten
        // tint but no stars.
        if (levelRecordedScore == 1f)
        {
            star1.SetActive(true);
        }

        else if (levelRecordedScore == 2f)
        {
            star1.SetActive(true);
            star2.SetActive(true);
        }

        else if (levelRecordedScore == 3f)
        {
            star1.SetActive(true);
            star2.SetActive(true);
            star3.SetActive(true);
        }

        // A levelThatUnlocks of 0 means no prerequisite. Otherwise the level at that build index
        // needs a nonzero score.
        if (levelThatUnlocks != 0 && MainMenuManager.menuManagerInstance.levelScore[levelThatUnlocks] == 0f)
        {
            button.interactable = false;
            button.image.sprite = lockedImage;
            levelNumberText.text = string.Empty;
        }

       
    }
    
    public void ButtonPressed()
    {
        DPLoadScreen.Instance.LoadLevel(levelString,levelNumber, true, "LoadScreen");

    }


}
