/*
 * Once at start, scales this particle system's start size, speed and gravity by the world x scale,
 * with size scaled by only half of it.
 */
using UnityEngine;

public class ParticleResize : MonoBehaviour {

    void Start(){
        var ps = gameObject.GetComponent<ParticleSystem>();
        ps.startSize *= gameObject.transform.lossyScale.x * 0.5f;
        ps.startSpeed *= gameObject.transform.lossyScale.x;
        ps.gravityModifier *= gameObject.transform.lossyScale.x; 
    }
}
