/*
 * Moves a spawned leaf with a fixed velocity, spins it by a random amount each frame, and destroys
 * it after 30 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MoveLeaf : MonoBehaviour
{
	/// <summary>
	/// Integer range excludes 2, so each axis turns by -2 to 1 degrees per frame.
	/// </summary>
	public double randomRX = Random.Range (-2, 2);
	public double randomRY = Random.Range (-2, 2);
	public double randomRZ = Random.Range (-2, 2);
	
	public IEnumerator Start ()
	{
		rigidbody.velocity = new Vector3 (-2, -2, -2);
		yield return new WaitForSeconds (30);
		Destroy (this.gameObject);
	}
	
	public void Update ()
	{
		transform.Rotate ((float)randomRX, (float)randomRY, (float)randomRZ);
	}
	
	public void FixedUpdate ()
	{
		// Set again every physics step so the velocity stays constant.
		rigidbody.velocity = new Vector3 (-2, -2, -2);
	}
}
