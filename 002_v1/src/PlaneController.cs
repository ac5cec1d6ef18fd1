/*
 * Plays the named rotor and idle clips on every legacy Animation component in this object and its
 * children. Components that lack the clip are skipped. The components are gathered once in Start,
 * so children added later are not affected.
 */
using UnityEngine;

public class PlaneController : MonoBehaviour {

    private Animation[] anims;
    private void Start(){
        anims = transform.GetComponentsInChildren<Animation>();
    }

    private void StartRotor(){
        foreach (var anim in anims) {
            // The indexer gives null when the component has no state of that name; the check keeps
            // Play from being called for a clip the component lacks.
            var state = anim["PlaneRotorStart"];
            if(state!=null)
                anim.Play("PlaneRotorStart");
        }
    }

    private void SpinRotor()
    {
        foreach (var anim in anims){
            var state = anim["PlaneRotorSpin"];
            if (state != null)
                anim.Play("PlaneRotorSpin");
        }
    }

    private void StopRotor()
    {
        foreach (var anim in anims){
            var state = anim["PlaneRotorStop"];
            if (state != null)
                anim.Play("PlaneRotorStop");
        }
    }

    private void StartFloatingMovement()
    {
        foreach (var anim in anims)
        {
            var state = anim["Plane_Idle"];
            if (state != null)
            {
                // The idle clip loops until StopFloatingMovement switches its wrap mode to Once.
                // The running cycle is not cut off; it plays to its end and then stops.
                anim["Plane_Idle"].wrapMode = WrapMode.Loop;
                anim.Play("Plane_Idle");
            }
        }
    }

    private void StopFloatingMovement()
    {
        foreach (var anim in anims)
        {
            var state = anim["Plane_Idle"];
            if (state != null)
                anim["Plane_Idle"].wrapMode = WrapMode.Once;
        }
    }
}
