using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Narrate {

    /// <summary>
    /// Plays the phrases that triggers hand it, one after another: text and speaker on screen, the
    /// audio, and the player frozen or freed as each phrase asks.
    /// </summary>
    public class NarrationManager : MonoBehaviour {
        public static NarrationManager narrationManagerInstance;

        public string playerName;
        public TextMeshProUGUI narrationText;
        public TextMeshProUGUI speakerText;
        public AudioSource narrationAudio;
        public DisableCharacter DisableCharacterScript;

        private readonly Queue<Phrase> queue = new Queue<Phrase>();
        private bool playing;

        private void Awake() {
            narrationManagerInstance = this;
        }

        /// <summary>
        /// Phrases handed in while others play wait their turn.
        /// </summary>
        public void PlayNarration(Phrase[] phrases) {
            foreach (Phrase phrase in phrases) {
                queue.Enqueue(phrase);
            }
            if (!playing) {
                StartCoroutine(PlayQueue());
            }
        }

        private IEnumerator PlayQueue() {
            playing = true;
            while (queue.Count > 0) {
                Phrase phrase = queue.Dequeue();
                if (!phrase.HasSomethingToPlay()) {
                    continue;
                }
                narrationText.text = phrase.text;
                speakerText.text = phrase.speaker;
                narrationText.enabled = true;
                speakerText.enabled = true;
                if (phrase.disablePlayer) {
                    DisableCharacterScript.CharacterDisable();
                }
                if (phrase.enablePlayer) {
                    DisableCharacterScript.CharacterEnable();
                }
                if (phrase.audio != null) {
                    narrationAudio.clip = phrase.audio;
                    narrationAudio.Play();
                }
                // A set duration comes first; else the player's answer, when one is asked for;
                // else the end of the audio.
                if (phrase.duration > 0) {
                    yield return new WaitForSeconds(phrase.duration);
                }
                else if (phrase.responseRequired) {
                    do {
                        yield return null;
                    } while (!Input.anyKeyDown);
                }
                else if (phrase.audio != null) {
                    yield return new WaitForSeconds(phrase.audio.length);
                }
                if (phrase.audio != null) {
                    narrationAudio.Stop();
                }
            }
            narrationText.enabled = false;
            speakerText.enabled = false;
            playing = false;
        }
    }
}
