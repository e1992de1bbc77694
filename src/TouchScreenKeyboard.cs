/*
 * Public OpenKeyboard entry point gated on a private mobile flag, which starts false.
 */
using UnityEngine;

public class TouchScreenKeyboard : MonoBehaviour
{
	private bool mobile = false;
	private TouchScreenKeyboard keyboard;

	void Start ()
	{
	
	}
	
	void Update ()
	{

	}

	public void OpenKeyboard()
	{
		if (mobile)
		{
		}
	}
}
