/*
 * Drives one player's character from stick and button values held in its public fields. Left stick
 * v/h turns and walks the rigidbody, held buttons roll or sprint, and the right stick and DX
 * launch timed dodges. Start finds the camera, ground, GameManager and the blur object matching
 * this player's tag, and takes the AudioSources as punch and woosh sounds. A hit from a rolling
 * player knocks this body away and up, records the hitter in lastHit and may show one random comic
 * effect. Leaving contact with a player re-arms that effect after half a second.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class PlayerTestScript : MonoBehaviour
{
bool buttonO = OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.KeyEnum.BUTTON_O);

    public double speed = 5;
    public double rotationSpeed = 200;
    public double walkSpeed = 0.2f;

public Animator anim;

public GameObject MainCamera;
public GameObject World;
public bool on;
public bool rolling;

public float v;
public float h;

public float v2;
public float h2;

public bool pressed_O;
public bool pressed_SQ;
public bool pressed_U;
public bool pressed_R1;
public bool pressed_L1;

public bool touchingGround;

public GameObject attackBlur;

public float DX;
public float DY;

 bool dPressed;
public bool dodgeCoolDown;

public GameObject dust;
public GameObject wham;
public GameObject kaBlam;
public GameObject pow;

public float max = 1.6f;
public float speedAnimTime;

public string lastHit = "";
public bool resetting = false;
public bool showPow;

public GameObject GM;

public AudioSource punch;
public AudioSource woosh;

public bool tester = false;

public PlayerTestScript () {
  speedAnimTime = max;
}

public virtual IEnumerator  Start (){

  Physics.minPenetrationForPenalty = 0.001f;

   anim = (Animator)gameObject.GetComponent(typeof(Animator));
  MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
  World = GameObject.FindGameObjectWithTag("ground");
  yield return new WaitForSeconds(0.001f);

  // Each tag from player1 to player4 picks its own blur object.
  if(gameObject.tag == "player1")
  attackBlur = GameObject.FindGameObjectWithTag("p1Blur");
  if(gameObject.tag == "player2")
  attackBlur = GameObject.FindGameObjectWithTag("p2Blur");
  if(gameObject.tag == "player3")
  attackBlur = GameObject.FindGameObjectWithTag("p3Blur");
  if(gameObject.tag == "player4")
  attackBlur = GameObject.FindGameObjectWithTag("p4Blur");

  GM = GameObject.FindGameObjectWithTag("GameManager");

  // The blur starts fully transparent; Update fades it in while rolling.
  Color blurColor = attackBlur.renderer.material.color;
  blurColor.a = 0;
  attackBlur.renderer.material.color = blurColor;

// Component order decides the sounds: the first AudioSource is punch, the second woosh.
Component[] sources = GetComponents(typeof(AudioSource));
punch = (AudioSource)sources[0];
woosh = (AudioSource)sources[1];

}


public virtual void Update(){

// GM and attackBlur are looked up after Start's first short wait; until then there is
// nothing to run.
if(GM == null)
  return;

// on only ever becomes true here; this class never sets it back.
if(((NetworkManager)GM.GetComponent(typeof(NetworkManager))).started == true)
  on = true;

v = v * -1;



  speed =  v * walkSpeed;

  float rotation_deg;

  // Atan2(h, v) gives the heading in degrees from +z toward +x; for example h=1, v=0 gives 90,
  // facing +x.
  rotation_deg = Mathf.Atan2(h, v)*Mathf.Rad2Deg;

  // The 0.5 dead zone keeps small stick values from turning or moving the body.
  if(h > 0.5f || v > 0.5f ||h < -0.5f || v <  -0.5f)
  rigidbody.rotation = Quaternion.Euler (0, rotation_deg, 0);


  if(v > 0.5f || v < -0.5f ||h > 0.5f || h <  -0.5f)
{
  // Movement always follows the facing, walkSpeed units per frame.
  rigidbody.MovePosition (rigidbody.position + transform.forward * (float)walkSpeed);
  anim.SetFloat("Speed", speedAnimTime);
  anim.SetFloat("Direction", 0);
}


  // Inside the dead zone on both axes Speed drops to 0; outside it, speedAnimTime is the sprint or
  // walk value set at the end of the previous Update.
  if(v > -0.5f && v < 0.5f && h > -0.5f && h < 0.5f)
  {
    speedAnimTime =  0;
    anim.SetFloat("Speed", speedAnimTime);
  }



// A Roll is asked for every frame the button is held; Roll starts one only when the last has ended.
if(pressed_U || pressed_SQ)
  StartCoroutine(Roll());


//make the character blurry

if(rolling)
{
  // While rolling, alpha closes a fifth of its gap to 1 each frame, for example 0, 0.2, 0.36;
  // otherwise it closes a third of the gap to 0.
  Color blurColor = attackBlur.renderer.material.color;
  blurColor.a =
          attackBlur.renderer.material.color.a + (1 - attackBlur.renderer.material.color.a)/5;
  attackBlur.renderer.material.color = blurColor;
  // A roll adds a push of a third of walkSpeed along the facing, on top of any walk step.
  rigidbody.MovePosition (rigidbody.position + transform.forward * (float)(walkSpeed/3));
}


else
{
  Color blurColor = attackBlur.renderer.material.color;
  blurColor.a =
          attackBlur.renderer.material.color.a + (0 - attackBlur.renderer.material.color.a)/3;
  attackBlur.renderer.material.color = blurColor;
}

//dodge

if(DX < 0 && !dPressed)
{
  // dPressed is only ever set to true, so a negative DX fires this +x dodge at most once per
  // object.
  StartCoroutine(Dodge (new Vector3 (10,rigidbody.velocity.y,0)));
  dPressed = true;
}

// Pushing the right stick past 0.9 dodges along it at 10 units per second per axis, with z
// inverted; Dodge's cooldown drops repeats.
if(h2 > 0.9f || v2 > 0.9f ||v2 <  -0.9f || h2 < -0.9f)
{
  StartCoroutine(Dodge (new Vector3 (h2*10,rigidbody.velocity.y,v2*-10)));
}



// Holding R1 or L1 eases walkSpeed a third of the way to 0.33 each frame, for example 0.25, 0.277,
// 0.294, unless rolling; releasing both eases it back toward 0.25.
if(pressed_R1 || pressed_L1)
{
  if(!rolling)
  {
  walkSpeed = walkSpeed + (0.33f - walkSpeed)/3;
  speedAnimTime = 5;
}
}
else if(!pressed_R1 && !pressed_L1 && !rolling)
{
walkSpeed = walkSpeed + (0.25f - walkSpeed)/3;
speedAnimTime = 1.7f;
}

}

public virtual IEnumerator Roll()
{
  // A call while rolling does nothing, so rolls do not overlap.
  if(rolling)
    yield break;
  // The animator's Roll flag is held for half a second, while Update blurs and pushes the body.
  anim.SetBool("Roll", true);
  rolling = true;
  yield return new WaitForSeconds (0.5f);
  anim.SetBool("Roll", false);
  rolling = false;

}


public virtual IEnumerator Dodge(Vector3 dir)
{
  if(!dodgeCoolDown)
  {
  // The whole velocity is replaced; callers pass the current y so vertical motion is kept.
  rigidbody.velocity = new Vector3 (dir.x,dir.y,dir.z);
  // Further dodges are ignored for 1.2 seconds.
  dodgeCoolDown = true;
  woosh.Play();
  yield return new WaitForSeconds (1.2f);
  dodgeCoolDown = false;
  }
}



public virtual IEnumerator OnCollisionEnter (Collision col)
{

  if(col.gameObject.tag == "player1" || col.gameObject.tag == "player2"|| col.gameObject.tag == "player3"|| col.gameObject.tag == "player4")
  {

    // Only a hit from a rolling player counts, read from the other object's PlayerScript
    // component.
    if(((PlayerScript)col.gameObject.GetComponent(typeof(PlayerScript))).rolling == true){
  audio.pitch = Random.Range(0.8f,1.2f);

  punch.Play();

Vector3 velocity = rigidbody.velocity;
// Knocks this body 10 units per second away from the other player on x and z and 10 upward; equal
// positions push toward +x and +z.
if(col.gameObject.rigidbody.position.x <= rigidbody.position.x)
  velocity.x = 10;
else
    velocity.x = -10;
rigidbody.velocity = velocity;

velocity = rigidbody.velocity;
if(col.gameObject.rigidbody.position.z <= rigidbody.position.z)
  velocity.z = 10;
else
   velocity.z = -10;
rigidbody.velocity = velocity;

velocity = rigidbody.velocity;
velocity.y = 10;
rigidbody.velocity = velocity;

// resetHitTimer clears lastHit after 4 seconds only if resetting is true by then; lastHitFrom sets
// it false.
lastHitFrom(col.gameObject.tag);
StartCoroutine(resetHitTimer());
double scaleNum =  Random.Range(1.5f,2.5f);
// Random.Range with ints excludes the upper bound, giving 1, 2 or 3, so each effect is equally
// likely; showPow allows one effect until OnCollisionExit re-arms it.
double randomEffect = Mathf.Round(Random.Range(1,4));

if(randomEffect == 1 && showPow)
{
GameObject powInst = Instantiate(pow, new Vector3(transform.position.x, transform.position.y + 1,transform.position.z), Quaternion.identity) as GameObject;
iTween.ScaleTo(powInst, new Vector3((float)scaleNum,(float)scaleNum,(float)scaleNum), 0.4f);
showPow = false;

}

if(randomEffect == 2 && showPow)
{
GameObject whamInst = Instantiate(wham, new Vector3(transform.position.x, transform.position.y + 1,transform.position.z), Quaternion.identity) as GameObject;
iTween.ScaleTo(whamInst, new Vector3((float)scaleNum,(float)scaleNum,(float)scaleNum), 0.4f);
showPow = false;
}

if(randomEffect == 3 && showPow)
{
GameObject kaBlamInst = Instantiate(kaBlam, new Vector3(transform.position.x, transform.position.y + 1,transform.position.z), Quaternion.identity) as GameObject;
iTween.ScaleTo(kaBlamInst, new Vector3((float)scaleNum,(float)scaleNum,(float)scaleNum), 0.4f);
showPow = false;
}


// InAir is held for half a second, then cleared on both this and the hitter's animator.
anim.SetBool("InAir", true);

yield return new WaitForSeconds (0.5f);

anim.SetBool("InAir", false);
((Animator)col.gameObject.GetComponent(typeof(Animator))).SetBool("InAir", false);

}
}


if(col.gameObject.tag == "floor")
 {
   touchingGround = true;
   Debug.Log(touchingGround);
 }


}

public virtual IEnumerator OnCollisionExit (Collision col)
{
  if(col.gameObject.tag == "floor")
   {
     touchingGround = false;
     Debug.Log(touchingGround);
   }

   if(col.gameObject.tag == "player1" || col.gameObject.tag == "player2"|| col.gameObject.tag == "player3"|| col.gameObject.tag == "player4")
   {
     // Effects re-arm half a second after separating from any player.
     yield return new WaitForSeconds (0.5f);
     showPow = true;
   }

}

public virtual void lastHitFrom (string player)
{
  lastHit = player;
  stopReset();
}

public virtual IEnumerator resetHitTimer()
{
yield return new WaitForSeconds (4.0f);
if(resetting)
lastHit = "";
}

public virtual void stopReset()
{
resetting = false;
}
}
