/*
 * Instantiates the menuUI prefab once when this object awakes and keeps the copy in m_Go.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuSceneLoader : MonoBehaviour 
{
	public GameObject menuUI;
    public GameObject topMenu;
    private GameObject m_Go;

	void Awake()
	{

		if(m_Go==null)
        {
		m_Go = Instantiate(menuUI);
        }
	}
}
