/*
 * While the static mini-loader flag is set, draws the splash scaled to screen height and centred
 * horizontally, then fades it out in a coroutine that finally clears the flag.
 */
using UnityEngine;
using System.Collections;
using v1;

public class fadeOutSplash : MonoBehaviour
{
    public Sprite splash;
    
    private float alpha = 1.0f;
    private float x1;
    private float texWidth, texHeight;
    
    private bool splashOn = true;

    // Use this for initialization
    void Start ()
	{
        if (SceneManager.miniLoaderCheck)
        {
            // set image width to screen width by calculating the changed texture height factor
            var ratio = (float)Screen.height / splash.texture.height;
            // Example: a 1024x768 texture on a 1920x1080 screen gives ratio 1.40625, a 1440x1080
            // image and x1 of 240.
            texHeight = splash.texture.height * ratio;
            texWidth = splash.texture.width * ratio;
            x1 = (Screen.width - texWidth) / 2;
            
            StartCoroutine("Fade");   
        }
    }
    
    void OnGUI ()
	{
        if (SceneManager.miniLoaderCheck)
        {
            if (splashOn)
            {
                GUI.color = new Color(1.0f, 1.0f, 1.0f, alpha);
                GUI.DrawTexture(new Rect(x1, 0, texWidth, texHeight), splash.texture);
            }    
        }
    }
    
    /// <summary>
    /// Alpha drops 0.1 every 0.05 seconds, so the fade lasts about half a second; clearing the flag
    /// stops OnGUI drawing.
    /// </summary>
    IEnumerator Fade()
	{
        do
		{
            alpha -= 0.1f;
            // for screen refresh
            yield return new WaitForSeconds(0.05f);
        }
		while (alpha > 0);
        
        SceneManager.miniLoaderCheck = false;
    }
}
