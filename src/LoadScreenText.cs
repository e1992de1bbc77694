/*
 * Fills the loading screen with the help text and image at index DPLoadScreen.Instance.LoadID and
 * starts the loading music. Both arrays need an entry at that index.
 */
using UnityEngine;
using TMPro;

public class LoadScreenText : MonoBehaviour
{

    public TextMeshProUGUI loadingText;
    public string[] helpTexts;
    public SpriteRenderer loadingSprite;
    public Sprite[] helpImages;
    public AudioSource loadMusic;

    // Start is called before the first frame update
    void Start()
    {

        loadingText.text = helpTexts[DPLoadScreen.Instance.LoadID];
        loadMusic.Play();

        loadingSprite.sprite = helpImages[DPLoadScreen.Instance.LoadID];

        
    }

   
}
