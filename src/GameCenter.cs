using UnityEngine;

/// <summary>
/// GameCenter has no behaviour.
/// </summary>
public class GameCenter : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
           
    }
}
