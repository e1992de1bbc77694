using UnityEngine;

/// <summary>
/// Keeps one SliderSaver across scene loads; later copies destroy themselves.
/// </summary>
public class SliderSaver : MonoBehaviour
{
    public static SliderSaver sliderSaverInstance;

	// Use this for initialization
	void Awake () {
        // Marked persistent before the check, so a duplicate is persistent until its destroy takes
        // effect.
        DontDestroyOnLoad(this);
        if(sliderSaverInstance == null)
        {
            sliderSaverInstance = this;
        }
        else
        {
            DestroyObject(gameObject);
        }
	}
	
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}
}
