using UnityEngine;
using System.Collections;

namespace Narrate {

    /// <summary>
    /// Triggers a narration after a specified amount of time
    /// </summary>
    public class TimerNarrationTrigger : NarrationTrigger {

        public float time;
        private IEnumerator countdown;

        /// <summary>
        /// Stops any running countdown first, so each re-enable restarts the full delay instead of
        /// stacking countdowns.
        /// </summary>
        private void OnEnable() {
            if (countdown != null) {
                StopCoroutine(countdown);
            }
            countdown = CountDown(time);
            StartCoroutine(countdown);
        }

        private IEnumerator CountDown(float time) {
            yield return new WaitForSeconds(time);
            Trigger();
        }

        /// <summary>
        /// Restart the trigger. For example, if you are telling a story that repeats, you can call this function 
        /// to trigger the narration again after the specified time
        /// </summary>
        public override void Reset() {
            // Zero or negative time fires the narration immediately.
            if (time <= 0) {
                Trigger();
                return;
            }
            // A countdown already running is dropped, so a later OnDisable can still stop this one.
            ResetClock();
        }

        /// <summary>
        /// Restarts the delay from zero, dropping any countdown in progress.
        /// </summary>
        public void ResetClock() {
            if (countdown != null) {
                StopCoroutine(countdown);
            }
            countdown = CountDown(time);
            StartCoroutine(countdown);
        }

        /// <summary>
        /// The pending countdown is cancelled, so a disabled trigger never fires late.
        /// </summary>
        private void OnDisable() {
            if (countdown != null) {
                StopCoroutine(countdown);
            }
            Disabled();
        }
    }
}
