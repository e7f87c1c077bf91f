/*
 * At start, looks up the object tagged "ground" and keeps it in World.
 */
using UnityEngine;

[System.Serializable]
public class MoveCamera : MonoBehaviour
{
	public GameObject World;
	public void Start ()
	{
		World = GameObject.FindGameObjectWithTag ("ground");
	}

	public void Update ()
	{
	}
}
