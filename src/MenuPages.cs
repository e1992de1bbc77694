/*
 * Main menu whose pages sit around a pivot that turns to one of six fixed orientations, one per
 * page. Start shows page 0 on the session's first load; otherwise it shows the page holding the
 * last level played. It then clears that flag, sums the rounded scores into a star total and lets
 * each page button lock or unlock. ButtonPressed begins a timed interpolation to a page. Update
 * advances it until the duration passes, and other presses are ignored meanwhile.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class MenuPages : MonoBehaviour
{

    public GameObject pivot;

    /// <summary>
    /// Starts at 0 and is summed once in Start, so it reflects the scores at menu load.
    /// </summary>
    int starTotal;

    public int firstLevelPg1;
    public int firstLevelPg2;
    public int firstLevelPg3;
    public int firstLevelPg4;
    public int firstLevelPg5;
    public int firstBonusLevel;

    public NextPageInteractability[] NextPageInteractabilty;

    public TextMeshProUGUI starCount;

    public bool rotating;
    public float duration = 1.5f;
    float elapsed;
    Quaternion oldRotation;
    Quaternion newRotation;

    float elapsedTime;

    /// <summary>
    /// Built in Awake so that InitialRotation, called from Start, can use them.
    /// </summary>
    void Awake()
    {
        rotation0 = Quaternion.Euler(-90, 0, 0);
        rotation1 = Quaternion.Euler(0, 0, 0);
        rotation2 = Quaternion.Euler(0, 90, 0);
        rotation3 = Quaternion.Euler(0, 180, 0);
        rotation4 = Quaternion.Euler(0, 270, 0);
        rotation5 = Quaternion.Euler(180, 90, 90);
    }

    void Start()
    {

        if (MainMenuManager.menuManagerInstance.firstLoadOfSession == false)
        {
            InitialRotation();
        }
        else
        {
            pivot.transform.rotation = rotation0;


        }
        MainMenuManager.menuManagerInstance.firstLoadOfSession = false;

        for (int i = 0; i < MainMenuManager.menuManagerInstance.levelScore.Length; i++)
        {
            // Scores are rounded, so a 0.1 clear adds nothing and a 3 adds three stars.
            starTotal += Mathf.RoundToInt(MainMenuManager.menuManagerInstance.levelScore[i]);
        }

        starCount.text = "X " + starTotal.ToString();

        for (int i = 0; i < NextPageInteractabilty.Length; i++)
        {
            NextPageInteractabilty[i].DetermineIfInteractable(starTotal);
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (rotating == true)
        {
            Rotate();
        }

    }

   
    public void InitialRotation()
    {

        // The thresholds are checked in ascending order. For example, with firstLevelPg1 = 1 and
        // firstLevelPg2 = 7, last level 5 shows rotation1. Indexes 31 to 34 at or past
        // firstBonusLevel map to rotations 1 to 4. Anything else falls back to rotation0.
        int lastLevel = MainMenuManager.menuManagerInstance.lastLevelPlayed;

        if (lastLevel < firstLevelPg1)
        {
            pivot.transform.rotation = rotation0;

        }
        else if (lastLevel < firstLevelPg2)
        {
            pivot.transform.rotation = rotation1;
        }
        else if (lastLevel < firstLevelPg3)
        {
            pivot.transform.rotation = rotation2;
        }
        else if (lastLevel < firstLevelPg4)
        {
            pivot.transform.rotation = rotation3;
        }
        else if (lastLevel < firstLevelPg5)
        {
            pivot.transform.rotation = rotation4;
        }
        else if (lastLevel < firstBonusLevel)
        {
            pivot.transform.rotation = rotation5;
        }
        else if (lastLevel == 31)
        {
            pivot.transform.rotation = rotation1;
        }
        else if (lastLevel == 32)
        {
            pivot.transform.rotation = rotation2;
        }
        else if (lastLevel == 33)
        {
            pivot.transform.rotation = rotation3;
        }
        else if (lastLevel == 34)
        {
            pivot.transform.rotation = rotation4;
        }
        else
        {
            pivot.transform.rotation = rotation0;
        }
    }

    public void ButtonPressed(int pageNumber)
    {
        if (rotating == false)
        {

            // elapsed is the 0-to-1 interpolation fraction and elapsedTime is in seconds. Both
            // restart, so each turn starts from the current rotation.
            elapsed = 0f;
            elapsedTime = 0;
            oldRotation = pivot.transform.rotation;
            rotating = true;
            
            // A pageNumber outside 0–5 keeps the previous newRotation but still starts a rotation.
            if (pageNumber == 0)
            {
                newRotation = rotation0;
            }
            else if (pageNumber == 1)
            {
                newRotation = rotation1;
            }
            else if (pageNumber == 2)
            {
                newRotation = rotation2;
            }
            else if (pageNumber == 3)
            {
                newRotation = rotation3;
            }
            else if (pageNumber == 4)
            {
                newRotation = rotation4;
            }
            else if (pageNumber == 5)
            {
                newRotation = rotation5;
            }            
        }
    }

    Quaternion rotation0;
    Quaternion rotation1;
    Quaternion rotation2;
    Quaternion rotation3;
    Quaternion rotation4;
    Quaternion rotation5;

    void Rotate()
    {
        // With a duration of 1.5 at 60 fps, each frame adds about 0.011 to elapsed, which reaches
        // about 1 after 1.5 s. Lerp clamps the fraction to 1.
        elapsed += Time.deltaTime / duration;
        elapsedTime += Time.deltaTime;       

        pivot.transform.rotation = Quaternion.Lerp(oldRotation, newRotation, elapsed);

        if (elapsedTime >= duration)
        {
            rotating = false;
        }
    }

}
