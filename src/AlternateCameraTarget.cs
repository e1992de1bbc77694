using UnityEngine;

/// <summary>
/// Camera target that stands between the player (0) and its overview point, where it stood at
/// Start (1), by percentOverview.
/// </summary>
public class AlternateCameraTarget : MonoBehaviour
{
    public float percentOverview;

    Vector3 overviewPosition;
    GameObject player;

    void Start()
    {
        overviewPosition = transform.position;
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        transform.position = Vector3.Lerp(player.transform.position, overviewPosition, percentOverview);
    }
}
