/*
 * At start, the light is off only when this checkpoint number equals the spawn player's current
 * checkpoint.
 */
using UnityEngine;

public class LightsOffStart : MonoBehaviour
{
	public int checkPointNumber;
	public Light lights;

	void Start ()
	{
		if (checkPointNumber == SpawnPlayer.spawnPlayerInstance.checkpointNumber)
		{
			lights.enabled = false;
		}
		else
		{
			lights.enabled = true;
		}
	}
}
