using UnityEngine;

public class CameraScript : MonoBehaviour {

	public GameObject player1;
	public GameObject player2;
	public GameObject player3;
	public GameObject player4;
	public GameObject ground;
	public GameObject playCam;
	public static double playerAmount;
		
	public float deadZone=0.15f;
	public float speed=1.5f;
	
	void Start (){
		ground = GameObject.FindGameObjectWithTag("ground"); //This finds the ground.
		playCam = GameObject.FindGameObjectWithTag("playCam"); //This finds the play camera.
	}

	/// <summary>
	/// Looked up every frame so players who appear or leave mid-game are tracked; a missing tag
	/// leaves that field null.
	/// </summary>
	void Update () {
		player1 = GameObject.FindGameObjectWithTag("player1"); //This finds player 1.
		player2 = GameObject.FindGameObjectWithTag("player2"); //This finds player 2.
		player3 = GameObject.FindGameObjectWithTag("player3"); //This finds player 3.
		player4 = GameObject.FindGameObjectWithTag("player4"); //This finds player 4.
	}
	/// <summary>
	/// Each call lowers offsetZ by one, with no lower bound.
	/// </summary>
	public void ZoomOut(){
		offsetZ -= 1;
	}
	public float offsetZ;
	
}
