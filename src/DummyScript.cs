/*
 * Drives one fighter in a four-slot brawler, either from keyboard keys or, when npc is set, as a
 * bot that walks at a randomly chosen other player. Start finds the camera, ground, GameManager
 * and this fighter's blur object by tag, copies key bindings chosen by tag, and for bots starts
 * the target search; on is set after three seconds. Update moves and turns the fighter, starts
 * Roll and Dodge coroutines, and fades the blur in while rolling and out otherwise. Other fighters
 * read rolling in OnCollisionEnter: being touched by a rolling fighter knocks this one away,
 * records lastHit and may spawn a hit effect.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// One instance sits on each fighter; its tag, player1 to player4, selects its blur object, its
/// keys and its slot flag.
/// </summary>
[Serializable]
public class DummyScript : MonoBehaviour
{
	/// <summary>
	/// Set once a bot falls below y = -7.5; it is not read in this class.
	/// </summary>
	public bool dead;

	public GameObject targetPlayer;

	public GameObject p1;

	public GameObject p2;

	public GameObject p3;

	public GameObject p4;

	/// <summary>
	/// Slot number 1 to 4 drawn by findTarget.
	/// </summary>
	public float randomTarget;

	public double speed;

	public double rotationSpeed;

	/// <summary>
	/// Eased each player frame toward 0.33 while a bumper is held and toward 0.25 otherwise; the
	/// roll's extra forward push is a fraction of it.
	/// </summary>
	public double walkSpeed;

	public Animator anim;

	public GameObject MainCamera;

	public GameObject World;

	/// <summary>
	/// Gates the bot branch of Update; Start sets it after three seconds, or Update sets it once
	/// the NetworkManager reports started.
	/// </summary>
	public bool on;

	/// <summary>
	/// True for the 0.5 s of a Roll; other fighters' collision handlers check it to decide whether
	/// this fighter is striking.
	/// </summary>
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

	/// <summary>
	/// Latch so a negative DX fires only one dodge for the life of the object.
	/// </summary>
	private bool dPressed;

	/// <summary>
	/// True for 1.2 s after a dodge, during which Dodge ignores calls.
	/// </summary>
	public bool dodgeCoolDown;

	public GameObject dust;

	public float distFromGround;

	public GameObject wham;

	public GameObject kaBlam;

	public GameObject pow;

	public float max;

	/// <summary>
	/// Value fed to the animator's Speed parameter in the bot branch; the player branch sets it to
	/// 0, 5 or 1.7.
	/// </summary>
	public float speedAnimTime;

	/// <summary>
	/// Tag of the fighter that last knocked this one away; resetHitTimer empties it after 4 s only
	/// if resetting is true then.
	/// </summary>
	public string lastHit;

	public bool resetting;

	/// <summary>
	/// Allows one hit effect per contact; OnCollisionExit re-arms it 0.5 s after a fighter moves
	/// off.
	/// </summary>
	public bool showPow;

	public GameObject GM;

	public AudioSource punch;

	public AudioSource woosh;

	public bool tester;

	public KeyCode rightKey;

	public KeyCode leftKey;

	public KeyCode upKey;

	public KeyCode downKey;

	/// <summary>
	/// Yaw in degrees written to the rigidbody each player frame; each turn key changes it by 6 per
	/// frame.
	/// </summary>
	public float tehAngle;

	public KeyCode wKey;

	public KeyCode aKey;

	public KeyCode sKey;

	public KeyCode dKey;

	public KeyCode tKey;

	public KeyCode fKey;

	public KeyCode gKey;

	public KeyCode hKey;

	/// <summary>
	/// These four bindings are the ones Update reads; Start fills them from the per-player keys by
	/// tag, and player2 keeps whatever the inspector holds.
	/// </summary>
	public KeyCode upArrow;

	public KeyCode rightArrow;

	public KeyCode leftArrow;

	public KeyCode downArrow;

	public bool npc;

	public Array targetedPlayers;

	public GameObject lastTarget;

	/// <summary>
	/// Each bot frame sets the flag matching its own tag; when all four are true they are cleared
	/// together, and findTarget retries any slot whose flag is set.
	/// </summary>
	public bool targetedP1;

	public bool targetedP2;

	public bool targetedP3;

	public bool targetedP4;

	public DummyScript()
	{
		speed = 5.0;
		rotationSpeed = 200.0;
		walkSpeed = 0.2f;
		max = 1.6f;
		// Bots start animating at the 1.6 cap.
		speedAnimTime = max;
		lastHit = string.Empty;
		targetedPlayers = new Array();
	}

	public virtual IEnumerator Start()
	{
		// Global physics setting, so every fighter's Start writes the same value.
		Physics.minPenetrationForPenalty = 0.001f;
		anim = (Animator)gameObject.GetComponent(typeof(Animator));
		MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		World = GameObject.FindGameObjectWithTag("ground");
		yield return new WaitForSeconds(0.001f);
		if (gameObject.tag == "player1")
		{
			attackBlur = GameObject.FindGameObjectWithTag("p1Blur");
		}
		if (gameObject.tag == "player2")
		{
			attackBlur = GameObject.FindGameObjectWithTag("p2Blur");
		}
		if (gameObject.tag == "player3")
		{
			attackBlur = GameObject.FindGameObjectWithTag("p3Blur");
		}
		if (gameObject.tag == "player4")
		{
			attackBlur = GameObject.FindGameObjectWithTag("p4Blur");
		}
		GM = GameObject.FindGameObjectWithTag("GameManager");
		// Needs a tag from player1 to player4, otherwise attackBlur is still null here; the blur
		// starts fully transparent.
		Color blurColor = attackBlur.renderer.material.color;
		blurColor.a = 0f;
		attackBlur.renderer.material.color = blurColor;
		Component[] audioSources = GetComponents(typeof(AudioSource));
		// The first AudioSource on the object becomes the punch sound; woosh is not assigned here.
		punch = (AudioSource)audioSources[0];
		if (gameObject.tag == "player1")
		{
			upArrow = upKey;
			downArrow = KeyCode.Space;
			rightArrow = rightKey;
			leftArrow = leftKey;
		}
		if (gameObject.tag == "player4")
		{
			upArrow = wKey;
			downArrow = KeyCode.LeftShift;
			rightArrow = dKey;
			leftArrow = aKey;
		}
		if (gameObject.tag == "player3")
		{
			upArrow = tKey;
			downArrow = gKey;
			rightArrow = hKey;
			leftArrow = fKey;
		}
		if (npc)
		{
			StartCoroutine(findTarget());
			Debug.Log("finding target");
		}
		// Bots stay idle for these three seconds unless the network start sets on sooner.
		yield return new WaitForSeconds(3f);
		on = true;
	}

	public virtual void Update()
	{
		// GM and attackBlur are looked up after Start's first short wait; until then there is
		// nothing to run.
		if (GM == null)
		{
			return;
		}
		if (((NetworkManager)GM.GetComponent(typeof(NetworkManager))).started)
		{
			on = true;
		}
		if (!npc)
		{
			v *= -1f;
			speed = v * walkSpeed;
			if (Input.GetKey(upArrow))
			{
				rigidbody.MovePosition(rigidbody.position + transform.forward * 0.3f);
				anim.SetFloat("Speed", 1f);
				anim.SetFloat("Direction", 0f);
			}
			// The rotation is applied before the turn keys change tehAngle, so a turn shows up one
			// frame later.
			rigidbody.rotation = Quaternion.Euler(new Vector3(0f, tehAngle, 0f));
			if (Input.GetKey(rightArrow))
			{
				rigidbody.rotation = Quaternion.Euler(new Vector3(0f, tehAngle, 0f));
				tehAngle += 6f;
				Debug.Log("derp");
			}
			if (Input.GetKey(leftArrow))
			{
				rigidbody.rotation = Quaternion.Euler(new Vector3(0f, tehAngle, 0f));
				tehAngle -= 6f;
			}
			if (!Input.GetKey(upArrow))
			{
				speedAnimTime = 0f;
				anim.SetFloat("Speed", speedAnimTime);
			}
			// A Roll is asked for on every frame the key is held; one starts only when the last has
			// ended, so holding the key rolls again as soon as a roll ends.
			if (Input.GetKey(downArrow))
			{
				StartCoroutine(Roll());
			}
			if (rolling)
			{
				// Moves alpha a fifth of the way to 1 each frame: 0, 0.2, 0.36, 0.488.
				float alpha = attackBlur.renderer.material.color.a + (1f - attackBlur.renderer.material.color.a) / 5f;
				Color blurColor = attackBlur.renderer.material.color;
				blurColor.a = alpha;
				attackBlur.renderer.material.color = blurColor;
				// Extra forward step while rolling; at walkSpeed 0.25 it is about 0.083 per frame.
				rigidbody.MovePosition(rigidbody.position + transform.forward * (float)(walkSpeed / 3.0));
			}
			else
			{
				// Fades a third of the way to 0 each frame: 0.9, 0.6, 0.4.
				float alpha = attackBlur.renderer.material.color.a + (0f - attackBlur.renderer.material.color.a) / 3f;
				Color blurColor = attackBlur.renderer.material.color;
				blurColor.a = alpha;
				attackBlur.renderer.material.color = blurColor;
			}
			if (DX < 0f && !dPressed)
			{
				StartCoroutine(Dodge(new Vector3(10f, rigidbody.velocity.y, 0f)));
				dPressed = true;
			}
			// Fires when either right-stick axis is past 0.9 in either direction, for example h2 =
			// 1 and v2 = 0 gives velocity (10, y, 0); Dodge's cooldown limits this to one every
			// 1.2 s.
			if (h2 > 0.9 || v2 > 0.9 || v2 < -0.9 || !(h2 >= -0.9))
			{
				StartCoroutine(Dodge(new Vector3(h2 * 10f, rigidbody.velocity.y, v2 * -10f)));
			}
			if ((pressed_R1 || pressed_L1) && !rolling)
			{
				// One step from 0.25 gives 0.25 + 0.08 / 3, about 0.277.
				walkSpeed += (0.33f - walkSpeed) / 3.0;
				speedAnimTime = 5f;
			}
			if (!pressed_R1 && !pressed_L1 && !rolling)
			{
				walkSpeed += (0.25 - walkSpeed) / 3.0;
				speedAnimTime = 1.7f;
			}
			// Player fighters never reach the bot logic below.
			return;
		}
		if (on)
		{
			// The bot keeps facing its target only while above the -7.5 fall line.
			if (!(rigidbody.position.y <= -7.5))
			{
				transform.LookAt(targetPlayer.transform);
			}
			if (rigidbody.position.y < -7.5)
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
			// Fixed step toward the facing direction each frame, independent of walkSpeed.
			rigidbody.MovePosition(rigidbody.position + transform.forward * 0.18f);
			anim.SetFloat("Speed", speedAnimTime);
			anim.SetFloat("Direction", 0f);
			float distance = Vector3.Distance(rigidbody.position, targetPlayer.rigidbody.position);
			// While the target stays over 80 units away, each frame starts another search.
			if (distance > 80.0)
			{
				findNewTarget();
			}
			// Asked for every frame within 5 units; Roll ignores calls while a roll is running.
			if (distance < 5.0)
			{
				Debug.Log("KILL TEH TARGET!!");
				StartCoroutine(Roll());
			}
			if (rolling)
			{
				float alpha = attackBlur.renderer.material.color.a + (1f - attackBlur.renderer.material.color.a) / 5f;
				Color blurColor = attackBlur.renderer.material.color;
				blurColor.a = alpha;
				attackBlur.renderer.material.color = blurColor;
				rigidbody.MovePosition(rigidbody.position + transform.forward * (float)(walkSpeed / 9.0));
			}
			else
			{
				float alpha = attackBlur.renderer.material.color.a + (0f - attackBlur.renderer.material.color.a) / 3f;
				Color blurColor = attackBlur.renderer.material.color;
				blurColor.a = alpha;
				attackBlur.renderer.material.color = blurColor;
			}
			if (targetedP1 && targetedP2 && targetedP3 && targetedP4)
			{
				targetedP1 = false;
				targetedP2 = false;
				targetedP3 = false;
				targetedP4 = false;
			}
		}
	}

	public virtual IEnumerator Roll()
	{
		// A call while rolling does nothing, so an older roll's timer never cuts a newer one short.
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
	/// Replaces the whole velocity with dir; callers pass the current y so vertical motion is kept.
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

	public virtual IEnumerator OnCollisionEnter(Collision col)
	{
		// Only a touch from a rolling fighter counts as a hit, whatever this fighter is doing.
		if ((col.gameObject.tag == "player1" || col.gameObject.tag == "player2" || col.gameObject.tag == "player3" || col.gameObject.tag == "player4") && ((DummyScript)col.gameObject.GetComponent(typeof(DummyScript))).rolling)
		{
			audio.pitch = Random.Range(0.8f, 1.2f);
			punch.Play();
			// Each horizontal axis is pushed 7 away from the striker, for example striker x = 3
			// and own x = 1 gives -7; equal positions give +7, and y is then set to 9.
			if (col.gameObject.rigidbody.position.x > rigidbody.position.x)
			{
				Vector3 velocity = rigidbody.velocity;
				velocity.x = -7f;
				rigidbody.velocity = velocity;
			}
			else
			{
				Vector3 velocity = rigidbody.velocity;
				velocity.x = 7f;
				rigidbody.velocity = velocity;
			}
			if (col.gameObject.rigidbody.position.z > rigidbody.position.z)
			{
				Vector3 velocity = rigidbody.velocity;
				velocity.z = -7f;
				rigidbody.velocity = velocity;
			}
			else
			{
				Vector3 velocity = rigidbody.velocity;
				velocity.z = 7f;
				rigidbody.velocity = velocity;
			}
			Vector3 upVelocity = rigidbody.velocity;
			upVelocity.y = 9f;
			rigidbody.velocity = upVelocity;
			lastHitFrom(col.gameObject.tag);
			StartCoroutine(resetHitTimer());
			double scaleNum = Random.Range(1.5f, 2.5f);
			// The integer form of Random.Range excludes the upper bound, so this is 1, 2 or 3, and
			// one of the three effects is chosen.
			double randomEffect = Mathf.Round(Random.Range(1, 4));
			if (randomEffect == 1.0 && showPow)
			{
				// Each branch clears showPow, so one contact spawns at most one effect, grown over
				// 0.4 s to a random scale between 1.5 and 2.5.
				GameObject powInst = Object.Instantiate(pow, new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity) as GameObject;
				iTween.ScaleTo(powInst, new Vector3((float)scaleNum, (float)scaleNum, (float)scaleNum), 0.4f);
				showPow = false;
			}
			if (randomEffect == 2.0 && showPow)
			{
				GameObject whamInst = Object.Instantiate(wham, new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity) as GameObject;
				iTween.ScaleTo(whamInst, new Vector3((float)scaleNum, (float)scaleNum, (float)scaleNum), 0.4f);
				showPow = false;
			}
			if (randomEffect == 3.0 && showPow)
			{
				GameObject kaBlamInst = Object.Instantiate(kaBlam, new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity) as GameObject;
				iTween.ScaleTo(kaBlamInst, new Vector3((float)scaleNum, (float)scaleNum, (float)scaleNum), 0.4f);
				showPow = false;
			}
			// After 0.5 s both this fighter's and the striker's InAir flags are cleared.
			anim.SetBool("InAir", true);
			yield return new WaitForSeconds(0.5f);
			anim.SetBool("InAir", false);
			((Animator)col.gameObject.GetComponent(typeof(Animator))).SetBool("InAir", false);
		}
		// Reached for every collision, after the 0.5 s wait when the contact was a hit.
		if (col.gameObject.tag == "floor")
		{
			touchingGround = true;
			Debug.Log(touchingGround);
		}
	}

	public virtual IEnumerator OnCollisionExit(Collision col)
	{
		if (col.gameObject.tag == "floor")
		{
			touchingGround = false;
			Debug.Log(touchingGround);
		}
		if (col.gameObject.tag == "player1" || col.gameObject.tag == "player2" || col.gameObject.tag == "player3" || col.gameObject.tag == "player4")
		{
			// Waits before re-arming the hit effect so a contact that ends and starts again at
			// once does not spawn a second one.
			yield return new WaitForSeconds(0.5f);
			showPow = true;
		}
	}

	/// <summary>
	/// Called on each hit just before resetHitTimer starts, so resetting is false when that timer
	/// begins.
	/// </summary>
	public virtual void lastHitFrom(string player)
	{
		lastHit = player;
		stopReset();
	}

	/// <summary>
	/// Checks resetting only once, after 4 s, not during the wait.
	/// </summary>
	public virtual IEnumerator resetHitTimer()
	{
		yield return new WaitForSeconds(4f);
		if (resetting)
		{
			lastHit = string.Empty;
		}
	}

	public virtual void stopReset()
	{
		resetting = false;
	}

	public virtual IEnumerator findTarget()
	{
		// The integer Random.Range(1, 5) gives 1 to 4; all four players are looked up again on
		// each attempt.
		randomTarget = Mathf.Round(Random.Range(1, 5));
		p1 = GameObject.FindGameObjectWithTag("player1");
		p2 = GameObject.FindGameObjectWithTag("player2");
		p3 = GameObject.FindGameObjectWithTag("player3");
		p4 = GameObject.FindGameObjectWithTag("player4");
		if (randomTarget == 1.0)
		{
			// A slot is retried after 0.3 s if it is already targeted, missing, or this fighter's
			// own tag; any other becomes the target.
			if (!targetedP1 && (p1 == null || p1.gameObject.tag == gameObject.tag || targetedP1))
			{
				yield return new WaitForSeconds(0.3f);
				// Each retry starts a new findTarget through findNewTarget and draws a new slot,
				// so retries repeat every 0.3 s until an allowed slot is drawn.
				findNewTarget();
			}
			else if (!targetedP1)
			{
				targetPlayer = p1;
			}
			// Skipped when the slot was just taken, since the first test needs the flag to be
			// false.
			if (targetedP1)
			{
				yield return new WaitForSeconds(0.3f);
				findNewTarget();
			}
		}
		if (randomTarget == 2.0)
		{
			if (!targetedP2 && (p2 == null || p2.gameObject.tag == gameObject.tag || targetedP2))
			{
				yield return new WaitForSeconds(0.3f);
				findNewTarget();
			}
			else if (!targetedP2)
			{
				targetPlayer = p2;
			}
			if (targetedP2)
			{
				yield return new WaitForSeconds(0.3f);
				findNewTarget();
			}
		}
		if (randomTarget == 3.0)
		{
			if (!targetedP3 && (p3 == null || p3.gameObject.tag == gameObject.tag || targetedP3))
			{
				yield return new WaitForSeconds(0.3f);
				findNewTarget();
			}
			else if (!targetedP3)
			{
				targetPlayer = p3;
			}
			if (targetedP3)
			{
				yield return new WaitForSeconds(0.3f);
				findNewTarget();
			}
		}
		if (randomTarget == 4.0)
		{
			if (!targetedP4 && (p4 == null || p4.gameObject.tag == gameObject.tag || targetedP4))
			{
				yield return new WaitForSeconds(0.3f);
				findNewTarget();
			}
			else if (!targetedP4)
			{
				targetPlayer = p4;
			}
			if (targetedP4)
			{
				yield return new WaitForSeconds(0.3f);
				findNewTarget();
			}
		}
	}

	/// <summary>
	/// Also called from Update when the target is more than 80 units away; each call runs a
	/// separate search coroutine.
	/// </summary>
	public virtual void findNewTarget()
	{
		StartCoroutine(findTarget());
	}
}
