/*
 * At start, turns off physics collisions between any two objects on layer 6.
 */
using UnityEngine;

[System.Serializable]
public class IgnoreSelf : MonoBehaviour
{
	public void Start ()
	{
		Physics.IgnoreLayerCollision (6, 6, true);
	}
}
