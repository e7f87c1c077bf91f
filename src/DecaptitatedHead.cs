/*
 * After delay seconds, turns this body's physics on and throws it with a random fraction of force
 * plus a random spin.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class DecaptitatedHead : MonoBehaviour
{
public Vector3 force;
public float delay;
public DecaptitatedHead () {
  delay = 0.25f;
}
  public virtual IEnumerator Start () {
    yield return new WaitForSeconds(delay);
    rigidbody.isKinematic = false;
    // Random.value scales force by 0 to 1.
    rigidbody.AddForce((force * Random.value));
    // Float Random.Range(-1,1) spins each axis anywhere from -1 to 1.
    rigidbody.AddTorque(new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)));
  }
}
