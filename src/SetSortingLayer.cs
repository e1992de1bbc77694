/*
 * Applies the chosen sorting layer name and order to this object's Renderer at Start, which sets
 * its draw order.
 */
using UnityEngine;

public class SetSortingLayer : MonoBehaviour
{
    public int sortingOrder;
    public string sortingLayerName = "Default";

	// Use this for initialization
	void Start () {
        GetComponent<Renderer>().sortingLayerName = sortingLayerName;
        GetComponent<Renderer>().sortingOrder = sortingOrder;
	}
}
