/*
 * Starts or stops one particle system, chosen by its index in the inspector-set array.
 */
using UnityEngine;

public class ParticleHelper : MonoBehaviour {

    [SerializeField]
    private ParticleSystem[] particles;	

    private void StartParticle(int i)
    {
        particles[ i ].Play();        
    }

    private void StopParticle(int i)
    {
        particles[ i ].Stop();       
    }
}
