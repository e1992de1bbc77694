/*
 * SpawnMass destroys this spawner's previous ball and instantiates the prefab at the spawn point's
 * position and rotation. It scales the ball and sets its Rigidbody2D mass to scale volume times
 * density. When saveBall is set and a SliderSaver instance exists, the ball is parented under it.
 */
using UnityEngine;

public class BallSpawner : MonoBehaviour
{
	public GameObject spawnLocation;
	public GameObject ball;
	public float xScale = 0.8f;
	public float yScale = 0.8f;
	public float density = 500;
	public bool saveBall;

	private GameObject newObject;
	private float zScale = 1;

	void Start ()
	{

	}

	public void SpawnMass()
	{
		if (newObject != null)
		{
			Destroy(newObject);
		}

		newObject = Instantiate(ball, new Vector3(spawnLocation.transform.position.x, spawnLocation.transform.position.y, spawnLocation.transform.position.z), spawnLocation.transform.rotation) as GameObject;
		newObject.transform.localScale = new Vector3(xScale, yScale, zScale);

		// zScale stays 1, so the defaults give 0.8 × 0.8 × 1 × 500 = 320.
		float newMass = xScale * yScale * zScale * density;
		newObject.GetComponent<Rigidbody2D>().mass = newMass;

		if (saveBall && SliderSaver.sliderSaverInstance != null)
		{
			newObject.transform.parent = SliderSaver.sliderSaverInstance.transform;
		}
	}
}
