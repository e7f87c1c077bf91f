/*
 * Runs an intro sequence: after 0.5 s the start flag lets Update fade the black overlay away while
 * this object tweens to z -6. Two seconds later fadeOut reverses the fade, and the Game scene
 * loads 0.5 s after that.
 */
using UnityEngine;
using System.Collections;

public class ChangeZ : MonoBehaviour 
{
	public GameObject blackScreen;
	public bool fadeOut = false;
	public bool start = false;

	IEnumerator Start () 
	{
		yield return new WaitForSeconds(0.5f);
		start = true;

		iTween.MoveTo(gameObject, new Vector3 (0, 0, -6), 1.5f);
		yield return new WaitForSeconds(2.0f);
		fadeOut = true;
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("Game");
	}

	void Update()
	{
		if(start)
		{
			if(fadeOut)
			{
				// Adds 0.1 alpha each frame, so a clear overlay turns opaque in about ten frames.
				float alphaFix = blackScreen.renderer.material.color.a;
				alphaFix += 0.1f;
				Color fixColor = blackScreen.renderer.material.color;
				fixColor.a = alphaFix;
				blackScreen.renderer.material.color = fixColor;
			}

			if(!fadeOut)
			{
				if(blackScreen.renderer.material.color.a > 0)
				{
					float alphaFix = blackScreen.renderer.material.color.a;
					alphaFix -= 0.2f;
					Color fixColor = blackScreen.renderer.material.color;
					fixColor.a = alphaFix;
					blackScreen.renderer.material.color = fixColor;
				}
			}
		}
	}
}
