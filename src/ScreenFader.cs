/*
 * Shows a full-screen image as opaque black, fades it toward a chosen colour, and hides it when
 * done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScreenFader : MonoBehaviour
{
	public Image Fader;
	
	public virtual void FaderOn (bool state, float duration)
	{
		if(Fader != null)
		{
           
            Fader.gameObject.SetActive(true);
            Color color = new Color(0, 0, 0, 1);
            Fader.color = color;


            // True switches the colour at once and keeps alpha at 1, while false fades black from
            // alpha 1 to 0.
            if (state)
				StartCoroutine(FadeImage(Fader, duration, new Color(255,255,255, 1)));
			else
				StartCoroutine(FadeImage(Fader, duration, new Color(0,0,0,0)));
		}
	}


    public static IEnumerator FadeImage(Image target, float duration, Color color)
    {
        if (target == null) yield break; //fix next level find Fader=null

        // Fade the image
        float alpha = target.color.a;
        // t advances by deltaTime/duration, so duration is in seconds; a duration of zero ends
        // after one frame, and a zero time scale stalls the fade.
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / duration)
        {      
            if (target == null) yield break; //fix next level find Fader=null

            Color newColor = new Color(color.r, color.g, color.b, Mathf.SmoothStep(alpha, color.a, t));
            target.color = newColor;
            yield return null;
        }
        target.color = color;

        target.gameObject.SetActive(false);
    }


}
