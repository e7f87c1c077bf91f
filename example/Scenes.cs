// The host's scenes, built in code: Intro, Game and Test, with every object, tag, prefab and
// serialized field that the game's scripts look up. Art is a blank placeholder: a Renderer.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Host.Boot calls this once, and Engine.Frame calls it again through Engine.loadLevel after
	/// emptying the scene when a script asks for Application.LoadLevel. "Test" is the Game scene
	/// plus the test objects, because Test looks up the GameManager that Game makes. An unknown
	/// name only prints and logs a line, which leaves the scene empty.
	/// </summary>
	public static void Build(string scene)
	{
		if (scene == "Intro") Intro();
		else if (scene == "Game") Game();
		else if (scene == "Test") { Game(); Test(); }
		else Engine.Print("no scene " + scene);
	}

	/// <summary>
	/// The new GameObject adds itself to Engine.scene, active and with its Transform, so every
	/// object made here can be found by tag or name from the start.
	/// </summary>
	static GameObject Thing(string name, string tag, float x, float y, float z)
	{
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// The Renderer brings a white, opaque, enabled material. Scale 0 is used below for boards,
	/// pictures and backgrounds that start with no size.
	/// </summary>
	static GameObject Shown(GameObject o, float scale)
	{
		o.AddComponent<Renderer>();
		o.transform.localScale = new Vector3(scale, scale, scale);
		return o;
	}

	/// <summary>
	/// Text objects sit at z 0 and have no Renderer, so Host's show line gives their text but never
	/// an alpha or hidden mark.
	/// </summary>
	static GameObject Text(string name, string tag, float x, float y, string text)
	{
		GameObject o = Thing(name, tag, x, y, 0);
		o.AddComponent<TextMesh>().text = text;
		return o;
	}

	/// <summary>
	/// Engine.Prefab keeps the object out of the scene, so scripts added to it do not join the
	/// engine. They only start once Instantiate clones them into the scene.
	/// </summary>
	static GameObject Art(string name) => Shown(Engine.Prefab(name), 1);

	static void Intro()
	{
		// The black screen sits at z -9, one unit ahead of the camera at z -10 along its
		// identity-rotation forward axis (+z).
		GameObject black = Shown(Thing("BlackScreen", "Untagged", 0, 0, -9), 1);
		black.renderer.material.color = new Color(0, 0, 0, 1);
		GameObject camera = Thing("Main Camera", "MainCamera", 0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<ChangeZ>().blackScreen = black;
	}

	/// <summary>What a fighter is made of besides its script: art, body, animator, punch and woosh sounds.</summary>
	static GameObject Body(GameObject o)
	{
		// The two AudioSources are separate. The audio property returns only the first, so the
		// second is reachable only through GetComponents.
		Shown(o, 1);
		o.AddComponent<Rigidbody>();
		o.AddComponent<Animator>();
		o.AddComponent<AudioSource>();
		o.AddComponent<AudioSource>();
		return o;
	}

	static GameObject Fighter(string name, GameObject pow, GameObject wham, GameObject kaBlam, GameObject plus1)
	{
		// The fighter is a prefab, so its PlayerScript does not run here. All four fighters share
		// the same pow, wham, kaBlam and plus1 prefab objects.
		GameObject f = Body(Engine.Prefab(name));
		PlayerScript p = f.AddComponent<PlayerScript>();
		p.pow = pow; p.wham = wham; p.kaBlam = kaBlam; p.plus1 = plus1;
		return f;
	}

	static void Game()
	{
		// MenuCam shares Main Camera's position but has no Camera component. Only the "MainCamera"
		// tag leads Camera.main to a camera.
		Thing("MenuCam", "MenuCam", 0, 5, -15);
		GameObject camera = Thing("Main Camera", "MainCamera", 0, 5, -15);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraScript>();
		camera.AddComponent<MoveCamera>();
		// The tag differs from the name in letter case. Tag lookups compare with ==, so they must
		// use "versusSetUpCam" exactly.
		Thing("VersusSetupCam", "versusSetUpCam", 30, 5, -15);
		GameObject htpCam = Thing("HTPcam", "Untagged", -30, 5, -15);
		GameObject playCam = Thing("PlayCam", "playCam", 0, 15, -20);
		playCam.transform.rotation = Quaternion.Euler(30, 0, 0);
		GameObject mapCam = Thing("MapCam", "Untagged", 0, 5, -40);

		GameObject gm = Thing("GameManager", "GameManager", 0, 0, 0);
		NetworkManager nm = gm.AddComponent<NetworkManager>();
		gm.AddComponent<BuyGame>();
		nm.downKey = KeyCode.DownArrow;
		nm.upKey = KeyCode.UpArrow;
		nm.HTPcam = htpCam;
		nm.playCam = playCam;
		nm.mapCam = mapCam;
		// The chained assignment puts one object in both fields, so the menu has three mode
		// buttons, not six.
		nm.versBtn = nm.versusGameBtn = Shown(Thing("VersusBtn", "Untagged", 0, 6, -5), 1);
		nm.versBtn_on = Shown(Thing("VersusBtn_on", "Untagged", 0, 6, -5), 1);
		nm.tournBtn = nm.tournamentBtn = Shown(Thing("TournamentBtn", "Untagged", 0, 5, -5), 1);
		nm.tournBtn_on = Shown(Thing("TournamentBtn_on", "Untagged", 0, 5, -5), 1);
		nm.survBtn = nm.survivalGameBtn = Shown(Thing("SurvivalBtn", "Untagged", 0, 4, -5), 1);
		nm.survBtn_on = Shown(Thing("SurvivalBtn_on", "Untagged", 0, 4, -5), 1);
		nm.htp = Shown(Thing("HowToPlayBtn", "Untagged", 0, 3, -5), 1);
		nm.htp_on = Shown(Thing("HowToPlayBtn_on", "Untagged", 0, 3, -5), 1);
		Text("Title", "textThing", 0, 8, "Party Brawl");

		string[] characters = { "knight", "tree", "mummy", "astro" };
		GameObject[] holders = new GameObject[4], labels = new GameObject[4], icons = new GameObject[4], spawns = new GameObject[4];
		GameObject[] spaceSpawns = new GameObject[4], blurs = new GameObject[4], boards = new GameObject[4], scoreTexts = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			int n = i + 1;
			// The holders stand at x 27, 29, 31 and 33, around VersusSetupCam at x 30. Each
			// holder's tag equals its name, e.g. "knightHolder" for i = 0.
			holders[i] = Shown(Thing(characters[i] + "Holder", characters[i] + "Holder", 27 + 2 * i, 4, -5), 1);
			holders[i].transform.localScale = new Vector3(0.3f, 0.5f, 0.5f);
			holders[i].AddComponent<SelectThis>();
			labels[i] = Text("pressOp" + n, "Untagged", 27 + 2 * i, 2, "Press O");
			icons[i] = Shown(Thing("Op" + n, "Untagged", 27 + 2 * i, 1.5f, -5), 0.09f);
			// The spawns form a square: i 0 gives (-4, 2, 4), 1 gives (4, 2, 4), 2 gives (-4, 2,
			// -4) and 3 gives (4, 2, -4).
			spawns[i] = Thing("p" + n + "Spawn", "p" + n + "Spawn", i % 2 == 0 ? -4 : 4, 2, i < 2 ? 4 : -4);
			// The space spawns repeat those offsets around x 1000, where UFOmap stands.
			spaceSpawns[i] = Thing("p" + n + "SpaceSpawn", "Untagged", 1000 + (i % 2 == 0 ? -4 : 4), 2, i < 2 ? 4 : -4);
			// The blurs start far below the island at y -50 and carry tags "p1Blur" to "p4Blur".
			// No field points at them.
			blurs[i] = Shown(Thing("p" + n + "Blur", "p" + n + "Blur", 0, -50, 0), 1);
			blurs[i].AddComponent<RotateBlur>();
			// The score boards start at scale 0 along y 12, at x -6, -2, 2 and 6, with their "0"
			// texts at the same spots.
			boards[i] = Shown(Thing("p" + n + "Score", "Untagged", -6 + 4 * i, 12, -8), 0);
			scoreTexts[i] = Text("p" + n + "ScoreText", "Untagged", -6 + 4 * i, 12, "0");
		}
		nm.knightHolder = holders[0]; nm.treeHolder = holders[1]; nm.mummyHolder = holders[2]; nm.astroHolder = holders[3];
		nm.pressOp1 = labels[0]; nm.pressOp2 = labels[1]; nm.pressOp3 = labels[2]; nm.pressOp4 = labels[3];
		nm.Op1 = icons[0]; nm.Op2 = icons[1]; nm.Op3 = icons[2]; nm.Op4 = icons[3];
		// Each first-map spawn field and its "1" twin name the same object. The "2" fields get the
		// space spawns.
		nm.P1spawn = nm.P1spawn1 = spawns[0]; nm.P2spawn = nm.P2spawn1 = spawns[1];
		nm.P3spawn = nm.P3spawn1 = spawns[2]; nm.P4spawn = nm.P4spawn1 = spawns[3];
		nm.P1spawn2 = spaceSpawns[0]; nm.P2spawn2 = spaceSpawns[1]; nm.P3spawn2 = spaceSpawns[2]; nm.P4spawn2 = spaceSpawns[3];
		nm.p1Score = boards[0]; nm.p2Score = boards[1]; nm.p3Score = boards[2]; nm.p4Score = boards[3];
		nm.p1ScoreText = scoreTexts[0]; nm.p2ScoreText = scoreTexts[1]; nm.p3ScoreText = scoreTexts[2]; nm.p4ScoreText = scoreTexts[3];

		GameObject ground = Shown(Thing("Island", "ground", 0, 0, 0), 1);
		Rigidbody groundBody = ground.AddComponent<Rigidbody>();
		groundBody.useGravity = false;
		groundBody.isKinematic = true;
		ground.AddComponent<RotateGround>().GM = gm;
		ground.AddComponent<IgnoreSelf>();
		Shown(Thing("Floor", "floor", 0, 0.5f, 0), 1);
		// world, originalWorld and islandMap all start as the one Island object.
		nm.world = nm.originalWorld = nm.islandMap = ground;
		nm.UFOmap = Shown(Thing("UFOmap", "Untagged", 1000, 0, 0), 1);
		nm.sun = Thing("Sun", "Untagged", 0, 50, 0);
		nm.spaceLight = Thing("SpaceLight", "Untagged", 1000, 50, 0);
		// While inactive, the space light is skipped by tag and name lookups and by Host's show
		// line.
		nm.spaceLight.SetActive(false);
		// Both materials are fresh white, opaque defaults.
		nm.sunny = new Material();
		nm.space = new Material();
		nm.selector1 = Shown(Thing("Selector1", "Untagged", -3, 5, -35), 1);
		nm.selector2 = Shown(Thing("Selector2", "Untagged", 3, 5, -35), 1);
		nm.spaceBG = Shown(Thing("SpaceBG", "Untagged", 0, 5, -30), 1);

		// These three effect prefabs are shared by every fighter. Their DestroyAfterSeconds
		// scripts only run on clones.
		GameObject pow = Art("pow"), wham = Art("wham"), kaBlam = Art("kaBlam");
		foreach (GameObject effect in new[] { pow, wham, kaBlam })
		{
			effect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			effect.AddComponent<DestroyAfterSeconds>();
		}
		GameObject plus1 = Art("+1");
		plus1.AddComponent<MovePointUp>();
		nm.KnightChar = Fighter("child_knight", pow, wham, kaBlam, plus1);
		nm.TreeChar = Fighter("child_tree", pow, wham, kaBlam, plus1);
		nm.MummyChar = Fighter("child_mummy", pow, wham, kaBlam, plus1);
		// RobotChar is given the astro prefab.
		nm.RobotChar = Fighter("child_astro", pow, wham, kaBlam, plus1);
		nm.no3 = Art("3"); nm.no2 = Art("2"); nm.no1 = Art("1"); nm.go = Art("GO");
		foreach (GameObject number in new[] { nm.no3, nm.no2, nm.no1, nm.go }) number.AddComponent<DestroyAfterSeconds>();

		GameObject burst = Art("spawnBurst");
		burst.AddComponent<SpawnBurst>();
		// DeathBox gets the same four spawn objects as the NetworkManager's P*spawn fields.
		DeathBoxCollide box = Thing("DeathBox", "Untagged", 0, -10, 0).AddComponent<DeathBoxCollide>();
		box.p1Spawn = spawns[0]; box.p2Spawn = spawns[1]; box.p3Spawn = spawns[2]; box.p4Spawn = spawns[3];
		box.spawnBurst = burst;

		// DeathText is reachable both through nm.DT and through its "DeathText" tag.
		GameObject deathText = Text("DeathText", "DeathText", 0, 8, "");
		DeathTextScript dt = deathText.AddComponent<DeathTextScript>();
		nm.DT = deathText;
		dt.GM = gm;
		dt.playCam = playCam;
		dt.mainCamera = camera;
		dt.knightPic = Shown(Thing("knightPic", "Untagged", 0, 14, -10), 0);
		dt.treePic = Shown(Thing("treePic", "Untagged", 0, 14, -10), 0);
		dt.mummyPic = Shown(Thing("mummyPic", "Untagged", 0, 14, -10), 0);
		dt.astroPic = Shown(Thing("astroPic", "Untagged", 0, 14, -10), 0);
		dt.winnerBG = Shown(Thing("winnerBG", "Untagged", 0, 14, -9), 0);
		dt.pressO = Text("pressO", "Untagged", -2, 12, "Press O to play again");
		dt.pressA = Text("pressA", "Untagged", 2, 12, "Press A for the menu");
		// Both prompts start at zero scale.
		dt.pressO.transform.localScale = dt.pressA.transform.localScale = Vector3.zero;
		dt.playTime = Text("playTime", "Untagged", 0, 13, "");
		// These are the same board objects as nm.p1Score to nm.p4Score.
		dt.p1Score = boards[0]; dt.p2Score = boards[1]; dt.p3Score = boards[2]; dt.p4Score = boards[3];

		nm.returnText = Text("returnText", "Untagged", 0, 7, "Paused: A resumes, O quits");
		nm.returnText.transform.localScale = Vector3.zero;
		nm.pauseBG = Shown(Thing("pauseBG", "Untagged", 0, 7, -1), 0);
		Text("MenuHint", "Untagged", 0, 1, "Choose with the stick, O to pick").AddComponent<DestroyOnStart>();
		// Only TipText sets hideInstead. MenuHint keeps the field's default.
		Text("TipText", "Untagged", 0, 0, "Roll into the others!").AddComponent<DestroyOnStart>().hideInstead = true;

		GameObject leaf = Art("leaf");
		leaf.AddComponent<Rigidbody>();
		leaf.AddComponent<MoveLeaf>();
		// The emitter sits at y 25 and holds the leaf prefab, whose Rigidbody and MoveLeaf are
		// copied into each clone.
		Thing("LeafEmitter", "Untagged", 0, 25, 0).AddComponent<EmmitLeaves>().leaf = leaf;
	}

	/// <summary>The fighters for the test scripts, with GameObject.Find's lookups (GM, blurs) left to them.</summary>
	static void Test()
	{
		// Game has already run, so GameManager is found by its tag. The knight prefab's
		// PlayerScript supplies the shared effect prefabs.
		NetworkManager nm = Engine.Find("GameManager").GetComponent<NetworkManager>();
		PlayerScript prefab = nm.KnightChar.GetComponent<PlayerScript>();
		// The dummies are tagged player1 and player2 and stand at x -2 and 8.
		GameObject[] dummies = { Thing("Dummy1", "player1", -2, 1, 0), Thing("Dummy2", "player2", 8, 1, 0) };
		foreach (GameObject d in dummies)
		{
			DummyScript s = Body(d).AddComponent<DummyScript>();
			s.pow = prefab.pow; s.wham = prefab.wham; s.kaBlam = prefab.kaBlam;
			// These keys are what the host's "key" lines must press to reach the dummies.
			s.upKey = KeyCode.I; s.leftKey = KeyCode.J; s.rightKey = KeyCode.L;
			s.wKey = KeyCode.W; s.aKey = KeyCode.A; s.dKey = KeyCode.D;
			s.tKey = KeyCode.T; s.fKey = KeyCode.F; s.gKey = KeyCode.G; s.hKey = KeyCode.H;
		}
		// Only the second dummy sets npc.
		dummies[1].GetComponent<DummyScript>().npc = true;

		PlayerTestScript t = Body(Thing("TestFighter", "player3", 2, 2, -4)).AddComponent<PlayerTestScript>();
		t.pow = prefab.pow; t.wham = prefab.wham; t.kaBlam = prefab.kaBlam;
		// The clone is in the scene, so its copied PlayerScript joins the engine and starts on the
		// next frame. The rename replaces "child_astro(Clone)", and the tag replaces the prefab's
		// "Untagged".
		GameObject fighter = (GameObject)Object.Instantiate(nm.RobotChar, new Vector3(4, 2, -4), Quaternion.identity);
		fighter.name = "Fighter";
		fighter.tag = "player4";

		// Ragdoll1 to Ragdoll3 stand at x 2, 4 and 6. Ragdoll4 stands at x 8 with gravity off. All
		// are tagged "Player", while the cleaner's limit is 1.
		Thing("RagdollCleaner", "Untagged", 0, 0, 20).AddComponent<ClearRagdolls>().maxRagdolls = 1;
		for (int i = 1; i <= 3; i++) Thing("Ragdoll" + i, "Player", 2 * i, 0, 20).AddComponent<Rigidbody>();
		Thing("Ragdoll4", "Player", 8, 0, 20).AddComponent<Rigidbody>().useGravity = false;
		GameObject head = Thing("Head", "Untagged", 0, 3, 20);
		Rigidbody headBody = head.AddComponent<Rigidbody>();
		headBody.isKinematic = true;
		// The head is kinematic, and its force field is set to (0, 200, 0).
		head.AddComponent<DecaptitatedHead>().force = new Vector3(0, 200, 0);
	}
}
