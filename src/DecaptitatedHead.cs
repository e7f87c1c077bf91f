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
    // Stays kinematic for delay seconds, 0.25 by default, before physics takes over.
    yield return new WaitForSeconds(delay);
    rigidbody.isKinematic = false;
    rigidbody.AddForce((force * Random.value));
    // Integer Random.Range(-1,1) returns only -1 or 0, so torque per axis is never positive.
    rigidbody.AddTorque(new Vector3(Random.Range(-1, 1), Random.Range(-1, 1), Random.Range(-1, 1)));
  }
}
