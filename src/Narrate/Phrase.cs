using UnityEngine;

namespace Narrate
{
	[System.Serializable]
	public class Phrase
	{
		//Create a text box, an audio clip, and a text box for the name of the speaker
		public AudioClip audio;                                                                                                                                                                                                         
		[Multiline]
		public string text;
		//if you want the node to wait for a set duration before the node closes overwrite this, otherwise - THE WAIT WILL NOT RUN
		public float duration = 0;
		//writes the name of the character in the UI
		public string speaker;
		//allows the player to move as soon as this node begins
		public bool enablePlayer;
		//restricts the players movement while this node is running
		public bool disablePlayer;
		//flag the node as needing a player response (button/keypress/etc. ) before advancing to the next node
		public bool responseRequired;

		/// <summary>
		/// Returns false only when there is neither audio nor text; either one alone is enough to
		/// play.
		/// </summary>
		public bool HasSomethingToPlay()
		{
			if (audio == null)
			{
				// Null and empty text count alike; whitespace-only text still counts as something
				// to play.
				if (text == null || text == string.Empty)
				{
					//this node is empty, return false
					return false;
				}
			}
			return true;
		}
	}
}
