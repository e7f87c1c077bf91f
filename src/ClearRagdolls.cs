/*
 * Every second, counts Player-tagged objects with gravity on and destroys one of them once that
 * count exceeds maxRagdolls.
 */
using UnityEngine;
[System.Serializable]
public class ClearRagdolls : MonoBehaviour
{
  public int maxRagdolls;
  public GameObject rag;
  public virtual void Start () {
    InvokeRepeating("ClearRags", 1, 1);
  }
  public virtual void ClearRags () {
    int ragCount;
    GameObject[] players;
    GameObject player;
    ragCount = 0;
    players = GameObject.FindGameObjectsWithTag("Player");
    for (int i = 0, count = players.Length; i < count; i++) {
      player = players[i];
      if (player.rigidbody.useGravity) {
        // rag keeps the first counted object and is only replaced once it has been destroyed.
        if (!rag) {
          rag = player;
        }
        ragCount++;
      }
    }
    if (maxRagdolls < ragCount) {
      Object.Destroy(rag);
    }
  }
}
