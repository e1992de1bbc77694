using UnityEngine;
namespace Narrate
{
	/// <summary>
	/// Serializable so Unity can show and save it in the Inspector.
	/// </summary>
	[System.Serializable]
	public class ChainLink
	{
		//this is the trigger that will be unlocked after this one has been completed
		public NarrationTrigger toUnlock;
		public enum UnlockOn { Destroy, Disable }
		public UnlockOn unlockOn = UnlockOn.Disable;
	}
}
