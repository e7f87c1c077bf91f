/*
 * Drives the in-match announcement text and the end-of-match winner screen, and handles the
 * restart and back-to-menu inputs that follow it. PlayerDied, win and winSpecific are coroutines
 * started from outside; they set the text, reveal portrait and prompt objects with iTween and
 * raise the static NetworkManager.GameOver flag. Update eases this object toward a low or high
 * point relative to the main camera, depending on goDown. While GameOver is set, Update also reads
 * controller 0: O resets scores, players, ground rotation and timer and starts a new countdown,
 * while A resets the same state and flies the camera back to the menu. Either choice raises
 * killAllMenus, which DestroyOnStart objects poll.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class DeathTextScript : MonoBehaviour
{
    public bool goDown;
    public GameObject lastGuy;
    public Color color;
    public GameObject knightPic;
    public GameObject treePic;
    public GameObject mummyPic;
    public GameObject astroPic;
    public GameObject winnerBG;
    public GameObject pressO;
    public GameObject GM;
    public GameObject playCam;
    public GameObject world;
    public GameObject playTime;
    /// <summary>
    /// Static, so every DestroyOnStart instance sees it. A restart or menu choice sets it true, and
    /// this script's next Update that finds GameOver false clears it, so it stays raised only
    /// briefly.
    /// </summary>
    [NonSerialized]
    public static bool killAllMenus;
    public GameObject p1Score;
    public GameObject p2Score;
    public GameObject p3Score;
    public GameObject p4Score;
    public GameObject pressA;
    public GameObject mainCamera;
    bool pressed_O;
    bool pressed_A;
    public virtual void Start()
    {
        // Both reset paths send messages to this ground object and read its RotateGround
        // component.
        world = GameObject.FindGameObjectWithTag("ground");
    }

    public virtual void Update()
    {
        // Button states come from controller index 0 only, so only that controller can restart or
        // leave after a match.
        pressed_O = OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_O);
        pressed_A = OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_A);
        float downY;
        Vector3 downPosition;
        float upY;
        Vector3 upPosition;
        if (goDown)
        {
            // Each frame closes a fifth of the gap to 0.45 above the camera's y. With the text at
            // y 10 and the camera at 0, the step is (0.45 - 10) / 5 = -1.91, giving 8.09. The gap
            // shrinks geometrically, so the text settles without overshooting.
            downY = transform.position.y + ((Camera.main.transform.position.y + 0.45f) - transform.position.y) / 5;
            downPosition = transform.position;
            downPosition.y = downY;
            transform.position = downPosition;
        }
        else
        {
            // Otherwise the text eases more slowly, a tenth of the gap per frame, toward a point 3
            // units above the camera's y.
            upY = transform.position.y +
            ((Camera.main.transform.position.y + 3) -
                                                               transform.position.y) / 10;
            upPosition = transform.position;
            upPosition.y = upY;
            transform.position = upPosition;
        }
        // The else branch clears killAllMenus whenever no match is over, so a value raised by
        // either reset path lasts only until the next Update.
        if (NetworkManager.GameOver)
        {
            // O restarts with the same setup. Old player objects are destroyed, the count is
            // zeroed and SpawnAllPlayers is sent to GM; SendMessage runs it at once, so the
            // playerAmount read in the tournament branch below is whatever that spawn left.
            if (pressed_O)
            {
                NetworkManager.shownTehWinneh = false;
                UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("player1"));
                UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("player2"));
                UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("player3"));
                UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("player4"));
                NetworkManager.playerAmount = 0;
                GM.SendMessage("SpawnAllPlayers");
                killAllMenus = true;
                NetworkManager.inGame = true;
                NetworkManager.GameOver = false;
                // Ground angle targets and rotation are reset and the ground marked started before
                // the timer restarts.
                RotateGround.newAngle = 2;
                RotateGround.targetAngle = 2;
                world.SendMessage("resetRotation");
                ((RotateGround)world.GetComponent(typeof(RotateGround))).started = true;
                world.rigidbody.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                ((NetworkManager)GM.GetComponent(typeof(NetworkManager))).timePlayed = 0;
                ((NetworkManager)GM.GetComponent(typeof(NetworkManager))).timeLoop();
                // The play-time display is hidden instantly rather than tweened.
                playTime.transform.localScale = new Vector3(0, 0, 0);
                goDown = false;
                ((NetworkManager)GM.GetComponent(typeof(NetworkManager))).player1Score = 0;
                ((NetworkManager)GM.GetComponent(typeof(NetworkManager))).player2Score = 0;
                ((NetworkManager)GM.GetComponent(typeof(NetworkManager))).player3Score = 0;
                ((NetworkManager)GM.GetComponent(typeof(NetworkManager))).player4Score = 0;
                // In tournament mode only the score displays for the current player count
                // reappear, scaled to 0.05 over half a second; a count outside 1 to 4 shows none.
                if (((NetworkManager)GM.GetComponent(typeof(NetworkManager))).tournamentMode)
                {
                    if (NetworkManager.playerAmount == 1)
                        iTween.ScaleTo(p1Score, new Vector3(0.05f, 0.05f, 0.05f), 0.5f);
                    if (NetworkManager.playerAmount == 2)
                    {
                        iTween.ScaleTo(p1Score, new Vector3(0.05f, 0.05f, 0.05f), 0.5f);
                        iTween.ScaleTo(p2Score, new Vector3(0.05f, 0.05f, 0.05f), 0.5f);
                    }
                    if (NetworkManager.playerAmount == 3)
                    {
                        iTween.ScaleTo(p1Score, new Vector3(0.05f, 0.05f, 0.05f), 0.5f);
                        iTween.ScaleTo(p2Score, new Vector3(0.05f, 0.05f, 0.05f), 0.5f);
                        iTween.ScaleTo(p3Score, new Vector3(0.05f, 0.05f, 0.05f), 0.5f);
                    }
                    if (NetworkManager.playerAmount == 4)
                    {
                        iTween.ScaleTo(p1Score, new Vector3(0.05f, 0.05f, 0.05f), 0.5f);
                        iTween.ScaleTo(p2Score, new Vector3(0.05f, 0.05f, 0.05f), 0.5f);
                        iTween.ScaleTo(p3Score, new Vector3(0.05f, 0.05f, 0.05f), 0.5f);
                        iTween.ScaleTo(p4Score, new Vector3(0.05f, 0.05f, 0.05f), 0.5f);
                    }
                    ((NetworkManager)GM.GetComponent(typeof(NetworkManager))).shownWinner = false;
                }
                ((NetworkManager)GM.GetComponent(typeof(NetworkManager))).started = false;
                // The countdown coroutine runs on this component, so it stops if this object is
                // deactivated or destroyed.
                StartCoroutine(((NetworkManager)GM.GetComponent(typeof(NetworkManager))).countDown());
            }
        }
        else
            killAllMenus = false;
        // This is checked after the O branch, which has already cleared GameOver, so pressing O
        // and A together restarts rather than returning to the menu.
        if (NetworkManager.GameOver && pressed_A)
        {
            ((RotateGround)world.GetComponent(typeof(RotateGround))).started = false;
            // Leaving for the menu shrinks all four score displays whether or not tournament mode
            // was on.
            iTween.ScaleTo(p1Score, new Vector3(0, 0, 0), 0.5f);
            iTween.ScaleTo(p2Score, new Vector3(0, 0, 0), 0.5f);
            iTween.ScaleTo(p3Score, new Vector3(0, 0, 0), 0.5f);
            iTween.ScaleTo(p4Score, new Vector3(0, 0, 0), 0.5f);
            UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("player1"));
            UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("player2"));
            UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("player3"));
            UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("player4"));
            NetworkManager.playerAmount = 0;
            NetworkManager.GameOver = false;
            goDown = false;
            ((NetworkManager)GM.GetComponent(typeof(NetworkManager))).player1Score = 0;
            ((NetworkManager)GM.GetComponent(typeof(NetworkManager))).player2Score = 0;
            ((NetworkManager)GM.GetComponent(typeof(NetworkManager))).player3Score = 0;
            ((NetworkManager)GM.GetComponent(typeof(NetworkManager))).player4Score = 0;
            // The camera flies to the MenuCam object's position and to zero rotation over 0.8
            // seconds.
            iTween.MoveTo(mainCamera, GameObject.FindGameObjectWithTag("MenuCam").transform.position, 0.8f);
            iTween.RotateTo(mainCamera, new Vector3(0, 0, 0), 0.8f);
            iTween.ScaleTo(playTime, new Vector3(0, 0, 0), 0.5f);
            killAllMenus = true;
            ((NetworkManager)GM.GetComponent(typeof(NetworkManager))).timePlayed = 0;
            world.SendMessage("resetRotation");
            ((NetworkManager)GM.GetComponent(typeof(NetworkManager))).tournamentMode = false;
            ((NetworkManager)GM.GetComponent(typeof(NetworkManager))).shownWinner = false;
            NetworkManager.inGame = false;
            NetworkManager.GameOver = false;
            goDown = false;
            ((NetworkManager)GM.GetComponent(typeof(NetworkManager))).started = false;
        }
    }

    /// <summary>
    /// If more than one player remains, shows the given label with the remaining count; for
    /// example, "P2" with playerAmount 3 gives "P2 3 players remaining". It then lowers the text
    /// for two seconds and raises it again. With one or no players left it starts win instead.
    /// </summary>
    public virtual IEnumerator PlayerDied(string whoDied)
    {
        if (NetworkManager.playerAmount > 1)
        {
            ((TextMesh)GetComponent(typeof(TextMesh))).text = whoDied + " " + NetworkManager.playerAmount + " players remaining";
            goDown = true;
            yield return new WaitForSeconds(2);
            goDown = false;
        }
        else
            StartCoroutine(win());
        yield return null;
    }

    public virtual IEnumerator win()
    {
        // Everything is hidden instantly so each reveal below starts from scale 0.
        knightPic.transform.localScale
             = new Vector3(0, 0, 0);
        treePic.transform.localScale
             = new Vector3(0, 0, 0);
        mummyPic.transform.localScale
             = new Vector3(0, 0, 0);
        astroPic.transform.localScale
             = new Vector3(0, 0, 0);
        winnerBG.transform.localScale
             = new Vector3(0, 0, 0);
        pressO.transform.localScale
             = new Vector3(0, 0, 0);
        pressA.transform.localScale
             = new Vector3(0, 0, 0);
        // The winner is the fighter among player1 to player4 that is not dead.
        for (int n = 1; n <= 4; n++)
        {
            GameObject fighter = GameObject.FindGameObjectWithTag("player" + n);
            // If several players are alive, the later tag overwrites lastGuy, so the
            // highest-numbered survivor wins; with none alive, lastGuy keeps its earlier value.
            if (!((PlayerScript)fighter.GetComponent(typeof(PlayerScript))).dead)
                lastGuy = fighter;
        }
        // After a one-second pause the portrait is chosen by the survivor's instance name,
        // matching each character's clone name with or without the _o suffix. A name matching none
        // still shows the background and prompts, but no portrait.
        yield return new WaitForSeconds(1f);
        if (lastGuy.name == "child_knight(Clone)" || lastGuy.name == "child_knight_o(Clone)")
            iTween.ScaleTo(knightPic, new Vector3(1, 1, 1), 0.5f);
        if (lastGuy.name == "child_tree(Clone)" || lastGuy.name == "child_tree_o(Clone)")
            iTween.ScaleTo(treePic, new Vector3(1, 1, 1), 0.5f);
        if (lastGuy.name == "child_mummy(Clone)" || lastGuy.name == "child_mummy_o(Clone)")
            iTween.ScaleTo(mummyPic, new Vector3(1, 1, 1), 0.5f);
        if (lastGuy.name == "child_astro(Clone)" || lastGuy.name == "child_astro_o(Clone)")
            iTween.ScaleTo(astroPic, new Vector3(1, 1, 1), 0.5f);
        iTween.ScaleTo(winnerBG, new Vector3(1, 1, 1), 0.5f);
        iTween.ScaleTo(pressO, new Vector3(1, 1, 1), 0.5f);
        iTween.ScaleTo(pressA, new Vector3(1, 1, 1), 0.5f);
        ((NetworkManager)GM.GetComponent(typeof(NetworkManager))).shownWinner = true;
        // Raising GameOver and goDown hands control to Update, which lowers the text and starts
        // listening for O and A.
        NetworkManager.GameOver = true;
        goDown = true;
        yield return null;
    }

    /// <summary>
    /// Same as win but the portrait is picked from the given player tag (player1 is the knight,
    /// player4 the robot), and the press-A prompt is neither hidden nor shown.
    /// </summary>
    public virtual IEnumerator winSpecific(string player)
    {
        knightPic.transform.localScale
             = new Vector3(0, 0, 0);
        treePic.transform.localScale
             = new Vector3(0, 0, 0);
        mummyPic.transform.localScale
             = new Vector3(0, 0, 0);
        astroPic.transform.localScale
             = new Vector3(0, 0, 0);
        winnerBG.transform.localScale
             = new Vector3(0, 0, 0);
        pressO.transform.localScale
             = new Vector3(0, 0, 0);
        // lastGuy is set from the tag, but the portrait below is chosen from the tag string
        // itself, and player4 reveals astroPic.
        lastGuy
             = GameObject.FindGameObjectWithTag(player);
        yield return new WaitForSeconds(1f);
        if (player == "player1")
            iTween.ScaleTo(knightPic, new Vector3(1, 1, 1), 0.5f);
        if (player == "player2")
            iTween.ScaleTo(treePic, new Vector3(1, 1, 1), 0.5f);
        if (player == "player3")
            iTween.ScaleTo(mummyPic, new Vector3(1, 1, 1), 0.5f);
        if (player == "player4")
            iTween.ScaleTo(astroPic, new Vector3(1, 1, 1), 0.5f);
        iTween.ScaleTo(winnerBG, new Vector3(1, 1, 1), 0.5f);
        iTween.ScaleTo(pressO, new Vector3(1, 1, 1), 0.5f);
        ((NetworkManager)GM.GetComponent(typeof(NetworkManager))).shownWinner = true;
        NetworkManager.GameOver = true;
        goDown = true;
        yield return null;
    }
}
