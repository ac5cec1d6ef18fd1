/*
 * Keeps this particle system's start size, speed and gravity proportional to the world x scale,
 * always measured against the values captured in Start.
 */
using UnityEngine;

public class ParticleResizeGeneric : MonoBehaviour {

    private float startSize;
    private float startSpeed;
    private float gravityModifier;
    private ParticleSystem ps;
    [SerializeField]private bool UpdateEveryFrame;

    void Start()
    {
        ps = gameObject.GetComponent<ParticleSystem>();
        startSize = ps.startSize;
        startSpeed = ps.startSpeed;
        gravityModifier = ps.gravityModifier;
        ResizeParticle();
    }

    public void ResizeParticle()
    {
        // Abs keeps a mirrored object from getting negative values; an x scale of -2 gives twice
        // the original values.
        var scale = Mathf.Abs(gameObject.transform.lossyScale.x);
        ps.startSize = startSize * scale;
        ps.startSpeed = startSpeed * scale;
        ps.gravityModifier = gravityModifier * scale; 
    }

    void Update()
    {
        // Resizes every frame only when enabled; otherwise the only resize is the one in Start,
        // unless ResizeParticle is called.
        if (UpdateEveryFrame)
            ResizeParticle();
    }
}
