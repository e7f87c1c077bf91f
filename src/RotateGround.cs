/*
 * Tilts the ground about z in a swing that grows at each flip: every 116 unpaused, started frames
 * newAngle is multiplied by -1.2, clamped to plus or minus maxTilt, and the object eases toward
 * targetAngle over two seconds. The angles are static, so every RotateGround shares them, and GM
 * must carry a NetworkManager.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class RotateGround : MonoBehaviour
{
    public GameObject GM;
    [System.NonSerialized]
    public static double targetAngle = 2;
    [System.NonSerialized]
    public static double newAngle = 2;
    [System.NonSerialized]
    public static double maxTilt = 19;
    public bool started;

    private double timer = 0;
    public virtual void Start()
    {
        Physics.minPenetrationForPenalty = 0.001f;
    }

    public virtual void Update()
    {
        if (!((NetworkManager)GM.GetComponent(typeof(NetworkManager))).paused && started)
        {

        timer++;


        // targetAngle closes 1/35 of its gap to newAngle each frame, and the value at a flip is
        // the rotation target.
        targetAngle = targetAngle + (newAngle - targetAngle) / 35;

        if(timer > 115)
        {
          timer = 0;
          // From 2 the sequence runs -2.4, 2.88, -3.456, growing until clamped at 19 either way.
          newAngle = newAngle * -1.2f;
          rotateToAngle();
        }


}
    }

   public virtual void rotateToAngle()
    {
      if(newAngle > maxTilt)
      {
      newAngle = maxTilt;
      targetAngle = newAngle;
      }
      if(newAngle < -maxTilt)
      {
      newAngle = -maxTilt;
      targetAngle = newAngle;
      }


      StartCoroutine (SmoothRotate(transform.rotation, Quaternion.Euler (0, 0, (float)targetAngle), 2.0f));

    }


    public virtual void resetRotation()
    {
      if(!((NetworkManager)GM.GetComponent(typeof(NetworkManager))).paused)
      {
      Quaternion bodyRotation = rigidbody.rotation;
      bodyRotation.z = 0;
      rigidbody.rotation = bodyRotation;
      newAngle = 2;
      targetAngle = 2;
      Quaternion groundRotation = transform.rotation;
      groundRotation.z = 0;
      transform.rotation = groundRotation;
      rotateToAngle();
      }
    }




     public virtual IEnumerator SmoothRotate (Quaternion startRot, Quaternion endRot,float seconds) {


		var t = 0.0f;
		while (t <= 1.0f){
			t += Time.deltaTime / seconds;
			// Mathf.SmoothStep clamps t and eases it in and out, so the last frame lands exactly
			// on endRot.
			transform.rotation = Quaternion.Lerp(startRot, endRot, Mathf.SmoothStep(0.0f, 1.0f, t));
			yield return null;

    }
}

}
