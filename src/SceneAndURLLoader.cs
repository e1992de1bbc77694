/*
 * Loads scenes by name after closing the pause menu found on this object or its children, and
 * opens URLs through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class SceneAndURLLoader : MonoBehaviour 
{

    private PauseMenu m_PauseMenu;

    void Awake(){
        // A PauseMenu must exist here or in a child, because SceneLoad uses it.
        m_PauseMenu = GetComponentInChildren<PauseMenu>();
    }

    public void SceneLoad(string sceneName)
	{
        m_PauseMenu.MenuOff();
        SceneManager.LoadScene(sceneName);
	}
	public void LoadURL(string url)
	{
		Application.OpenURL(url);
	}
}
