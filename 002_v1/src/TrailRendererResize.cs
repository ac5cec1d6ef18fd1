/*
 * Scales this trail's start and end widths by the absolute world x scale, measured against the
 * widths captured in Start. The widths are reapplied every frame.
 */
using UnityEngine;

public class TrailRendererResize : MonoBehaviour {

    private float originStartWidthSize;
	
    private float originEndWidthSize;

    private float originTime;

    private TrailRenderer ts;
	
    // Use this for initialization
	void Start () {
        ts = gameObject.GetComponent<TrailRenderer>();
        originStartWidthSize = ts.startWidth;
        originEndWidthSize = ts.endWidth;
        originTime = ts.time;
        ResizeParticle();
        Invoke("ResizeParticle",1.0f);
	}
	
	// Update is called once per frame
    void Update()
    {
        ResizeParticle();
    }

    private void ResizeParticle(){
        // Abs keeps a mirrored object from getting negative widths; an x scale of -0.5 halves both
        // widths.
        var scale = Mathf.Abs(gameObject.transform.lossyScale.x);
        ts.startWidth = originStartWidthSize * scale;
        ts.endWidth = originEndWidthSize*scale;
    }
}
