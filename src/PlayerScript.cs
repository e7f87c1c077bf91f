/*
 * Drives one fighter in a brawl for up to four players, either from a controller or as a computer
 * opponent, with its physics, animation, sounds and hit effects. Start looks up scene objects,
 * waits briefly, then picks this fighter's blur object and spawn point from its tag and fetches
 * the GameManager. Update does nothing until GM is found. It then reads the NetworkManager's
 * started and paused flags to pin the fighter at its spawn or freeze it, and otherwise runs either
 * the computer chase-and-roll loop or controller movement. Fighters read each other's rolling and
 * dead fields to resolve knockbacks and pick targets, and the findTarget coroutines retry on a 0.3
 * s delay until a slot is accepted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class PlayerScript : MonoBehaviour
{
 	private  bool buttonO = OuyaSDK.OuyaInput.GetButton(player:0,button:(int)OuyaSDK.KeyEnum.BUTTON_O);
 	/// <summary>
 	/// Filled only by Main, with p1 to p4 in that order.
 	/// </summary>
 	public  UnityScript.Lang.Array playerArray =  new UnityScript.Lang.Array();
 	/// <summary>
 	/// p1 to p4 are looked up again by tag on each unpaused Update and in findTarget, and are null
 	/// when no object has that tag.
 	/// </summary>
 	public  GameObject p1;
 	public  GameObject p2;
 	public  GameObject p3;
 	public  GameObject p4;
 	public  double speed =  5;
 	public  double rotationSpeed =  200;
 	/// <summary>
 	/// Distance added per Update while walking. Rolling adds a third of it on top. Each non-rolling
 	/// frame moves it a third of the way toward 0.33 or 0.32: from 0.2 toward 0.32, it becomes 0.2
 	/// + 0.12/3 = 0.24.
 	/// </summary>
 	public  double walkSpeed =  0.2f;
 	public  Animator anim;
 	public  GameObject MainCamera;
 	public  GameObject World;
 	/// <summary>
 	/// While false, Update pins the fighter at spawnPoint. It is set true once the NetworkManager
 	/// reports started, and nothing in this class sets it back.
 	/// </summary>
 	public  bool on =  false;
 	/// <summary>
 	/// Read by other fighters in OnCollisionEnter: a touch only knocks this fighter back when the
 	/// one touching it is rolling.
 	/// </summary>
 	public  bool rolling =  false;
 	/// <summary>
 	/// v and h hold the left stick, and v2 and h2 the right stick; v is negated after it is read
 	/// and before it is used.
 	/// </summary>
 	public  float v;
 	public  float h;
 	public  float v2;
 	public  float h2;
 	public  bool pressed_O;
 	public  bool pressed_SQ;
 	public  bool pressed_U;
 	public  bool pressed_R1;
 	public  bool pressed_L1;
 	public  bool touchingGround;
 	public  GameObject attackBlur;
 	public  float DX =  0;
 	public  float DY =  0;
 	/// <summary>
 	/// Latches after the one dodge triggered by a negative DX; it is not cleared in this class.
 	/// </summary>
 	private  bool dPressed =  false;
 	/// <summary>
 	/// Blocks further Dodge calls for 1.2 s after each dodge.
 	/// </summary>
 	public  bool dodgeCoolDown =  false;
 	public  GameObject dust;
 	public  GameObject wham;
 	public  GameObject kaBlam;
 	public  GameObject pow;
 	public  float max =  1.6f;
 	/// <summary>
 	/// Starts at max (1.6) and is sent to the animator's Speed: 5 with a shoulder button held, 1.7
 	/// otherwise, and 0 when the left stick is idle.
 	/// </summary>
 	public  float speedAnimTime;
 	/// <summary>
 	/// Tag of the fighter that last knocked this one back.
 	/// </summary>
 	public  string lastHit =  string.Empty;
 	public  bool resetting =  false;
 	/// <summary>
 	/// Set true 0.5 s after contact with another fighter ends. The first hit effect spawned clears
 	/// it, so each separation allows at most one effect.
 	/// </summary>
 	public  bool showPow =  false;
 	public  GameObject GM;
 	public  AudioSource punch;
 	public  AudioSource woosh;
 	public  bool tester =  false;
 	public  bool npc =  false;
 	public  GameObject targetPlayer;
 	public  float randomTarget;
 	public  bool rolled =  false;
 	/// <summary>
 	/// Set when a computer fighter drops below y = -7; other computer fighters then drop it as a
 	/// target.
 	/// </summary>
 	public  bool dead =  false;
 	public  GameObject spawnPoint;
 	public  GameObject p1Spawn;
 	public  GameObject p2Spawn;
 	public  GameObject p3Spawn;
 	public  GameObject p4Spawn;
 	/// <summary>
 	/// Last unpaused position, put back every paused frame so the fighter stays still.
 	/// </summary>
 	public  Vector3 myPos;
 	public  UnityScript.Lang.Array targetedPlayers =  new UnityScript.Lang.Array();
 	public  GameObject lastTarget;
 	/// <summary>
 	/// Each computer fighter raises its own slot's flag every frame, and findTarget skips flagged
 	/// slots. When all four flags are up, they are cleared and a new search starts.
 	/// </summary>
 	public  bool targetedP1 =  false;
 	public  bool targetedP2 =  false;
 	public  bool targetedP3 =  false;
 	public  bool targetedP4 =  false;
 	public  GameObject plus1;
 	/// <summary>
 	/// Previous frame's target distance, used to notice the moment the target moves past 20 units.
 	/// </summary>
 	public  float lastTargetDistance;

 	public PlayerScript()
 	{
		speedAnimTime = max;
 	}

 	public  virtual IEnumerator Start()
 	{
		p1Spawn = GameObject.FindGameObjectWithTag("p1Spawn");
		p2Spawn = GameObject.FindGameObjectWithTag("p2Spawn");
		p3Spawn = GameObject.FindGameObjectWithTag("p3Spawn");
		p4Spawn = GameObject.FindGameObjectWithTag("p4Spawn");
		// A global physics setting shared by all fighters; each Start writes the same value.
		Physics.minPenetrationForPenalty = 0.001f;
		anim = (Animator)gameObject.GetComponent(type:typeof(Animator));
		MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		World = GameObject.FindGameObjectWithTag("ground");
		// GM is assigned only after this wait, which keeps Update idle until the lookups below
		// have run.
		yield return new WaitForSeconds(0.001f);
		if (gameObject.tag == "player1")
		{
			attackBlur = GameObject.FindGameObjectWithTag("p1Blur");
			spawnPoint = p1Spawn;
		}

		if (gameObject.tag == "player2")
		{
			attackBlur = GameObject.FindGameObjectWithTag("p2Blur");
			spawnPoint = p2Spawn;
		}

		if (gameObject.tag == "player3")
		{
			attackBlur = GameObject.FindGameObjectWithTag("p3Blur");
			spawnPoint = p3Spawn;
		}

		if (gameObject.tag == "player4")
		{
			attackBlur = GameObject.FindGameObjectWithTag("p4Blur");
			spawnPoint = p4Spawn;
		}

		GM = GameObject.FindGameObjectWithTag("GameManager");
		{
			// The blur starts fully transparent; Update fades it in while rolling and out
			// otherwise.
			Color blurColor = attackBlur.renderer.material.color;
			blurColor.a = 0;
			attackBlur.renderer.material.color = blurColor;
		}

		// The first two AudioSource components, in component order, become punch and woosh, so at
		// least two must exist.
		Component[] audioSources = GetComponents(type:typeof(AudioSource));
		punch = (AudioSource)audioSources[0];
		woosh = (AudioSource)audioSources[1];
		if (npc)
		{
			StartCoroutine(findTarget());
		}

 	}

 	public virtual IEnumerator Roll()
 	{
		// A roll lasts 0.5 s. A call while rolling does nothing, so an older roll's timer never
		// ends a newer one early.
		if (rolling)
		{
			yield break;
		}
		anim.SetBool("Roll", true);
		rolling = true;
		yield return new WaitForSeconds(0.5f);
		anim.SetBool("Roll", false);
		rolling = false;
 	}

 	/// <summary>
 	/// Replaces the whole velocity rather than adding to it. Callers pass the current y velocity so
 	/// only horizontal motion changes. A call during the cooldown does nothing.
 	/// </summary>
 	public virtual IEnumerator Dodge(Vector3 dir)
 	{
		if (!dodgeCoolDown)
		{
			rigidbody.velocity = new Vector3(dir.x, dir.y, dir.z);
			dodgeCoolDown = true;
			woosh.Play();
			yield return new WaitForSeconds(1.2f);
			dodgeCoolDown = false;
		}

 	}

 	public virtual void Update()
 	{
		// spawnPoint, attackBlur and GM are looked up after Start's first short wait; until then
		// there is nothing to run.
		if (GM == null)
		{
			return;
		}

		// Both this block and the paused block can run in the same frame.
		if (!on)
		{
			rigidbody.velocity = new Vector3(0, 0, 0);
			rigidbody.position = spawnPoint.transform.position;
		}

		if (((NetworkManager)GM.GetComponent(type:typeof(NetworkManager))).paused)
		{
			rigidbody.velocity = new Vector3(0, 0, 0);
			rigidbody.position = myPos;
		}

		if (!((NetworkManager)GM.GetComponent(type:typeof(NetworkManager))).paused)
		{
			myPos = rigidbody.position;
			p1 = GameObject.FindGameObjectWithTag("player1");
			p2 = GameObject.FindGameObjectWithTag("player2");
			p3 = GameObject.FindGameObjectWithTag("player3");
			p4 = GameObject.FindGameObjectWithTag("player4");
			// Distance from the ground body's position; a computer fighter more than 30 units away
			// starts a new search every frame.
			float distance = Vector3.Distance(rigidbody.position, World.rigidbody.position);
			if (((NetworkManager)GM.GetComponent(type:typeof(NetworkManager))).started)
			{
				on = true;
			}

			if (npc && on)
			{
				if (!(distance <= 30))
				{
					findNewTarget();
				}

				// Turns toward the target only while above y = -7; below that, the fighter is
				// marked dead instead.
				if (!(rigidbody.position.y <= -7))
				{
					transform.LookAt(targetPlayer.transform);
				}

				if (!(rigidbody.position.y >= -7))
				{
					dead = true;
				}

				if (gameObject.tag == "player1")
				{
					targetedP1 = true;
				}

				if (gameObject.tag == "player2")
				{
					targetedP2 = true;
				}

				if (gameObject.tag == "player3")
				{
					targetedP3 = true;
				}

				if (gameObject.tag == "player4")
				{
					targetedP4 = true;
				}

				// Computer fighters step a fixed 0.3 units per Update, independent of walkSpeed.
				rigidbody.MovePosition(rigidbody.position + transform.forward * 0.3f);
				anim.SetFloat("Speed", speedAnimTime);
				anim.SetFloat("Direction", 0);
				float targetDistance = Vector3.Distance(rigidbody.position, targetPlayer.rigidbody.position);
				// Beyond 80 units the fighter retargets; within 5 units it starts a roll, which
				// Roll ignores if one is already running.
				if (!(targetDistance <= 80))
				{
					findNewTarget();
				}

				if (!(targetDistance >= 5))
				{
					Debug.Log(message:"KILL TEH TARGET!!");
					StartCoroutine(Roll());
				}

				if (rolling)
				{
					{
						Color blurColor = attackBlur.renderer.material.color;
						// Alpha moves a fifth of the way to 1 each frame, so 0, 0.2, 0.36, 0.488.
						// Fading out moves a third of the way to 0: 0.9, 0.6, 0.4.
						blurColor.a = attackBlur.renderer.material.color.a + (1 - attackBlur.renderer.material.color.a) / 5;
						attackBlur.renderer.material.color = blurColor;
					}

					// With walkSpeed 0.32, the extra step while rolling is about 0.107 units per
					// frame.
					rigidbody.MovePosition(rigidbody.position + transform.forward * (float)(walkSpeed / 3));
				}

				else
				{
					{
						Color blurColor = attackBlur.renderer.material.color;
						blurColor.a = attackBlur.renderer.material.color.a + (0 - attackBlur.renderer.material.color.a) / 3;
						attackBlur.renderer.material.color = blurColor;
					}

				}

				// The fighter retargets when its target is missing or dead, or once when it moves more
				// than 20 units away; a new target that is as far is then chased.
				if (targetPlayer == null || ((PlayerScript)targetPlayer.GetComponent(type:typeof(PlayerScript))).dead || (!(targetDistance <= 20) && lastTargetDistance <= 20))
				{
					findNewTarget();
				}
				// Must follow the check above so that it compares against the previous frame's
				// distance.
				lastTargetDistance = targetDistance;

				if (targetedP1 && targetedP2 && targetedP3 && targetedP4)
				{
					targetedP1 = false;
					targetedP2 = false;
					targetedP3 = false;
					targetedP4 = false;
					findNewTarget();
				}

			}

			if (!npc && on)
			{
				// The tag selects controller index 0 to 3. tester skips reading input only for
				// player1 and player2, which then keep their earlier values.
				if (gameObject.tag == "player1" && !tester)
				{
					v = OuyaSDK.OuyaInput.GetAxisRaw(player:0, axis:(int)OuyaSDK.KeyEnum.AXIS_LS_Y);
					h = OuyaSDK.OuyaInput.GetAxisRaw(player:0, axis:(int)OuyaSDK.KeyEnum.AXIS_LS_X);
					v2 = OuyaSDK.OuyaInput.GetAxisRaw(player:0, axis:(int)OuyaSDK.KeyEnum.AXIS_RS_Y);
					h2 = OuyaSDK.OuyaInput.GetAxisRaw(player:0, axis:(int)OuyaSDK.KeyEnum.AXIS_RS_X);
					pressed_O = OuyaSDK.OuyaInput.GetButton(player:0, button:(int)OuyaSDK.KeyEnum.BUTTON_O);
					pressed_U = OuyaSDK.OuyaInput.GetButton(player:0, button:(int)OuyaSDK.KeyEnum.BUTTON_U);
					pressed_R1 = OuyaSDK.OuyaInput.GetButton(player:0, button:(int)OuyaSDK.KeyEnum.BUTTON_R1);
					pressed_L1 = OuyaSDK.OuyaInput.GetButton(player:0, button:(int)OuyaSDK.KeyEnum.BUTTON_L1);
				}

				if (gameObject.tag == "player2" && !tester)
				{
					v = OuyaSDK.OuyaInput.GetAxisRaw(player:1, axis:(int)OuyaSDK.KeyEnum.AXIS_LS_Y);
					h = OuyaSDK.OuyaInput.GetAxisRaw(player:1, axis:(int)OuyaSDK.KeyEnum.AXIS_LS_X);
					v2 = OuyaSDK.OuyaInput.GetAxisRaw(player:1, axis:(int)OuyaSDK.KeyEnum.AXIS_RS_Y);
					h2 = OuyaSDK.OuyaInput.GetAxisRaw(player:1, axis:(int)OuyaSDK.KeyEnum.AXIS_RS_X);
					pressed_O = OuyaSDK.OuyaInput.GetButton(player:1, button:(int)OuyaSDK.KeyEnum.BUTTON_O);
					pressed_U = OuyaSDK.OuyaInput.GetButton(player:1, button:(int)OuyaSDK.KeyEnum.BUTTON_U);
					pressed_R1 = OuyaSDK.OuyaInput.GetButton(player:1, button:(int)OuyaSDK.KeyEnum.BUTTON_R1);
					pressed_L1 = OuyaSDK.OuyaInput.GetButton(player:1, button:(int)OuyaSDK.KeyEnum.BUTTON_L1);
				}

				if (gameObject.tag == "player3")
				{
					v = OuyaSDK.OuyaInput.GetAxisRaw(player:2, axis:(int)OuyaSDK.KeyEnum.AXIS_LS_Y);
					h = OuyaSDK.OuyaInput.GetAxisRaw(player:2, axis:(int)OuyaSDK.KeyEnum.AXIS_LS_X);
					v2 = OuyaSDK.OuyaInput.GetAxisRaw(player:2, axis:(int)OuyaSDK.KeyEnum.AXIS_RS_Y);
					h2 = OuyaSDK.OuyaInput.GetAxisRaw(player:2, axis:(int)OuyaSDK.KeyEnum.AXIS_RS_X);
					pressed_O = OuyaSDK.OuyaInput.GetButton(player:2, button:(int)OuyaSDK.KeyEnum.BUTTON_O);
					pressed_U = OuyaSDK.OuyaInput.GetButton(player:2, button:(int)OuyaSDK.KeyEnum.BUTTON_U);
					pressed_R1 = OuyaSDK.OuyaInput.GetButton(player:2, button:(int)OuyaSDK.KeyEnum.BUTTON_R1);
					pressed_L1 = OuyaSDK.OuyaInput.GetButton(player:2, button:(int)OuyaSDK.KeyEnum.BUTTON_L1);
				}

				if (gameObject.tag == "player4")
				{
					v = OuyaSDK.OuyaInput.GetAxisRaw(player:3, axis:(int)OuyaSDK.KeyEnum.AXIS_LS_Y);
					h = OuyaSDK.OuyaInput.GetAxisRaw(player:3, axis:(int)OuyaSDK.KeyEnum.AXIS_LS_X);
					v2 = OuyaSDK.OuyaInput.GetAxisRaw(player:3, axis:(int)OuyaSDK.KeyEnum.AXIS_RS_Y);
					h2 = OuyaSDK.OuyaInput.GetAxisRaw(player:3, axis:(int)OuyaSDK.KeyEnum.AXIS_RS_X);
					pressed_O = OuyaSDK.OuyaInput.GetButton(player:3, button:(int)OuyaSDK.KeyEnum.BUTTON_O);
					pressed_U = OuyaSDK.OuyaInput.GetButton(player:3, button:(int)OuyaSDK.KeyEnum.BUTTON_U);
					pressed_R1 = OuyaSDK.OuyaInput.GetButton(player:3, button:(int)OuyaSDK.KeyEnum.BUTTON_R1);
					pressed_L1 = OuyaSDK.OuyaInput.GetButton(player:3, button:(int)OuyaSDK.KeyEnum.BUTTON_L1);
				}

				v *= -1;
				speed = v * walkSpeed;
				// Degrees from atan2 of h and the negated v: h = 1, v = 0 gives 90, and h = 0, v =
				// 1 gives 0.
				float targetRotation = Mathf.Atan2(h, v) * Mathf.Rad2Deg;
				// Dead zone of 0.5 on either axis. The last test equals v < -0.5.
				if (h > 0.5f || v > 0.5f || h < -0.5f || !(v >= -0.5f))
				{
					rigidbody.rotation = Quaternion.Euler(new Vector3(0, targetRotation, 0));
				}

				if (v > 0.5f || v < -0.5f || h > 0.5f || !(h >= -0.5f))
				{
					// Moves along forward after the rotation above is applied, so the fighter
					// walks in the stick's direction.
					rigidbody.MovePosition(rigidbody.position + transform.forward * (float)walkSpeed);
					anim.SetFloat("Speed", speedAnimTime);
					anim.SetFloat("Direction", 0);
				}

				// All four tests pass only when both axes lie strictly inside ±0.5, which stops
				// the walk animation.
				if (!(v <= -0.5f) && !(v >= 0.5f) && !(h <= -0.5f) && !(h >= 0.5f))
				{
					speedAnimTime = 0;
					anim.SetFloat("Speed", speedAnimTime);
				}

				if (pressed_U || pressed_SQ)
				{
					StartCoroutine(Roll());
				}

				if (rolling)
				{
					{
						Color blurColor = attackBlur.renderer.material.color;
						blurColor.a = attackBlur.renderer.material.color.a + (1 - attackBlur.renderer.material.color.a) / 5;
						attackBlur.renderer.material.color = blurColor;
					}

					rigidbody.MovePosition(rigidbody.position + transform.forward * (float)(walkSpeed / 3));
				}

				else
				{
					{
						Color blurColor = attackBlur.renderer.material.color;
						blurColor.a = attackBlur.renderer.material.color.a + (0 - attackBlur.renderer.material.color.a) / 3;
						attackBlur.renderer.material.color = blurColor;
					}

				}

				if (!(DX >= 0) && !dPressed)
				{
					StartCoroutine(Dodge(new Vector3(10, rigidbody.velocity.y, 0)));
					dPressed = true;
				}

				// A right-stick push past 0.9 dodges at x = h2 × 10 and z = -v2 × 10; v2 is not
				// negated the way v is. For example, h2 = 1, v2 = 0 gives (10, y, 0). While the
				// stick is held, a coroutine starts every frame, but the cooldown lets only one
				// dodge through.
				if (h2 > 0.9f || v2 > 0.9f || v2 < -0.9f || !(h2 >= -0.9f))
				{
					StartCoroutine(Dodge(new Vector3(h2 * 10, rigidbody.velocity.y, v2 * -10)));
				}

				// Skipped while rolling, so a roll keeps the walkSpeed it started with.
				if ((pressed_R1 || pressed_L1) && !rolling)
				{
					walkSpeed += (0.33f - walkSpeed) / 3;
					speedAnimTime = 5;
				}

				if (!pressed_R1 && !pressed_L1 && !rolling)
				{
					walkSpeed += (0.32f - walkSpeed) / 3;
					speedAnimTime = 1.7f;
				}

			}

		}

 	}

 	/// <summary>
 	/// Runs as a coroutine so the InAir animation can be held for 0.5 s.
 	/// </summary>
 	public virtual IEnumerator OnCollisionEnter(Collision col)
 	{
		if (col.gameObject.tag == "player1" || col.gameObject.tag == "player2" || col.gameObject.tag == "player3" || col.gameObject.tag == "player4")
		{
			if (((PlayerScript)col.gameObject.GetComponent(type:typeof(PlayerScript))).rolling)
			{
				audio.pitch = Random.Range(0.8f, 1.2f);
				punch.Play();
				Vector3 hitVelocity;
				// Pushes this fighter away from the other on x and z, then adds y = 10. If the
				// other is at x = 3 and this one at x = 1, x becomes -10. Equal coordinates take
				// the +10 branch.
				if (!(col.gameObject.rigidbody.position.x <= rigidbody.position.x))
				{
					hitVelocity = rigidbody.velocity;
					hitVelocity.x = -10;
					rigidbody.velocity = hitVelocity;
				}

				else
				{
					hitVelocity = rigidbody.velocity;
					hitVelocity.x = 10;
					rigidbody.velocity = hitVelocity;
				}

				if (!(col.gameObject.rigidbody.position.z <= rigidbody.position.z))
				{
					hitVelocity = rigidbody.velocity;
					hitVelocity.z = -10;
					rigidbody.velocity = hitVelocity;
				}

				else
				{
					hitVelocity = rigidbody.velocity;
					hitVelocity.z = 10;
					rigidbody.velocity = hitVelocity;
				}

				hitVelocity = rigidbody.velocity;
				hitVelocity.y = 10;
				rigidbody.velocity = hitVelocity;

				// lastHitFrom sets resetting to false, so the 4 s timer started next clears
				// lastHit only if resetting is true again by then.
				lastHitFrom(col.gameObject.tag);
				StartCoroutine(resetHitTimer());
				// Scale is random between 1.5 and 2.5 and applied evenly on all axes over 0.4 s by
				// iTween.
				double scaleNum = Random.Range(1.5f, 2.5f);
				// The integer Range excludes its upper bound, so this gives 1, 2 or 3, and each
				// value selects one effect.
				double randomEffect = Mathf.Round(Random.Range(1, 4));
				if (randomEffect == 1 && showPow)
				{
					GameObject powInst = UnityEngine.Object.Instantiate(original:pow, position:new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), rotation:Quaternion.identity) as GameObject;
					iTween.ScaleTo(powInst, new Vector3((float)scaleNum, (float)scaleNum, (float)scaleNum), 0.4f);
					showPow = false;
				}

				if (randomEffect == 2 && showPow)
				{
					GameObject whamInst = UnityEngine.Object.Instantiate(original:wham, position:new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), rotation:Quaternion.identity) as GameObject;
					iTween.ScaleTo(whamInst, new Vector3((float)scaleNum, (float)scaleNum, (float)scaleNum), 0.4f);
					showPow = false;
				}

				if (randomEffect == 3 && showPow)
				{
					GameObject kaBlamInst = UnityEngine.Object.Instantiate(original:kaBlam, position:new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), rotation:Quaternion.identity) as GameObject;
					iTween.ScaleTo(kaBlamInst, new Vector3((float)scaleNum, (float)scaleNum, (float)scaleNum), 0.4f);
					showPow = false;
				}

				// Sets InAir on this fighter for 0.5 s, then clears it on both this fighter and
				// the one that hit it.
				anim.SetBool("InAir", true);
				yield return new WaitForSeconds(0.5f);
				anim.SetBool("InAir", false);
				((Animator)col.gameObject.GetComponent(type:typeof(Animator))).SetBool("InAir", false);
			}

		}

		if (col.gameObject.tag == "floor")
		{
			touchingGround = true;
			Debug.Log(message:touchingGround);
		}

 	}

 	public virtual IEnumerator resetHitTimer()
 	{
		yield return new WaitForSeconds(4);
		if (resetting)
		{
			lastHit = string.Empty;
		}

 	}

 	public virtual void stopReset()
 	{
		resetting = false;
 	}

 	public virtual void lastHitFrom(string player)
 	{
		lastHit = player;
		stopReset();
 	}

 	/// <summary>
 	/// After separating from a fighter, waits 0.5 s and then allows one more hit effect.
 	/// </summary>
 	public virtual IEnumerator OnCollisionExit(Collision col)
 	{
		if (col.gameObject.tag == "floor")
		{
			touchingGround = false;
			Debug.Log(message:touchingGround);
		}

		if (col.gameObject.tag == "player1" || col.gameObject.tag == "player2" || col.gameObject.tag == "player3" || col.gameObject.tag == "player4")
		{
			yield return new WaitForSeconds(0.5f);
			showPow = true;
		}

 	}

 	/// <summary>
 	/// Picks slot 1 to 4 at random, since the integer Range excludes 5. An empty slot, this
 	/// fighter's own slot, or a flagged slot waits 0.3 s and starts a fresh search; any other slot
 	/// becomes targetPlayer. p1 to p4 are refreshed first, so destroyed fighters show up as null.
 	/// Searches can overlap, and the last one to assign wins.
 	/// </summary>
 	public virtual IEnumerator findTarget()
 	{
		randomTarget = Mathf.Round(Random.Range(1, 5));
		p1 = GameObject.FindGameObjectWithTag("player1");
		p2 = GameObject.FindGameObjectWithTag("player2");
		p3 = GameObject.FindGameObjectWithTag("player3");
		p4 = GameObject.FindGameObjectWithTag("player4");
		if (randomTarget == 1)
		{
			if (!targetedP1)
			{
				// An empty slot or this fighter's own slot is retried after 0.3 s; any other becomes the
				// target.
				if (p1 == null || p1.gameObject.tag == gameObject.tag || targetedP1)
				{
					yield return new WaitForSeconds(0.3f);
					findNewTarget();
				}
				else
				{
					targetPlayer = p1;
				}

			}

			if (targetedP1)
			{
				yield return new WaitForSeconds(0.3f);
				findNewTarget();
			}

		}

		if (randomTarget == 2)
		{
			if (!targetedP2)
			{
				if (p2 == null || p2.gameObject.tag == gameObject.tag || targetedP2)
				{
					yield return new WaitForSeconds(0.3f);
					findNewTarget();
				}
				else
				{
					targetPlayer = p2;
				}

			}

			if (targetedP2)
			{
				yield return new WaitForSeconds(0.3f);
				findNewTarget();
			}

		}

		if (randomTarget == 3)
		{
			if (!targetedP3)
			{
				if (p3 == null || p3.gameObject.tag == gameObject.tag || targetedP3)
				{
					yield return new WaitForSeconds(0.3f);
					findNewTarget();
				}
				else
				{
					targetPlayer = p3;
				}

			}

			if (targetedP3)
			{
				yield return new WaitForSeconds(0.3f);
				findNewTarget();
			}

		}

		if (randomTarget == 4)
		{
			if (!targetedP4)
			{
				if (p4 == null || p4.gameObject.tag == gameObject.tag || targetedP4)
				{
					yield return new WaitForSeconds(0.3f);
					findNewTarget();
				}
				else
				{
					targetPlayer = p4;
				}

			}

			if (targetedP4)
			{
				yield return new WaitForSeconds(0.3f);
				findNewTarget();
			}

		}

 	}

 	/// <summary>
 	/// Returns at once; targetPlayer changes no earlier than inside the new coroutine.
 	/// </summary>
 	public virtual void findNewTarget()
 	{
		StartCoroutine(findTarget());
 	}

 	public virtual void plusScore()
 	{
		// Spawns the plus1 object 2 units above this fighter.
		UnityEngine.Object.Instantiate(original:plus1, position:new Vector3(transform.position.x, transform.position.y + 2, transform.position.z), rotation:Quaternion.identity);
 	}

 	public virtual void Main()
 	{
		// Snapshots the current p1 to p4, so fighters that are null at this point stay null in the
		// array.
		playerArray = (UnityScript.Lang.Array)new GameObject[] {p1, p2, p3, p4};
 	}

}
