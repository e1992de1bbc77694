using UnityEngine;

/// <summary>
/// Pause menu on a Canvas: Escape toggles it. While it is on, time stops; turning it off brings
/// back the time scale from before.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    public bool m_Paused;

    private Canvas m_Menu;
    private float m_TimeScaleRef = 1f;

    void Awake()
    {
        m_Menu = GetComponent<Canvas>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            m_Paused = !m_Paused;
            if (m_Paused)
            {
                MenuOn();
            }
            else
            {
                MenuOff();
            }
        }
    }

    public void MenuOn()
    {
        m_TimeScaleRef = Time.timeScale;
        Time.timeScale = 0f;
        m_Menu.enabled = true;
    }

    public void MenuOff()
    {
        Time.timeScale = m_TimeScaleRef;
        m_Menu.enabled = false;
    }
}
