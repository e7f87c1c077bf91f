/*
 * Moves this object 2 units up over one second with iTween while fading it, then destroys it at
 * 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MovePointUp : MonoBehaviour
{
	public IEnumerator Start ()
	{
		iTween.MoveTo (this.gameObject, new Vector3 (transform.position.x, transform.position.y + 2f, transform.position.z), 1);
		yield return new WaitForSeconds (1.5f);
		Destroy (this.gameObject);
	}
	
	public void Update ()
	{
		Color color = renderer.material.color;
		// Alpha drops 0.05 per frame, so the fade speed depends on frame rate.
		color.a -= 0.05f;
		renderer.material.color = color;
	}
}
