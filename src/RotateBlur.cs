/*
 * Spins this object 15 degrees about its local x axis each frame.
 */
using UnityEngine;
[System.Serializable]
public class RotateBlur : MonoBehaviour
{
  public virtual void Start () {
  }
  public virtual void Update () {
transform.Rotate (15, 0, 0);
  }
}
