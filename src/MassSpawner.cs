/*
 * Lets the player size and spawn a single physics block whose mass follows its area. The slider
 * button swaps the initial canvas for the slider canvas. SpawnMass destroys any earlier block and
 * scales a new copy of the prefab by the two sliders. It then sets the block's Rigidbody2D mass
 * and swaps the canvases back.
 */
using UnityEngine;
using UnityEngine.UI;

public class MassSpawner : MonoBehaviour 
{
	public GameObject spawnLocation;
	public Slider xSlider;
	public Slider ySlider;
	public Button spawnButton;
	public Button sliderButton;
	public GameObject createdObject;
	public Canvas sliderCanvas;
	public Canvas initialCanvas;
	public float density = 8000f;
	private float zScale = 1;
	private GameObject newObject;
    
	void Start ()
	{
		spawnButton.onClick.AddListener(SpawnMass);
		sliderButton.onClick.AddListener(ActivateSliders);
		sliderCanvas.enabled = false;
	}
	
	void Update ()
	{

	}

	public void ActivateSliders ()
	{
		sliderCanvas.enabled = true;
		initialCanvas.enabled = false;
	}
	public void SpawnMass ()
	{
		// Only the most recent block is kept, because newObject holds the one reference.
		if (newObject != null) {
			Destroy(newObject);
		}
		newObject = Instantiate (createdObject, spawnLocation.transform.position, spawnLocation.transform.rotation) as GameObject;
		var newXScale = newObject.transform.localScale.x * xSlider.value;
		var newYScale = newObject.transform.localScale.y * ySlider.value;
		newObject.transform.localScale = new Vector3 (newXScale, newYScale, 1);
		// Mass is area times unit depth times density: with a prefab scale of 1 and slider values
		// of 2 and 0.5, the mass is 1 × 1 × 8000 = 8000.
		var newMass = newXScale * newYScale * zScale * density;
		newObject.GetComponent < Rigidbody2D > ().mass = newMass;
		initialCanvas.enabled = true;
		sliderCanvas.enabled = false;
	}
}
