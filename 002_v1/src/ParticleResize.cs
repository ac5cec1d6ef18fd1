using UnityEngine;

public class ParticleResize : MonoBehaviour {

    void Start(){
        var ts = gameObject.GetComponent<ParticleSystem>();
        // This runs once. At a world x scale of 2, size stays the same while speed and gravity
        // double.
        ts.startSize *= gameObject.transform.lossyScale.x * 0.5f;
        ts.startSpeed *= gameObject.transform.lossyScale.x;
        ts.gravityModifier *= gameObject.transform.lossyScale.x; 
    }
}
