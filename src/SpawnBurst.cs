/*
 * Grows this object to scale 3 over one second while lowering its material alpha by 0.04 each
 * frame, destroying it once alpha falls below 0.04.
 */
using UnityEngine;
[System.Serializable]
public class SpawnBurst : MonoBehaviour
{
  public virtual void Start () {
    iTween.ScaleTo(gameObject, new Vector3(3, 3, 3), 1.0f);
  }
  public virtual void Update () {
    float alpha;
    UnityEngine.Color color;
    alpha = renderer.material.color.a - 0.04f;
    color = renderer.material.color;
    color.a = alpha;
    renderer.material.color = color;
    if (renderer.material.color.a < 0.04f) {
      Object.Destroy(gameObject);
    }
  }
}
