/*
 * Runs the menu, player setup, pause and match flow of a four-player local game from one per-frame
 * Update. Each frame it polls four controllers, then works through a chain of state flags. The
 * selected field picks a menu entry, and versusSetup, atHTP or mapSetup moves the camera to that
 * screen. SpawnAllPlayers fills the four slots, and inGame, started and paused govern play. Static
 * fields such as inGame, playerAmount and GameOver are shared with other scripts. Starting a match
 * needs SpawnAllPlayers before countDown, which looks the fighters up by tag, and inGame set
 * before timeLoop, which ticks only while inGame holds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NetworkManager : MonoBehaviour {
	
////////////////////////////////////////////////INPUT///////////////////////////////////////////////

	public KeyCode downKey;
	public KeyCode upKey;
	public bool downPressed = false;
	public bool upPressed = false;
	public bool oPressed = false;
	public bool yPressed = false;
	/// <summary>
	/// Menu cursor read in Update: 0 opens versus setup, 1 opens tournament setup and 2 opens
	/// how-to-play. Update clamps it to 0..2 each frame.
	/// </summary>
	public double selected = 0;
	
	public double p1selected = 0;
	public double p2selected = 0;
	
	public bool p1Chosen = false;
	public bool p2Chosen = false;
	public bool p3Chosen = false;
	public bool p4Chosen = false;
	
	/// <summary>
	/// Count of controllers that readied in setup. Each ready adds one and each unready takes one
	/// away, and SpawnAllPlayers spawns only when it is 1, 2, 3 or 4.
	/// </summary>
	public static double playersToSpawn = 0;
	public static bool inGame = false;
	
	public bool testing = false;
	
	public GameObject versusGameBtn;
	public GameObject survivalGameBtn;
	
	public static bool versusSetup = false;
	/// <summary>
	/// Number of fighters spawned so far. SpawnPlayer uses it to pick the next slot and tag,
	/// quitting a match sets it to 0, and outside tournaments a value below 2 during play starts
	/// the win text.
	/// </summary>
	public static double playerAmount = 0;
	
	public GameObject MainCamera;
	
	public GameObject KnightChar;
	public GameObject TreeChar;
	public GameObject MummyChar;
	public GameObject RobotChar;
	
	public GameObject knightHolder;
	public GameObject treeHolder;
	public GameObject mummyHolder;
	public GameObject astroHolder;
	
	/// <summary>
	/// Active spawn points read by SpawnPlayer; choosing a map copies one of the two sets below
	/// into them.
	/// </summary>
	public GameObject P1spawn;
	public GameObject P2spawn;
	public GameObject P3spawn;
	public GameObject P4spawn;
	
	//ISLAND MAP//
	public GameObject P1spawn1;
	public GameObject P2spawn1;
	public GameObject P3spawn1;
	public GameObject P4spawn1;
	
	//SPACE MAP//
	public GameObject P1spawn2;
	public GameObject P2spawn2;
	public GameObject P3spawn2;
	public GameObject P4spawn2;
	
	public GameObject pressOp1;
	public GameObject pressOp2;
	public GameObject pressOp3;
	public GameObject pressOp4;
	
	public GameObject Op1;
	public GameObject Op2;
	public GameObject Op3;
	public GameObject Op4;
	

	
	public static bool GameOver = false;
	
	/// <summary>
	/// Set only inside SpawnPlayer, to keep one call from spawning more than one fighter.
	/// </summary>
	public bool spawning = false;
	
	public GameObject versusSetupCam;
	public GameObject playCam;
	
	public GameObject textThing;
	
	public static bool p1Detected = false;
	public static bool p2Detected = false;
	public static bool p3Detected = false;
	public static bool p4Detected = false;
	
	public GameObject p1Score;
	public GameObject p2Score;
	public GameObject p3Score;
	public GameObject p4Score;
	
	public GameObject p1ScoreText;
	public GameObject p2ScoreText;
	public GameObject p3ScoreText;
	public GameObject p4ScoreText;
	
	public double player1Score = 0;
	public double player2Score = 0;
	public double player3Score = 0;
	public double player4Score = 0;
	
	/// <summary>
	/// The first player whose score reaches this is announced; with 3, the third point ScoreFor
	/// gives a player decides the tournament.
	/// </summary>
	public double winScore = 3;
	
	/// <summary>
	/// Seconds counted by timeUp since the match began. Quitting sets it to 0, which also makes any
	/// pending tick end its chain.
	/// </summary>
	public double timePlayed = 0;
	
	public static string p1Uses = "";
	public static string p2Uses = "";
	public static string p3Uses = "";
	public static string p4Uses = "";
	
	public GameObject DT;
	/// <summary>
	/// True during a tournament match; ScoreFor counts points only then, and it also keeps the
	/// versus win text from starting.
	/// </summary>
	public bool tournamentMode = false;
	
	public bool tournamentSetup = false;
	public GameObject tournamentBtn;
	
	public GameObject versBtn;
	public GameObject versBtn_on;
	public GameObject survBtn;
	public GameObject survBtn_on;
	public GameObject tournBtn;
	public GameObject tournBtn_on;
	
	/// <summary>
	/// Keeps the tournament winner message to one per match; quitting clears it.
	/// </summary>
	public bool shownWinner = false;
	
	public GameObject UFOmap;
	public GameObject islandMap;
	public GameObject sun;
	public GameObject spaceLight;
	public GameObject mapCam;
	
	public Material sunny;
	public Material space;
	
	/// <summary>
	/// Map choice on the map screen: 0 selects the first spawn set and the island, 1 the second set
	/// and the space map.
	/// </summary>
	public double selectedMap = 0;
	public bool mapSetup = false;
	
	public GameObject selector1;
	public GameObject selector2;
	
	public GameObject spaceBG;
	
	public GameObject world;
	
	//COUNTDOWN//
	public GameObject no3;
	public GameObject no2;
	public GameObject no1;
	public GameObject go;
	
	/// <summary>
	/// Set when countDown finishes; Update allows pausing only after that.
	/// </summary>
	public bool started = false;
/////////////////////////////////////////////CONTROLLER INIT////////////////////////////////////////
	//PLAYER ONE//
	public bool pressed_O;
	public bool pressed_U;
	public bool pressed_Y;
	public bool pressed_A;
	
	public bool pressed_X;
	public bool pressed_SQ;
	public bool pressed_TRI;
	public bool pressed_CI;
	
	public bool pressed_PS;
	
	public float LS_Y1;
	public float LS_X1;
	public Vector2 leftStickInput;

	//PLAYER TWO//
	public bool pressed_O2;
	public bool pressed_U2;
	public bool pressed_Y2;
	public bool pressed_A2;
	
	public bool pressed_X2;
	public bool pressed_SQ2;
	public bool pressed_TRI2;
	public bool pressed_CI2;
	
	public float LS_Y2;
	public float LS_X2;
	public Vector2 leftStickInput2;
	
	//PLAYER THREE//
	public bool pressed_O3;
	public bool pressed_U3;
	public bool pressed_Y3;
	public bool pressed_A3;
	
	public bool pressed_X3;
	public bool pressed_SQ3;
	public bool pressed_TRI3;
	public bool pressed_CI3;
	
	public float LS_Y3;
	public float LS_X3;
	public Vector2 leftStickInput3;
	
	//PLAYER FOUR//
	public bool pressed_O4;
	public bool pressed_U4;
	public bool pressed_Y4;
	public bool pressed_A4;
	
	public bool pressed_X4;
	public bool pressed_SQ4;
	public bool pressed_TRI4;
	public bool pressed_CI4;
	
	public float LS_Y4;
	public float LS_X4;
	public Vector2 leftStickInput4;
	
	/// <summary>
	/// Keeps the versus win text to one start per match; a versus start clears it.
	/// </summary>
	public static bool shownTehWinneh = false;
	public GameObject returnText;
	public bool paused = false;

	public GameObject originalWorld;
	
	public GameObject htp;
	public GameObject htp_on;
	
	public bool atHTP = false;
	public GameObject HTPcam;
	
	public GameObject pauseBG;

/////////////////////////////////////////END CONTROLLER INIT////////////////////////////////////////
	
	void Start () 
	{
		// Looks up the cameras, text object and knight holder by tag. In testing mode the match
		// flag is set and the timer started at once, without setup or spawning.
		MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		versusSetupCam = GameObject.FindGameObjectWithTag("versusSetUpCam");
		textThing = GameObject.FindGameObjectWithTag("textThing");
		
		knightHolder = GameObject.FindGameObjectWithTag("knightHolder");
		
		if (testing)
		{
			inGame = true;
			timeLoop();
		}
	}
	
	void Update ()
	{
		// Copies the shared fighter count into CameraScript at the start of every frame.
		CameraScript.playerAmount = playerAmount;
		/////////////////////////////////////////////CONTROLLER UPDATE////////////////////////////////////////
		
		//PLAYER ONE//
		pressed_O = OuyaSDK.OuyaInput.GetButton(0,OuyaSDK.OuyaController.BUTTON_O);
		pressed_U = OuyaSDK.OuyaInput.GetButton(0,OuyaSDK.OuyaController.BUTTON_U);
		pressed_Y = OuyaSDK.OuyaInput.GetButton(0,OuyaSDK.OuyaController.BUTTON_Y);
		pressed_A = OuyaSDK.OuyaInput.GetButton(0,OuyaSDK.OuyaController.BUTTON_A);

		//PLAYER TWO//
		pressed_O2 = OuyaSDK.OuyaInput.GetButton(1,OuyaSDK.OuyaController.BUTTON_O);
		pressed_U2 = OuyaSDK.OuyaInput.GetButton(1,OuyaSDK.OuyaController.BUTTON_U);
		pressed_Y2 = OuyaSDK.OuyaInput.GetButton(1,OuyaSDK.OuyaController.BUTTON_Y);
		pressed_A2 = OuyaSDK.OuyaInput.GetButton(1,OuyaSDK.OuyaController.BUTTON_A);
		
		//PLAYER THREE//
		pressed_O3 = OuyaSDK.OuyaInput.GetButton(2,OuyaSDK.OuyaController.BUTTON_O);
		pressed_U3 = OuyaSDK.OuyaInput.GetButton(2,OuyaSDK.OuyaController.BUTTON_U);
		pressed_Y3 = OuyaSDK.OuyaInput.GetButton(2,OuyaSDK.OuyaController.BUTTON_Y);
		pressed_A3 = OuyaSDK.OuyaInput.GetButton(2,OuyaSDK.OuyaController.BUTTON_A);
		
		//PLAYER FOUR//
		pressed_O4 = OuyaSDK.OuyaInput.GetButton(3,OuyaSDK.OuyaController.BUTTON_O);
		pressed_U4 = OuyaSDK.OuyaInput.GetButton(3,OuyaSDK.OuyaController.BUTTON_U);
		pressed_Y4 = OuyaSDK.OuyaInput.GetButton(3,OuyaSDK.OuyaController.BUTTON_Y);
		pressed_A4 = OuyaSDK.OuyaInput.GetButton(3,OuyaSDK.OuyaController.BUTTON_A);

		//PLAYER ONE//
		//LEFT STICK//
		LS_Y1 = OuyaSDK.OuyaInput.GetAxisRaw(0,OuyaSDK.OuyaController.AXIS_LS_Y);
		LS_X1 = OuyaSDK.OuyaInput.GetAxisRaw(0,OuyaSDK.OuyaController.AXIS_LS_X);
		leftStickInput = new Vector2(LS_X1,-LS_Y1);

		//PLAYER TWO//
		//LEFT STICK//
		LS_Y2 = OuyaSDK.OuyaInput.GetAxisRaw(1,OuyaSDK.OuyaController.AXIS_LS_Y);
		LS_X2 = OuyaSDK.OuyaInput.GetAxisRaw(1,OuyaSDK.OuyaController.AXIS_LS_X);
		leftStickInput2 = new Vector2(LS_X2,-LS_Y2);
		
		//PLAYER THREE//
		//LEFT STICK//
		LS_Y3 = OuyaSDK.OuyaInput.GetAxisRaw(2,OuyaSDK.OuyaController.AXIS_LS_Y);
		LS_X3 = OuyaSDK.OuyaInput.GetAxisRaw(2,OuyaSDK.OuyaController.AXIS_LS_X);
		leftStickInput3 = new Vector2(LS_X3,-LS_Y3);
		
		//PLAYER FOUR//
		//LEFT STICK//
		LS_Y4 = OuyaSDK.OuyaInput.GetAxisRaw(3,OuyaSDK.OuyaController.AXIS_LS_Y);
		LS_X4 = OuyaSDK.OuyaInput.GetAxisRaw(3,OuyaSDK.OuyaController.AXIS_LS_X);
		Vector2 leftStickInput4 = new Vector2(LS_X4,-LS_Y4);
		
/////////////////////////////////////////END CONTROLLER UPDATE//////////////////////////////////
		

		if (leftStickInput.y<-0.5f||Input.GetKeyDown(KeyCode.DownArrow))
		{
			// downPressed makes one push move the cursor by one entry. Holding the stick keeps the
			// flag true and blocks further steps until the stick comes back inside 0.5. The arrow
			// key uses GetKeyDown, which is true for a single frame only.
			if(!downPressed)
			{selected +=1;}
			downPressed = true;
		}else{downPressed = false;}
		
		if (leftStickInput.y>0.5f||Input.GetKeyDown(KeyCode.UpArrow))
		{
			if(!upPressed)
			{selected -=1;}
			upPressed = true;
		}else{upPressed = false;}
		
		// A new O press or Space on entry 0 opens versus setup from the main menu. The setup block
		// below sees versusSetup already true in this same frame, so the O still held readies
		// player 1 at once. Space, which that block reads with GetKey, readies players 1 and 2.
		if (selected == 0)
		{if ((pressed_O&&!oPressed)||Input.GetKeyDown(KeyCode.Space))
		 {if (!inGame && !atHTP && !versusSetup && !tournamentSetup){versusSetup = true;}}
		}
		
		// Entry 1 sets both flags: the setup screen is the same, and tournamentSetup only decides
		// which start block below can run.
		if (selected == 1)
		{if ((pressed_O&&!oPressed)||Input.GetKeyDown(KeyCode.Space))
		 {if (!inGame && !atHTP && !versusSetup && !tournamentSetup){versusSetup = true; tournamentSetup = true;}}
		}
		
		if(selected == 2)
		{if ((pressed_O&&!oPressed)||Input.GetKeyDown(KeyCode.Space))
		 {if (!inGame && !versusSetup && !tournamentSetup)
		  {atHTP = true;}}
		 }
		// O counts above only on the frame it goes down, so the O that quits a paused match does not
		// reopen setup while it is still held.
		oPressed = pressed_O;
		
		// While on how-to-play, the camera's x closes a fifth of its gap to HTPcam each frame;
		// starting at 0 with a target of 10, it goes to 2, 3.6, 4.88 and so on. Y clears atHTP and
		// tweens the camera back to the MenuCam position and zero rotation.
		if (atHTP)
		{
			if(pressed_Y)
			{
				atHTP = false;
				iTween.MoveTo(MainCamera,GameObject.FindGameObjectWithTag("MenuCam").transform.position,0.8f);
				iTween.RotateTo(MainCamera,new Vector3(0,0,0),0.8f);
			}
			MainCamera.transform.position = new Vector3(MainCamera.transform.position.x+(HTPcam.transform.position.x-MainCamera.transform.position.x)/5,MainCamera.transform.position.y,MainCamera.transform.position.z);
		}
		
		// For each menu button, one of its plain and highlighted renderers is on and the other
		// off; entry 2 lights both the survival and how-to-play highlights.
		if(selected == 0)
		{
			versBtn.renderer.enabled = false;
			versBtn_on.renderer.enabled = true;
		}
		else
		{
			versBtn.renderer.enabled = true;
			versBtn_on.renderer.enabled = false;
		}
		
		if(selected == 2)
		{
			survBtn.renderer.enabled = false;
			survBtn_on.renderer.enabled = true;
		}
		else
		{
			survBtn.renderer.enabled = true;
			survBtn_on.renderer.enabled = false;
		}
		
		if(selected == 2)
		{
			htp.renderer.enabled = false;
			htp_on.renderer.enabled = true;
		}
		else
		{
			htp.renderer.enabled = true;
			htp_on.renderer.enabled = false;
		}
		
		if(selected == 1)
		{
			tournBtn.renderer.enabled = false;
			tournBtn_on.renderer.enabled = true;
		}
		else
		{
			tournBtn.renderer.enabled = true;
			tournBtn_on.renderer.enabled = false;
		}
		
		// Clamping runs after the checks above, so a step past 0 or 2 is undone before the next
		// frame's checks.
		if(selected >2){selected = 2;}
		if(selected <0){selected = 0;}
		
		
		// Pausing needs a running match that is past the countdown and not over. The iTween calls
		// grow the return text to 1 and the backdrop to 9 over half a second; the manual lines add
		// one fifth-step at once.
		if (pressed_Y && inGame&&!paused&&!GameOver&&started)
		{
			iTween.ScaleTo(returnText,new Vector3(1,1,1),0.5f);
			iTween.ScaleTo(pauseBG,new Vector3(9,9,9),0.5f);
			paused = true;
			returnText.transform.localScale = new Vector3(returnText.transform.localScale.x+(1-returnText.transform.localScale.x)/5,returnText.transform.localScale.y,returnText.transform.localScale.z);
			returnText.transform.localScale = new Vector3(returnText.transform.localScale.x,returnText.transform.localScale.y+(1-returnText.transform.localScale.y)/5,returnText.transform.localScale.z);
			pauseBG.transform.localScale = new Vector3(pauseBG.transform.localScale.x+(9-pauseBG.transform.localScale.x)/5,pauseBG.transform.localScale.y,pauseBG.transform.localScale.z);
			pauseBG.transform.localScale = new Vector3(pauseBG.transform.localScale.x,pauseBG.transform.localScale.y+(9-pauseBG.transform.localScale.y)/5,pauseBG.transform.localScale.z);

		}
		
		// O while paused quits to the menu. It shrinks the pause UI and score boards, destroys
		// each fighter by tag, zeroes playerAmount and the scores, and sends the camera back to
		// MenuCam. Zeroing timePlayed makes a pending timeUp find its saved tick changed, so the
		// timer chain ends. The ready flags and playersToSpawn keep their values, so setup opens
		// again with the same players ready.
		if (paused && (pressed_O) && !GameOver)
		{
			returnText.transform.localScale = new Vector3(returnText.transform.localScale.x+(0-returnText.transform.localScale.x)/5,returnText.transform.localScale.y,returnText.transform.localScale.z);
			returnText.transform.localScale = new Vector3(returnText.transform.localScale.x,returnText.transform.localScale.y+(0-returnText.transform.localScale.y)/5,returnText.transform.localScale.z);
			
			pauseBG.transform.localScale = new Vector3(pauseBG.transform.localScale.x+(0-pauseBG.transform.localScale.x)/5,pauseBG.transform.localScale.y,pauseBG.transform.localScale.z);
			pauseBG.transform.localScale = new Vector3(pauseBG.transform.localScale.x,pauseBG.transform.localScale.y+(0-pauseBG.transform.localScale.y)/5,pauseBG.transform.localScale.z);
			
			iTween.ScaleTo(returnText,new Vector3(0,0,0),0.5f);
			iTween.ScaleTo(pauseBG,new Vector3(0,0,0),0.5f);
			paused = false;
			
			iTween.ScaleTo(p1Score,new Vector3(0f,0f,0f),0.5f);
			iTween.ScaleTo(p2Score,new Vector3(0f,0f,0f),0.5f);
			iTween.ScaleTo(p3Score,new Vector3(0f,0f,0f),0.5f);
			iTween.ScaleTo(p4Score,new Vector3(0f,0f,0f),0.5f);
			
			Destroy(GameObject.FindGameObjectWithTag("player1"));
			Destroy(GameObject.FindGameObjectWithTag("player2"));
			Destroy(GameObject.FindGameObjectWithTag("player3"));
			Destroy(GameObject.FindGameObjectWithTag("player4"));
			
			playerAmount = 0;
			
			GameOver = false;
			
			player1Score = 0;
			player2Score = 0;
			player3Score = 0;
			player4Score = 0;
			
			iTween.MoveTo(MainCamera,GameObject.FindGameObjectWithTag("MenuCam").transform.position,0.8f);
			iTween.RotateTo(MainCamera,new Vector3(0,0,0),0.8f);
			
			timePlayed = 0;
			
			world.SendMessage("resetRotation");
			
			tournamentMode = false;
			
			shownWinner = false;
			
			inGame = false;
			GameOver = false;
			started = false;
		}
		
		// A resumes the match: the pause UI shrinks and the world is sent rotateToAngle again.
		if (paused && (pressed_A) && !GameOver)
		{
			paused = false;
			iTween.ScaleTo(returnText,new Vector3(0,0,0),0.5f);
			iTween.ScaleTo(pauseBG,new Vector3(0,0,0),0.5f);
			
			world.SendMessage("rotateToAngle");
			
			returnText.transform.localScale = new Vector3(returnText.transform.localScale.x+(0-returnText.transform.localScale.x)/5,returnText.transform.localScale.y,returnText.transform.localScale.z);
			returnText.transform.localScale = new Vector3(returnText.transform.localScale.x,returnText.transform.localScale.y+(0-returnText.transform.localScale.y)/5,returnText.transform.localScale.z);
			pauseBG.transform.localScale = new Vector3(pauseBG.transform.localScale.x+(0-pauseBG.transform.localScale.x)/5,pauseBG.transform.localScale.y,pauseBG.transform.localScale.z);
			pauseBG.transform.localScale = new Vector3(pauseBG.transform.localScale.x,pauseBG.transform.localScale.y+(0-pauseBG.transform.localScale.y)/5,pauseBG.transform.localScale.z);
		}

		// Setup screen: the camera's x eases toward versusSetupCam by a fifth each frame. Each
		// controller readies with X or O and unreadies with Y or triangle.
		if (versusSetup)
		{
			MainCamera.transform.position = new Vector3(MainCamera.transform.position.x+(versusSetupCam.transform.position.x-MainCamera.transform.position.x)/5,MainCamera.transform.position.y,MainCamera.transform.position.z);
			
			
		// Readying adds one to playersToSpawn and marks the slot. The chosen-flag guard makes a
		// held button count only once, and unreadying below undoes each step, including the 0.25
		// shift of the label.
		if((pressed_X||pressed_O||Input.GetKey(KeyCode.Space))){if (!p1Chosen&&!inGame)
			{
				playersToSpawn += 1;
				p1Chosen = true;
				knightHolder.SendMessage("Select");
				((TextMesh) pressOp1.GetComponent(typeof(TextMesh))).text = "Ready!";
				Op1.transform.localScale = new Vector3(0,0,0);
				pressOp1.transform.position = new Vector3(pressOp1.transform.position.x+0.25f,pressOp1.transform.position.y,pressOp1.transform.position.z);
			}
		}
		
		 if(pressed_Y||pressed_TRI){if (p1Chosen&&!inGame)
			 {
				playersToSpawn -= 1;
				p1Chosen = false;
				// Without this flag, the back-to-menu check below would see player 1 unready on
				// this same frame and leave setup as well.
				yPressed = true;
				knightHolder.SendMessage("UnSelect");
				((TextMesh) pressOp1.GetComponent(typeof(TextMesh))).text = "Press O";
				Op1.transform.localScale = new Vector3(0.09f,0.09f,0.09f);
				pressOp1.transform.position = new Vector3(pressOp1.transform.position.x-0.25f,pressOp1.transform.position.y,pressOp1.transform.position.z);
			}
		}
	
		
	////////PLAYER TWO/////////
	if((pressed_X2||pressed_O2||Input.GetKey(KeyCode.Space))){if (!p2Chosen&&!inGame)
			{
				// Players 2 to 4 repeat the same steps with their own holder and labels. Player 2
				// also takes Space, so one Space press readies players 1 and 2 together.
				playersToSpawn += 1;
				p2Chosen = true;
				treeHolder.SendMessage("Select");
				((TextMesh) pressOp2.GetComponent(typeof(TextMesh))).text = "Ready!";
				Op2.transform.localScale = new Vector3(0,0,0);
				pressOp2.transform.position = new Vector3(pressOp2.transform.position.x+0.25f,pressOp2.transform.position.y,pressOp2.transform.position.z);
			}
		}
		
		 if(pressed_Y2||pressed_TRI2){if (p2Chosen&&!inGame)
			 {
				playersToSpawn -= 1;
				p2Chosen = false;
				treeHolder.SendMessage("UnSelect");
				((TextMesh) pressOp2.GetComponent(typeof(TextMesh))).text = "Press O";
				Op2.transform.localScale = new Vector3(0.09f,0.09f,0.09f);
				pressOp2.transform.position = new Vector3(pressOp2.transform.position.x-0.25f,pressOp2.transform.position.y,pressOp2.transform.position.z);
			}
		}
		
	// Unlike players 1 and 2, slots 3 and 4 have no keyboard key to ready with.
	if((pressed_X3||pressed_O3)){if (!p3Chosen&&!inGame)
			{
				playersToSpawn += 1;
				p3Chosen = true;
				mummyHolder.SendMessage("Select");
				((TextMesh) pressOp3.GetComponent(typeof(TextMesh))).text = "Ready!";
				Op3.transform.localScale = new Vector3(0,0,0);
				pressOp3.transform.position = new Vector3(pressOp3.transform.position.x+0.25f,pressOp3.transform.position.y,pressOp3.transform.position.z);
			}
		}
		
		 if(pressed_Y3||pressed_TRI3){if (p3Chosen&&!inGame)
			 {
				playersToSpawn -= 1;
				p3Chosen = false;
				mummyHolder.SendMessage("UnSelect");
				((TextMesh) pressOp3.GetComponent(typeof(TextMesh))).text = "Press O";
				Op3.transform.localScale = new Vector3(0.09f,0.09f,0.09f);
				pressOp3.transform.position = new Vector3(pressOp3.transform.position.x-0.25f,pressOp3.transform.position.y,pressOp3.transform.position.z);
			}
		}
	
		if((pressed_X4||pressed_O4)){if (!p4Chosen&&!inGame)
			{
				playersToSpawn += 1;
				p4Chosen = true;
				astroHolder.SendMessage("Select");
				((TextMesh) pressOp4.GetComponent(typeof(TextMesh))).text = "Ready!";
				Op4.transform.localScale = new Vector3(0,0,0);
				pressOp4.transform.position = new Vector3(pressOp4.transform.position.x+0.25f,pressOp4.transform.position.y,pressOp4.transform.position.z);
			}
		}
		
		 if(pressed_Y4||pressed_TRI4){if (p4Chosen&&!inGame)
			 {
				playersToSpawn -= 1;
				p4Chosen = false;
				astroHolder.SendMessage("UnSelect");
				((TextMesh) pressOp4.GetComponent(typeof(TextMesh))).text = "Press O";
				Op4.transform.localScale = new Vector3(0.09f,0.09f,0.09f);
				pressOp4.transform.position = new Vector3(pressOp4.transform.position.x-0.25f,pressOp4.transform.position.y,pressOp4.transform.position.z);
			}
		}
		
		///////////////////////////////////

		// Going back takes a new press of Y, and not the one that just unreadied player 1.
		if ((pressed_Y || pressed_TRI) && !yPressed){ if (!p1Chosen&&!inGame) {versusSetup = false; tournamentSetup = false;
			// Leaving setup needs player 1 unready and clears tournamentSetup too, so a tournament
			// setup ends as well; the camera tweens back to MenuCam over 0.8 seconds.
			iTween.MoveTo(MainCamera,GameObject.FindGameObjectWithTag("MenuCam").transform.position,0.8f);
			iTween.RotateTo(MainCamera,new Vector3(0,0,0),0.8f);
		}
		}
		yPressed = pressed_Y || pressed_TRI;
		
		// A versus start needs at least one ready player, player 1 among them, outside tournament
		// setup. Order matters here: inGame must be true before timeLoop, which only ticks while
		// inGame holds. SpawnAllPlayers must run before countDown, which looks up all four
		// fighters by tag.
		if((Input.GetKeyDown(KeyCode.S) || pressed_A || pressed_CI)){ if (!(playersToSpawn <= 0) && !inGame && !tournamentSetup && p1Chosen)
		{
			world.SendMessage("resetRotation");
			
			world.GetComponent<RotateGround>().started = true;
			world.rigidbody.rotation = Quaternion.Euler(new Vector3(0,0,0));
			
			inGame = true;
			SpawnAllPlayers();
			versusSetup = false;
			
			timeLoop();
			
			StartCoroutine(countDown());
			
			shownTehWinneh = false;
		}
		}
		
		// The tournament start repeats those steps, then sets tournamentMode so that ScoreFor
		// counts points, and tweens the four score boards up to 0.05. The two start blocks need
		// opposite values of tournamentSetup, so only one of them runs.
		if((Input.GetKeyDown(KeyCode.S) || pressed_A || pressed_CI)){ if (!(playersToSpawn <= 0) && !inGame && tournamentSetup && p1Chosen)
		{
			world.SendMessage("resetRotation");
			
			world.GetComponent<RotateGround>().started = true;
			world.rigidbody.rotation = Quaternion.Euler(new Vector3(0,0,0));
			
			inGame = true;
			SpawnAllPlayers();
			versusSetup = false;
			tournamentSetup = false;
			
			tournamentMode = true;
			
			timeLoop();
			
			StartCoroutine(countDown());
			
			iTween.ScaleTo(p1Score,new Vector3(0.05f,0.05f,0.05f),0.5f);
			iTween.ScaleTo(p2Score,new Vector3(0.05f,0.05f,0.05f),0.5f);
			iTween.ScaleTo(p3Score,new Vector3(0.05f,0.05f,0.05f),0.5f);
			iTween.ScaleTo(p4Score,new Vector3(0.05f,0.05f,0.05f),0.5f);
		}
		}

		
		}

		// Outside tournaments, once playerAmount is below 2 during play, the win coroutine on DT
		// starts, and shownTehWinneh limits it to one start per match. In testing mode no fighters
		// are spawned, so this fires on the first frame.
		if (inGame && !tournamentMode && !(playerAmount >= 2) && !shownTehWinneh) { StartCoroutine(DT.GetComponent<DeathTextScript>().win()); shownTehWinneh = true;}
		
		// Map screen: x eases toward mapCam. Any left-stick x away from zero moves selectedMap one
		// step per frame, clamped to 0 or 1, so even a slight push right selects map 1 in that
		// same frame.
		if (mapSetup)
		{
			MainCamera.transform.position = new Vector3(MainCamera.transform.position.x+(mapCam.transform.position.x-MainCamera.transform.position.x)/5,MainCamera.transform.position.y,MainCamera.transform.position.z);
			
			if (!(LS_X1 <= 0)){selectedMap += 1;}
			if (!(LS_X1 >= 0)){selectedMap -= 1;}
			if (!(selectedMap<=1)){selectedMap =1;}
			if (!(selectedMap >=0)){selectedMap =0;}
			
			// O on map 0 takes the first spawn set and puts the island at x 0 and the UFO map at x
			// 1000. It then spawns the fighters, starts the match and timer, and switches skybox
			// and lights to the sunny set. inGame is set after SpawnAllPlayers but before
			// timeLoop, the order timeLoop needs.
			if (selectedMap == 0 && pressed_O && !inGame)
			{
				P1spawn = P1spawn1;
				P2spawn = P2spawn1;
				P3spawn = P3spawn1;
				P4spawn = P4spawn1;
				
				islandMap.transform.position = new Vector3(0,islandMap.transform.position.y,islandMap.transform.position.z);
				UFOmap.transform.position = new Vector3(1000,UFOmap.transform.position.y,UFOmap.transform.position.z);
				
				SpawnAllPlayers();
				inGame = true;
				mapSetup = false;
				timeLoop();
				
				RenderSettings.skybox = sunny;
				sun.SetActive(true);
				spaceLight.SetActive(false);
				selector1.renderer.enabled = true;
			}else{selector1.renderer.enabled = false;}
			
			// Map 1 mirrors this with the second spawn set and the space lighting. Each else
			// branch hides its selector on every frame the choice is not made. Once mapSetup is
			// false this block stops running, so the selectors and spaceBG keep the state they had
			// on the choosing frame.
			if (selectedMap == 1 && pressed_O && !inGame)
			{
				P1spawn = P1spawn2;
				P2spawn = P2spawn2;
				P3spawn = P3spawn2;
				P4spawn = P4spawn2;
				
				islandMap.transform.position = new Vector3(1000,islandMap.transform.position.y,islandMap.transform.position.z);
				UFOmap.transform.position = new Vector3(0,UFOmap.transform.position.y,UFOmap.transform.position.z);
				
				SpawnAllPlayers();
				inGame = true;
				mapSetup = false;
				timeLoop();
				
				RenderSettings.skybox = space;
				sun.SetActive(false);
				spaceLight.SetActive(true);
				selector2.renderer.enabled = true;
				spaceBG.renderer.enabled = true;
			}else{selector2.renderer.enabled = false; spaceBG.renderer.enabled = false;}
		}
		//CAM MOVEMENT//
		if (inGame)
		{
			// During play the camera closes a fifth of its gap to playCam on each axis every
			// frame. Only the rotation's x quaternion component is eased; y, z and w are kept as
			// they are.
			MainCamera.transform.position = new Vector3(MainCamera.transform.position.x+(playCam.transform.position.x-MainCamera.transform.position.x)/5,MainCamera.transform.position.y,MainCamera.transform.position.z);
			MainCamera.transform.position = new Vector3(MainCamera.transform.position.x,MainCamera.transform.position.y+(playCam.transform.position.y-MainCamera.transform.position.y)/5,MainCamera.transform.position.z);
			MainCamera.transform.position = new Vector3(MainCamera.transform.position.x,MainCamera.transform.position.y,MainCamera.transform.position.z+(playCam.transform.position.z-MainCamera.transform.position.z)/5);
			MainCamera.transform.rotation = new Quaternion(MainCamera.transform.rotation.x+(playCam.transform.rotation.x-MainCamera.transform.rotation.x)/5,MainCamera.transform.rotation.y,MainCamera.transform.rotation.z,MainCamera.transform.rotation.w);
		}
		
		// Players are checked in order 1 to 4, so if two reach winScore on the same frame the
		// lower number is announced. shownWinner holds until quit, so DT gets winSpecific once per
		// match.
		if (player1Score >= winScore && !shownWinner)
		{
			DT.SendMessage("winSpecific", "player1");
			shownWinner = true;
		}
		else
		if (player2Score >= winScore && !shownWinner)
		{
			DT.SendMessage("winSpecific", "player2");
			shownWinner = true;
		}else
		if (player3Score >= winScore && !shownWinner)
		{
			DT.SendMessage("winSpecific", "player3");
			shownWinner = true;
		}else
		if (player4Score >= winScore && !shownWinner)
		{
			DT.SendMessage("winSpecific", "player4");
			shownWinner = true;
		}
		
		
		((TextMesh)p1ScoreText.GetComponent(typeof(TextMesh))).text = "" + player1Score;
		((TextMesh)p2ScoreText.GetComponent(typeof(TextMesh))).text = "" + player2Score;
		((TextMesh)p3ScoreText.GetComponent(typeof(TextMesh))).text = "" + player3Score;
		((TextMesh)p4ScoreText.GetComponent(typeof(TextMesh))).text = "" + player4Score;

	}// update//
	
	//////////////////////////////////FUNCTIONS HERE///////////////////////////////////
	void SpawnPlayer(GameObject character)
	{
		// Spawns at most one fighter per call, in the slot that playerAmount selects: 0 gives
		// P1spawn and tag player1, and 3 gives P4spawn and tag player4. At 4 or more nothing
		// spawns. Each branch raises playerAmount, so without the spawning flag the next branch
		// would also match in the same call. The flag is cleared at the end for the next call.
		if (playerAmount == 0 && !spawning)
		{
			spawning = true;
			var fighter = Instantiate(character, P1spawn.transform.position, Quaternion.identity) as GameObject;
			fighter.tag = "player1";
			playerAmount += 1;
		}
		
		if (playerAmount == 1 && !spawning)
		{
			
				spawning = true;
				var fighter = Instantiate(character, P2spawn.transform.position, Quaternion.identity) as GameObject;
				fighter.tag = "player2";
				playerAmount += 1;
				// A slot becomes a computer player when its controller did not ready up. For
				// example, with players 1 and 3 ready, player2 and player4 get npc set, and player1
				// never does.
				if (!p2Chosen)
				{
					((PlayerScript)fighter.GetComponent(typeof(PlayerScript))).npc = true;
				}
		}
		
		if (playerAmount == 2 && !spawning)
		{
				spawning = true;
				var fighter = Instantiate(character, P3spawn.transform.position, Quaternion.identity) as GameObject;
				fighter.tag = "player3";
				if (!p3Chosen)
				{
					((PlayerScript)fighter.GetComponent(typeof(PlayerScript))).npc = true;
				}
				playerAmount += 1;
		}
		if (playerAmount == 3 && !spawning)
		{
			spawning = true;
			var fighter = Instantiate(character, P4spawn.transform.position, Quaternion.identity) as GameObject;
			fighter.tag = "player4";
			playerAmount += 1;
			if (!p4Chosen)
			{
				((PlayerScript)fighter.GetComponent(typeof(PlayerScript))).npc = true;
			}
		}
		
		spawning = false;
	}
	
	public void SpawnAllPlayers()
	{
		// Every count from 1 to 4 runs the same four calls, so a match gets four fighters and the
		// unready slots become computer players; any other value spawns none. With playerAmount at
		// 0, the knight becomes player1, the tree player2, the mummy player3 and the robot
		// player4. If playerAmount were already 2, the knight would take slot 3 and the tree slot
		// 4, and the last two calls would spawn nothing.
		if (playersToSpawn == 1)
		{
			SpawnPlayer(KnightChar);
			SpawnPlayer(TreeChar);
			SpawnPlayer(MummyChar);
			SpawnPlayer(RobotChar);
		}
		
		if (playersToSpawn == 2)
		{
			SpawnPlayer(KnightChar);
			SpawnPlayer(TreeChar);
			SpawnPlayer(MummyChar);
			SpawnPlayer(RobotChar);
		}
		
		if (playersToSpawn == 3)
		{
			SpawnPlayer(KnightChar);
			SpawnPlayer(TreeChar);
			SpawnPlayer(MummyChar);
			SpawnPlayer(RobotChar);
		}
		
		if (playersToSpawn == 4)
		{
			SpawnPlayer(KnightChar);
			SpawnPlayer(TreeChar);
			SpawnPlayer(MummyChar);
			SpawnPlayer(RobotChar);
		}
	}
	
	/// <summary>
	/// Adds one to timePlayed and then asks timeLoop to schedule the next tick a second later. This
	/// gives one count per second while the match runs. A tick that finds timePlayed changed by
	/// another (a chain started again within the second) ends its own chain.
	/// </summary>
	public IEnumerator timeUp()
	{
		timePlayed += 1;
		double tick = timePlayed;
		yield return new WaitForSeconds(1);
		if (tick == timePlayed)
			timeLoop();
	}
	
	public void timeLoop()
	{
		// Ticks only while a match runs and is not over, so the chain stops by itself on game over
		// or quit. From a fresh start, timePlayed reads 1 at once, 2 a second later, and so on.
		if (inGame && !GameOver)
		{
			StartCoroutine(timeUp());
		}

	}
	
	public void ScoreFor(string player)
	{
		// Adds one point to the named player only in tournament mode. The names match the fighter
		// tags, and any other string is ignored.
		if (tournamentMode)
		{
			if (player == "player1"){player1Score += 1;}
			if (player == "player2"){player2Score += 1;}
			if (player == "player3"){player3Score += 1;}
			if (player == "player4"){player4Score += 1;}
		}
	}
	
	public IEnumerator countDown()
	{
		((PlayerScript)(GameObject.FindGameObjectWithTag("player1").GetComponent(typeof(PlayerScript)))).on = false;
		((PlayerScript)(GameObject.FindGameObjectWithTag("player2").GetComponent(typeof(PlayerScript)))).on = false;
		((PlayerScript)(GameObject.FindGameObjectWithTag("player3").GetComponent(typeof(PlayerScript)))).on = false;
		((PlayerScript)(GameObject.FindGameObjectWithTag("player4").GetComponent(typeof(PlayerScript)))).on = false;
		
		// The on flags above are cleared first, and each lookup needs its tagged fighter to exist,
		// which a filled set of four slots provides. The numbers then appear at 0.5, 1.5 and 2.5
		// seconds and GO at 3.5, all at one point, with x and y scaled by 2 (2.5 for GO) and z set
		// to 2.
		yield return new WaitForSeconds(0.5f);
		// The prefab names count down: no3 is shown first and no1 last.
		GameObject no3Inst = Instantiate(no3,new Vector3(0,11.5f,-8),Quaternion.identity) as GameObject;	
		no3Inst.transform.localScale = new Vector3(no3Inst.transform.localScale.x*2,no3Inst.transform.localScale.y*2,2);
		yield return new WaitForSeconds(1);
		
		GameObject no2Inst = Instantiate(no2,new Vector3(0,11.5f,-8),Quaternion.identity) as GameObject;
		no2Inst.transform.localScale = new Vector3(no2Inst.transform.localScale.x*2,no2Inst.transform.localScale.y*2,2);
		yield return new WaitForSeconds(1);
		
		GameObject no1Inst = Instantiate(no1,new Vector3(0,11.5f,-8),Quaternion.identity) as GameObject;
		no1Inst.transform.localScale = new Vector3(no1Inst.transform.localScale.x*2,no1Inst.transform.localScale.y*2,2);
		yield return new WaitForSeconds(1);
		
		GameObject goInst = Instantiate(go,new Vector3(0,11.5f,-8),Quaternion.identity) as GameObject;
		goInst.transform.localScale = new Vector3(goInst.transform.localScale.x*2.5f,goInst.transform.localScale.y*2.5f,2);
		
		// After GO the ground's started flag is set and rotateToAngle runs, and started lets
		// Update allow pausing.
		world.GetComponent<RotateGround>().started = true;
		world.GetComponent<RotateGround>().rotateToAngle();
		started = true;
	}

}/////// end of script
