/*
 * Fires its narration once, timeNeeded seconds after it starts updating, and disables the
 * character at that moment. It removes itself when a checkpoint number is already set.
 */
using UnityEngine;

namespace Narrate {

    /// <summary>
    /// Triggers a narration after a specified amount of time
    /// </summary>
    public class OnEnableNarrationTrigger : NarrationTrigger {
        public DisableCharacter DisableCharacterScript;
        private float timer;
        public float timeNeeded = 1.5f;
        private bool notReady = true;
        void Start(){
            // A checkpointNumber of 0 or more destroys this trigger, so it never fires.
            if(SpawnPlayer.spawnPlayerInstance.checkpointNumber > -1){
                Destroy(this.gameObject);
            }        
        }
        private void Update(){
            if(notReady){
                timer += Time.deltaTime;
                if(timer > timeNeeded){
                    Trigger();
                    DisableCharacterScript.CharacterDisable();
                    // Cleared so that Trigger and CharacterDisable run only once.
                    notReady = false;
                    
                }
            }
        }
    }
}
