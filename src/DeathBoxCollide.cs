/*
 * Handles players leaving the arena, either by touching this object or, in Update, by dropping
 * below y = -7. Both paths first lower NetworkManager.playerAmount by one. They then credit the
 * player named in the victim's PlayerScript.lastHit, through the GameManager's ScoreFor message
 * and that player's plusScore. Outside tournament mode the victim is marked dead, pushed to x =
 * 1000 and reported to the DeathText object. In tournament mode it is parked far away, put back on
 * its own spawn point after 1.5 seconds, and three spawnBurst effects appear there.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class DeathBoxCollide : MonoBehaviour {
	
	/// <summary>
	/// Found by tag in Start, so any value set in the inspector is replaced. It receives the
	/// PlayerDied message when a player is out of a non-tournament match.
	/// </summary>
	public GameObject DeathText;
	/// <summary>
	/// Also replaced in Start. It gets the ScoreFor message and must carry a NetworkManager
	/// component, whose tournamentMode picks how a lost player is handled.
	/// </summary>
	public GameObject GM;
	/// <summary>
	/// Spawn points are not assigned in this code. Each player's tournament respawn reads only its
	/// own point, for example player3 goes back to p3Spawn.
	/// </summary>
	public GameObject p1Spawn;
	public GameObject p2Spawn;
	public GameObject p3Spawn;
	public GameObject p4Spawn;

	/// <summary>
	/// Refreshed by tag at the start of Update; only that method reads them.
	/// </summary>
	public GameObject p1;
	public GameObject p2;
	public GameObject p3;
	public GameObject p4;
	/// <summary>
	/// Prefab instantiated three times, 0.05 seconds apart, one unit above the spawn point when a
	/// player respawns in tournament mode.
	/// </summary>
	public GameObject spawnBurst;
	/// <summary>
	/// When true, ScoreFor is sent even if lastHit is empty, and plusScore is never called, so only
	/// the GameManager sees the score.
	/// </summary>
	public bool testing;

	public void  Start (){
		// Start runs before any collision or Update here, so GM and DeathText are set before the
		// handlers below send messages to them.
		DeathText = GameObject.FindGameObjectWithTag("DeathText");
		GM = GameObject.FindGameObjectWithTag("GameManager");
	}
	
	/// <summary>
	/// Returning IEnumerator lets Unity run this collision message as a coroutine, so the
	/// tournament respawn can wait across frames. The four tag checks are separate ifs, but a
	/// GameObject has one tag, so at most one branch runs. An object with any other tag is ignored.
	/// Unlike the fall check in Update, this path does not read the dead flag before counting.
	/// </summary>
	public IEnumerator OnCollisionEnter (Collision col) {
		if (col.gameObject.tag == "player1"){
			// Static count shared with NetworkManager; for example, with 4 players in, this
			// contact leaves 3. It drops before any scoring or removal, in both modes.
			NetworkManager.playerAmount -= 1;
			
			if(testing)
				GM.SendMessage("ScoreFor", col.gameObject.GetComponent<PlayerScript>().lastHit);
			else if(col.gameObject.GetComponent<PlayerScript>().lastHit != ""){
				GM.SendMessage("ScoreFor", col.gameObject.GetComponent<PlayerScript>().lastHit);
				// lastHit is used as a tag here. It must match the tag of an object in the scene
				// that has a PlayerScript; a player that nobody hit has none and scores nobody.
				GameObject.FindGameObjectWithTag(col.gameObject.GetComponent<PlayerScript>().lastHit).GetComponent<PlayerScript>().plusScore();
			}
			// Non-tournament branch: the player stays out. Only x changes, so y keeps its value,
			// and the dead flag set first is what keeps Update from counting this player again
			// once it is below -7.
			if(!GM.GetComponent<NetworkManager>().tournamentMode){
				col.gameObject.GetComponent<PlayerScript>().dead = true;
				Vector3 pos = col.gameObject.rigidbody.position;
				pos.x = 1000;
				col.gameObject.rigidbody.position = pos;
				// The victim's own tag, such as player1, is the argument DeathText receives.
				DeathText.SendMessage("PlayerDied", col.gameObject.tag);
			}else{
				
				// Moving the Transform to y = 1000 lifts the player far above the -7 fall line
				// during the 1.5 second wait. dead is not set, so the player is still in play once
				// the rigidbody is put back on p1Spawn.
				col.gameObject.transform.position = new Vector3(1000,1000,1000);
				yield return new WaitForSeconds(1.5f);
				col.gameObject.rigidbody.position = p1Spawn.transform.position;
				// The burst sits one unit above the spawn: a spawn at (2, 0, -3) gives (2, 1, -3).
				// The three copies are spaced by the two 0.05 second waits.
				Instantiate(spawnBurst, new Vector3(p1Spawn.transform.position.x,p1Spawn.transform.position.y+1,p1Spawn.transform.position.z),  Quaternion.identity);
				yield return new WaitForSeconds (.05f);
				Instantiate(spawnBurst, new Vector3(p1Spawn.transform.position.x,p1Spawn.transform.position.y+1,p1Spawn.transform.position.z),  Quaternion.identity);
				yield return new WaitForSeconds (.05f);
				Instantiate(spawnBurst, new Vector3(p1Spawn.transform.position.x,p1Spawn.transform.position.y+1,p1Spawn.transform.position.z),  Quaternion.identity);
			}
		}
		// Same steps as the player1 branch, with p2Spawn as the respawn point.
		if (col.gameObject.tag == "player2"){
			NetworkManager.playerAmount -= 1;
			
			if(testing)
				GM.SendMessage("ScoreFor", col.gameObject.GetComponent<PlayerScript>().lastHit);
			else if(col.gameObject.GetComponent<PlayerScript>().lastHit != ""){
				GM.SendMessage("ScoreFor", col.gameObject.GetComponent<PlayerScript>().lastHit);
				GameObject.FindGameObjectWithTag(col.gameObject.GetComponent<PlayerScript>().lastHit).GetComponent<PlayerScript>().plusScore();
			}
			if(!GM.GetComponent<NetworkManager>().tournamentMode){
				col.gameObject.GetComponent<PlayerScript>().dead = true;
				Vector3 pos = col.gameObject.rigidbody.position;
				pos.x = 1000;
				col.gameObject.rigidbody.position = pos;
				DeathText.SendMessage("PlayerDied", col.gameObject.tag);
			}else{
				
				col.gameObject.transform.position = new Vector3(1000,1000,1000);
				yield return new WaitForSeconds(1.5f);
				col.gameObject.rigidbody.position = p2Spawn.transform.position;
				Instantiate(spawnBurst, new Vector3(p2Spawn.transform.position.x,p2Spawn.transform.position.y+1,p2Spawn.transform.position.z),  Quaternion.identity);
				yield return new WaitForSeconds (.05f);
				Instantiate(spawnBurst, new Vector3(p2Spawn.transform.position.x,p2Spawn.transform.position.y+1,p2Spawn.transform.position.z),  Quaternion.identity);
				yield return new WaitForSeconds (.05f);
				Instantiate(spawnBurst, new Vector3(p2Spawn.transform.position.x,p2Spawn.transform.position.y+1,p2Spawn.transform.position.z),  Quaternion.identity);
			}
		}
		// Same steps again, with p3Spawn as the respawn point.
		if (col.gameObject.tag == "player3"){
			NetworkManager.playerAmount -= 1;
			
			if(testing)
				GM.SendMessage("ScoreFor", col.gameObject.GetComponent<PlayerScript>().lastHit);
			else if(col.gameObject.GetComponent<PlayerScript>().lastHit != ""){
				GM.SendMessage("ScoreFor", col.gameObject.GetComponent<PlayerScript>().lastHit);
				GameObject.FindGameObjectWithTag(col.gameObject.GetComponent<PlayerScript>().lastHit).GetComponent<PlayerScript>().plusScore();
			}
			if(!GM.GetComponent<NetworkManager>().tournamentMode){
				col.gameObject.GetComponent<PlayerScript>().dead = true;
				Vector3 pos = col.gameObject.rigidbody.position;
				pos.x = 1000;
				col.gameObject.rigidbody.position = pos;
				DeathText.SendMessage("PlayerDied", col.gameObject.tag);
			}else{
				
				col.gameObject.transform.position = new Vector3(1000,1000,1000);
				yield return new WaitForSeconds(1.5f);
				col.gameObject.rigidbody.position = p3Spawn.transform.position;
				Instantiate(spawnBurst, new Vector3(p3Spawn.transform.position.x,p3Spawn.transform.position.y+1,p3Spawn.transform.position.z),  Quaternion.identity);
				yield return new WaitForSeconds (.05f);
				Instantiate(spawnBurst, new Vector3(p3Spawn.transform.position.x,p3Spawn.transform.position.y+1,p3Spawn.transform.position.z),  Quaternion.identity);
				yield return new WaitForSeconds (.05f);
				Instantiate(spawnBurst, new Vector3(p3Spawn.transform.position.x,p3Spawn.transform.position.y+1,p3Spawn.transform.position.z),  Quaternion.identity);
			}
		}
		// Same steps again, with p4Spawn as the respawn point.
		if (col.gameObject.tag == "player4"){
			NetworkManager.playerAmount -= 1;
			
			if(testing)
				GM.SendMessage("ScoreFor", col.gameObject.GetComponent<PlayerScript>().lastHit);
			else if(col.gameObject.GetComponent<PlayerScript>().lastHit != ""){
				GM.SendMessage("ScoreFor", col.gameObject.GetComponent<PlayerScript>().lastHit);
				GameObject.FindGameObjectWithTag(col.gameObject.GetComponent<PlayerScript>().lastHit).GetComponent<PlayerScript>().plusScore();
			}
			if(!GM.GetComponent<NetworkManager>().tournamentMode){
				col.gameObject.GetComponent<PlayerScript>().dead = true;
				Vector3 pos = col.gameObject.rigidbody.position;
				pos.x = 1000;
				col.gameObject.rigidbody.position = pos;
				DeathText.SendMessage("PlayerDied", col.gameObject.tag);
			}else{
				
				col.gameObject.transform.position = new Vector3(1000,1000,1000);
				yield return new WaitForSeconds(1.5f);
				col.gameObject.rigidbody.position = p4Spawn.transform.position;
				Instantiate(spawnBurst, new Vector3(p4Spawn.transform.position.x,p4Spawn.transform.position.y+1,p4Spawn.transform.position.z),  Quaternion.identity);
				yield return new WaitForSeconds (.05f);
				Instantiate(spawnBurst, new Vector3(p4Spawn.transform.position.x,p4Spawn.transform.position.y+1,p4Spawn.transform.position.z),  Quaternion.identity);
				yield return new WaitForSeconds (.05f);
				Instantiate(spawnBurst, new Vector3(p4Spawn.transform.position.x,p4Spawn.transform.position.y+1,p4Spawn.transform.position.z),  Quaternion.identity);
			}
		}
	}
	
	/// <summary>
	/// Declared as IEnumerator so its tournament branches can yield. The four players are tested
	/// one after another with the same fall rule, and each match runs the full scoring and removal
	/// sequence.
	/// </summary>
	public IEnumerator Update (){
		// FindGameObjectWithTag returns null when no object has the tag. The tests below read
		// rigidbody on all four, so an object tagged with each of player1 to player4 must be in
		// the scene.
		p1 = GameObject.FindGameObjectWithTag("player1");
		p2 = GameObject.FindGameObjectWithTag("player2");
		p3 = GameObject.FindGameObjectWithTag("player3");
		p4 = GameObject.FindGameObjectWithTag("player4");
		// Dropping below y = -7 counts as falling off the stage. A player already out stays below
		// it and is not counted again. The same scoring and removal steps as in the collision
		// handler follow, using p1Spawn for this player.
		if (p1.rigidbody.position.y < -7 && !p1.GetComponent<PlayerScript>().dead){
			NetworkManager.playerAmount -= 1;
			
			if(testing)
				GM.SendMessage("ScoreFor", p1.GetComponent<PlayerScript>().lastHit);
			else if(p1.GetComponent<PlayerScript>().lastHit != ""){
				GM.SendMessage("ScoreFor", p1.GetComponent<PlayerScript>().lastHit);
				// Credit goes to whatever object carries the tag stored in lastHit, which must
				// have a PlayerScript.
				GameObject.FindGameObjectWithTag(p1.GetComponent<PlayerScript>().lastHit).GetComponent<PlayerScript>().plusScore();
			}
			if(!GM.GetComponent<NetworkManager>().tournamentMode){
				p1.GetComponent<PlayerScript>().dead = true;
				Vector3 pos = p1.rigidbody.position;
				pos.x = 1000;
				p1.rigidbody.position = pos;
				// Marking dead before this message means a later pass sees the player as already
				// counted, even though it remains below -7.
				DeathText.SendMessage("PlayerDied", p1.tag);
			}
			else{
				// The y of 1000 keeps the fall test false while the player waits. dead stays
				// false, so a later fall after respawn is counted again.
				p1.transform.position = new Vector3(1000,1000,1000);
				yield return new WaitForSeconds(1.5f);
				// The rigidbody, not the Transform, is placed on the spawn point after the wait,
				// as in the collision handler.
				p1.rigidbody.position = p1Spawn.transform.position;
				Instantiate(spawnBurst, new Vector3(p1Spawn.transform.position.x,p1Spawn.transform.position.y+1,p1Spawn.transform.position.z),  Quaternion.identity);
				yield return new WaitForSeconds (.05f);
				Instantiate(spawnBurst, new Vector3(p1Spawn.transform.position.x,p1Spawn.transform.position.y+1,p1Spawn.transform.position.z),  Quaternion.identity);
				yield return new WaitForSeconds (.05f);
				Instantiate(spawnBurst, new Vector3(p1Spawn.transform.position.x,p1Spawn.transform.position.y+1,p1Spawn.transform.position.z),  Quaternion.identity);
			}
		}
		// Same fall test and steps for player2, with p2Spawn as the respawn point.
		if (p2.rigidbody.position.y < -7 && !p2.GetComponent<PlayerScript>().dead){
			NetworkManager.playerAmount -= 1;
			
			if(testing)
				GM.SendMessage("ScoreFor", p2.GetComponent<PlayerScript>().lastHit);
			else if(p2.GetComponent<PlayerScript>().lastHit != ""){
				GM.SendMessage("ScoreFor", p2.GetComponent<PlayerScript>().lastHit);
				GameObject.FindGameObjectWithTag(p2.GetComponent<PlayerScript>().lastHit).GetComponent<PlayerScript>().plusScore();
			}
			if(!GM.GetComponent<NetworkManager>().tournamentMode){
				p2.GetComponent<PlayerScript>().dead = true;
				Vector3 pos = p2.rigidbody.position;
				pos.x = 1000;
				p2.rigidbody.position = pos;
				DeathText.SendMessage("PlayerDied", p2.tag);
			}else{
				
				p2.transform.position = new Vector3(1000,1000,1000);
				yield return new WaitForSeconds(1.5f);
				p2.rigidbody.position = p2Spawn.transform.position;
				Instantiate(spawnBurst, new Vector3(p2Spawn.transform.position.x,p2Spawn.transform.position.y+1,p2Spawn.transform.position.z),  Quaternion.identity);
				yield return new WaitForSeconds (.05f);
				Instantiate(spawnBurst, new Vector3(p2Spawn.transform.position.x,p2Spawn.transform.position.y+1,p2Spawn.transform.position.z),  Quaternion.identity);
				yield return new WaitForSeconds (.05f);
				Instantiate(spawnBurst, new Vector3(p2Spawn.transform.position.x,p2Spawn.transform.position.y+1,p2Spawn.transform.position.z),  Quaternion.identity);
			}
		}
		// Same fall test and steps for player3, with p3Spawn as the respawn point.
		if (p3.rigidbody.position.y < -7 && !p3.GetComponent<PlayerScript>().dead){
			NetworkManager.playerAmount -= 1;
			
			if(testing)
				GM.SendMessage("ScoreFor", p3.GetComponent<PlayerScript>().lastHit);
			else if(p3.GetComponent<PlayerScript>().lastHit != ""){
				GM.SendMessage("ScoreFor", p3.GetComponent<PlayerScript>().lastHit);
				GameObject.FindGameObjectWithTag(p3.GetComponent<PlayerScript>().lastHit).GetComponent<PlayerScript>().plusScore();
			}
			if(!GM.GetComponent<NetworkManager>().tournamentMode){
				p3.GetComponent<PlayerScript>().dead = true;
				Vector3 pos = p3.rigidbody.position;
				pos.x = 1000;
				p3.rigidbody.position = pos;
				DeathText.SendMessage("PlayerDied", p3.tag);
			}else{
				
				p3.transform.position = new Vector3(1000,1000,1000);
				yield return new WaitForSeconds(1.5f);
				p3.rigidbody.position = p3Spawn.transform.position;
				Instantiate(spawnBurst, new Vector3(p3Spawn.transform.position.x,p3Spawn.transform.position.y+1,p3Spawn.transform.position.z),  Quaternion.identity);
				yield return new WaitForSeconds (.05f);
				Instantiate(spawnBurst, new Vector3(p3Spawn.transform.position.x,p3Spawn.transform.position.y+1,p3Spawn.transform.position.z),  Quaternion.identity);
				yield return new WaitForSeconds (.05f);
				Instantiate(spawnBurst, new Vector3(p3Spawn.transform.position.x,p3Spawn.transform.position.y+1,p3Spawn.transform.position.z),  Quaternion.identity);
			}
		}
		// Same fall test and steps for player4, with p4Spawn as the respawn point.
		if (p4.rigidbody.position.y < -7 && !p4.GetComponent<PlayerScript>().dead){
			NetworkManager.playerAmount -= 1;
			
			if(testing)
				GM.SendMessage("ScoreFor", p4.GetComponent<PlayerScript>().lastHit);
			else if(p4.GetComponent<PlayerScript>().lastHit != ""){
				GM.SendMessage("ScoreFor", p4.GetComponent<PlayerScript>().lastHit);
				GameObject.FindGameObjectWithTag(p4.GetComponent<PlayerScript>().lastHit).GetComponent<PlayerScript>().plusScore();
			}
			if(!GM.GetComponent<NetworkManager>().tournamentMode){
				p4.GetComponent<PlayerScript>().dead = true;
				Vector3 pos = p4.rigidbody.position;
				pos.x = 1000;
				p4.rigidbody.position = pos;
				DeathText.SendMessage("PlayerDied", p4.tag);
			}else{
				
				p4.transform.position = new Vector3(1000,1000,1000);
				yield return new WaitForSeconds(1.5f);
				// After this the player is back in play at p4Spawn, and the bursts that follow
				// only add effects.
				p4.rigidbody.position = p4Spawn.transform.position;
				Instantiate(spawnBurst, new Vector3(p4Spawn.transform.position.x,p4Spawn.transform.position.y+1,p4Spawn.transform.position.z),  Quaternion.identity);
				yield return new WaitForSeconds (.05f);
				Instantiate(spawnBurst, new Vector3(p4Spawn.transform.position.x,p4Spawn.transform.position.y+1,p4Spawn.transform.position.z),  Quaternion.identity);
				yield return new WaitForSeconds (.05f);
				Instantiate(spawnBurst, new Vector3(p4Spawn.transform.position.x,p4Spawn.transform.position.y+1,p4Spawn.transform.position.z),  Quaternion.identity);
			}
		}
	}
}
