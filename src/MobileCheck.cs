/*
 * Destroys the narration objects meant for the other platform. It removes the computer-only ones
 * when mobile is true and the mobile-only ones otherwise.
 */
using UnityEngine;

public class MobileCheck : MonoBehaviour
{

    public GameObject mobileButtons;
    public GameObject[] onlyMobileNarrations;
    public GameObject[] onlyComputerNarrations;
    public bool mobile = true;

    private void Awake()
    {
        // Awake overrides the Inspector value, so Start sees mobile as true unless the field is
        // changed between Awake and Start.
        mobile = true;
    }

    // Use this for initialization
    void Start()
    {
        if (mobile)
        {
            for (int i = 0; i < onlyComputerNarrations.Length; i++)
            {
                Destroy(onlyComputerNarrations[i]);
            }
        }
        else if (!mobile)
        {
            for (int i = 0; i < onlyMobileNarrations.Length; i++)
            {
                Destroy(onlyMobileNarrations[i]);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
