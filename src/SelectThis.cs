/*
 * Select punches this object's scale, then after one second sets it to a fixed size; UnSelect
 * gives a brief rotation punch about x.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class SelectThis : MonoBehaviour
{
  public virtual IEnumerator Select () {
    iTween.PunchScale(gameObject, new Vector3(0.3f, 0, 0.5f), 1.0f);
    yield return new WaitForSeconds(1);
    transform.localScale = new Vector3(0.3f, 0.5f, 0.5f);
  }
  public virtual void UnSelect () {
    iTween.PunchRotation(gameObject, new Vector3(0.3f, 0, 0), 1.0f);
  }
}
