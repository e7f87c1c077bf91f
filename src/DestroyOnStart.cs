/*
 * Removes a menu element when DeathTextScript raises killAllMenus, polling that static flag every
 * frame.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyOnStart : MonoBehaviour
{
    /// <summary>
    /// When set, the object stays and only its TextMesh text is emptied.
    /// </summary>
    public bool hideInstead;

    public virtual void Update()
    {
        if (DeathTextScript.killAllMenus && !hideInstead)
            UnityEngine.Object.Destroy(gameObject);
        if (DeathTextScript.killAllMenus && hideInstead)
            ((TextMesh)GetComponent(typeof(TextMesh))).text = string.Empty;
    }
}
