/*
 * Marks a spawn point active only while it overlaps a WaveEnabler-tagged collider and no
 * WaveDisabler-tagged one; the wave manager reads pointIsActive.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public bool pointIsActive;

    private bool isEnabled;
    private bool isDisabled;

    /// <summary>
    /// Stay re-sets the flags every physics step, so leaving one of two overlapping enablers clears
    /// isEnabled only until the next step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision) {
        if(collision.gameObject.CompareTag("WaveDisabler")){
            isDisabled = true;
        }
        if(collision.gameObject.CompareTag("WaveEnabler")){
            isEnabled = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision) {
        if(collision.gameObject.CompareTag("WaveDisabler")){
            isDisabled = false;
        }
        if(collision.gameObject.CompareTag("WaveEnabler")){
            isEnabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(isEnabled){
            if(!isDisabled){
                pointIsActive = true;
            } else {
                pointIsActive = false;
            }
        } else {
            pointIsActive = false;
        }

    }
}
