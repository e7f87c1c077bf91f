/*
 * Removes its object about 0.9 seconds after Start: a 0.5-second wait, a 0.4-second iTween shrink
 * to zero, then Destroy.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class DestroyAfterSeconds : MonoBehaviour
{
    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        iTween.ScaleTo(gameObject, new Vector3(0, 0, 0), 0.4f);
        // Waiting the full tween time lets the shrink finish before the object goes.
        yield return new WaitForSeconds(0.4f);
        UnityEngine.Object.Destroy(gameObject);
    }
}
