using UnityEngine;
using System;


namespace Narrate
{
	//This is so we can communicate the position in the track cycle with other components calling this event
	public class CountEventArgs : EventArgs
	{
		//what is invoked by the change in the track
		private float currentCount;
		//constructor for when you want to invoke a new instance of the event, send in a float
		public CountEventArgs(float curCount)
		{
			//this is the current count, call it later to see what position in the track you are at
			currentCount = curCount;
		}

		//For other classes to call, to get the property
		public float CurrentCount
		{
			// Read-only: the count is fixed at construction, so every handler sees the same value.
			get { return currentCount; }
		}
	}
}
