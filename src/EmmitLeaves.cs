/*
 * Spawns copies of leaf near this object without end, each spawn scheduling the next one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EmmitLeaves : MonoBehaviour {

	public GameObject leaf;

	public void Start () {
		makeLeaf ();
	}

	public void makeLeaf () {
		Instantiate (leaf, new Vector3((transform.position.x + Random.Range(-20,20)), (transform.position.y + Random.Range(-20,20)), (transform.position.z + Random.Range(-20,20))), Quaternion.identity);
		StartCoroutine(resetTimer());
	}

	public IEnumerator resetTimer () {
		// Integer Random.Range excludes 5, so the wait is 2, 3 or 4 seconds.
		yield return new WaitForSeconds(Random.Range(2,5));
		makeLeaf ();
	}
}
