using UnityEngine;

namespace Narrate {

    /// <summary>
    /// Triggers a narration once, when the player enters its trigger
    /// </summary>
    public class ProximityNarrationTrigger : NarrationTrigger {
        private bool played;

        private void OnTriggerEnter2D(Collider2D other) {
            if (!played && enabled && other.tag == "Player") {
                played = true;
                Trigger();
            }
        }

        /// <summary>
        /// The player's next entry plays the narration again.
        /// </summary>
        public override void Reset() {
            played = false;
        }

        private void OnDisable() {
            Disabled();
        }
    }
}
