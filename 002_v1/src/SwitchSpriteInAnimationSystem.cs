/*
 * Holds two small components. The first starts a named legacy clip at a random point within its
 * length, so copies are not in step. The second plays animated sprite clips by name and spawns
 * fruit effects at its position. It also spins the object about the world z axis at a set speed.
 */
using UnityEngine;
using v1;

public class RandomStartTimeAnimation : MonoBehaviour {
    public string ClipName;
	// Use this for initialization
	void Start () {
        // The time is drawn from 0 up to the clip's full length.
        GetComponent<Animation>()[ClipName].time = UnityEngine.Random.Range(0, GetComponent<Animation>()[ClipName].length);
    }
}

public class SwitchSpriteInAnimationSystem : MonoBehaviour {

    private int rotationVelo;
    private tk2dAnimatedSprite animSprite;
    
    // Use this for initialization
    void Start() {
        animSprite = gameObject.GetComponent<tk2dAnimatedSprite>();
    }
	
    private void SwitchSprite(string sprite){
        animSprite.Play(sprite);
    }

    private void CreateFruitSlice(int type)
    {
        SFXManager.inst.PlayFruitFX(type, gameObject.transform.position.x, gameObject.transform.position.y, true, true, false, -2);
    }

    /// <summary>
    /// The speed is in degrees per second, because Update multiplies it by deltaTime; 90 gives a
    /// quarter turn each second, and 0 stops the spin.
    /// </summary>
    private void setRotationSpeed(int input){
        rotationVelo = input;
    }

    // Update is called once per frame
    void Update () {
	    if(rotationVelo!=0)
            transform.Rotate(Vector3.forward*rotationVelo*Time.deltaTime, Space.World);
    }

}
