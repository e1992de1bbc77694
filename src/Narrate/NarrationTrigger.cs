using UnityEngine;

namespace Narrate {

    /// <summary>
    /// Base of the narration triggers: the phrases to play, and the trigger that this one unlocks
    /// when it is disabled or destroyed, as its ChainLink says.
    /// </summary>
    public abstract class NarrationTrigger : MonoBehaviour {
        public Phrase[] phrases;
        public ChainLink chainLink;

        /// <summary>
        /// Hands the phrases to the narration manager, which plays them in order.
        /// </summary>
        public void Trigger() {
            NarrationManager.narrationManagerInstance.PlayNarration(phrases);
        }

        /// <summary>
        /// Lets the trigger play again; each kind of trigger says how.
        /// </summary>
        public virtual void Reset() {
        }

        protected void Disabled() {
            Unlock(ChainLink.UnlockOn.Disable);
        }

        private void OnDestroy() {
            Unlock(ChainLink.UnlockOn.Destroy);
        }

        private void Unlock(ChainLink.UnlockOn when) {
            if (chainLink != null && chainLink.toUnlock != null && chainLink.unlockOn == when) {
                chainLink.toUnlock.enabled = true;
            }
        }
    }
}
