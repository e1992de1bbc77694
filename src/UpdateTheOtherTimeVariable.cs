/*
 * MatchTimes copies tFieldHere's text into tFieldThere, making the two time fields equal after
 * each call.
 */
using UnityEngine;
using TMPro;

public class UpdateTheOtherTimeVariable : MonoBehaviour
{
	public TMP_InputField tFieldThere;
	public TMP_InputField tFieldHere;

	void Start ()
	{
	
	}
	
	void Update ()
	{

	}

	public void MatchTimes()
	{
		tFieldThere.text = tFieldHere.text;
	}
}
