using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Page-turn button gated by stars. MenuPages passes in the star total. Below starsRequired, the
/// button shows a locked sprite and a click opens a speech bubble for timeActive seconds. Otherwise
/// a click asks MenuPages to turn to nextPage.
/// </summary>
public class NextPageInteractability : MonoBehaviour
{

    public int starsRequired;
    public Button thisButton;

    public Sprite lockedImage;
    public TextMeshProUGUI starFraction;

    public GameObject speechBubble;

    public int nextPage;
    public MenuPages MenuPages;

    bool timing;
    public float timeActive = 3f;
    int starTotal;
    float time;


    void Start()
    {
        speechBubble.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

        if (timing == true)
        {
            time += Time.deltaTime;

            if (time > timeActive)
            {
                speechBubble.SetActive(false);
                timing = false;
                
            }

            // While the menu is turning, adding timeActive pushes time past the limit, so the
            // bubble hides on the next frame.
            if(MenuPages.rotating == true)
            {
                time += timeActive;
            }

        }

    }

    public void DetermineIfInteractable(int starTotal)
    {
        starFraction.text = starTotal.ToString() + "/" + starsRequired.ToString();

        if (starTotal < starsRequired)
        {
            // A locked button has its rotation reset to zero along with the locked sprite.
            thisButton.transform.localEulerAngles = new Vector3(0, 0, 0);
            thisButton.image.sprite = lockedImage;
            thisButton.onClick.AddListener(SpeechBubbleActivate);

        }
        else
        {
            thisButton.onClick.AddListener(RotatePage);
        }

    }

    public void SpeechBubbleActivate()
    {
        speechBubble.SetActive(true);
        time = 0;
        timing = true;
    }

    public void RotatePage()
    {
        MenuPages.ButtonPressed(nextPage);

    }
}
