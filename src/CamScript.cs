/*
 * Runs the level intro and the tile countdown. Awake keeps the white orb still and shows camera 2.
 * CamSwitch1 moves to camera 0, waits five seconds, then shows the canvas until a key is pressed,
 * which starts the game and frees the orb. From that point RemoveWTiles destroys a random white
 * tile every second. Once 30 seconds or less remain, RemoveBTiles stops that removal, clears every
 * white tile and begins removing black tiles. Update shows the Done panel once the game has ended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CamScript : MonoBehaviour
{
    public static CamScript instance;

    //Holds the cameras
    public GameObject[] cameraList;
    public Canvas c;
    //Orb to move after pause
    public GameObject WhiteOrb;

    //this is to trigger the cameras to switch and turn on UI
    public bool activateCanvas, timerOn, startGame;

    public Text tMin;
    public Text tSec;

    public AudioSource audioS;

    private int whiteTileCount;
    private int blackTileCount;

    private Coroutine removeW;

    public List<GameObject> WTiles;
    public List<GameObject> BTiles;

    void Awake()
    {
        // Only the first instance is stored, and later ones are not destroyed.
        if (instance == null)
        {
            instance = this;
        }

        c.enabled = false;
        activateCanvas = false;

        //makes it so that it doesnt start out while the camera is playing
        WhiteOrb.GetComponent<Rigidbody>().useGravity = false;
        // The orb cannot fall or take input until CamSwitch1 turns BallScript and gravity back on.
        WhiteOrb.GetComponent<BallScript>().enabled = false;
        cameraList[0].SetActive(false);
        cameraList[1].SetActive(false);
        cameraList[2].SetActive(true);

        timerOn = false;
        startGame = false;

        // The counts are taken before any tile is destroyed, so both removal loops run a fixed
        // number of times.
        whiteTileCount = WTiles.Count;
        blackTileCount = BTiles.Count;
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(CamSwitch1());
        StartCoroutine(RemoveBTiles());
        // The handle is kept so RemoveBTiles can stop this coroutine.
        removeW = StartCoroutine(RemoveWTiles());
    }

    // Update is called once per frame
    void Update()
    {
        // This repeats every frame while gameEnd stays true.
        if(GameManager.instance.gameEnd == true)
        {
            audioS.Stop();
            GameManager.instance.Done.SetActive(true);
            GameManager.instance.GUIMain.SetActive(false);
        }
    }

    IEnumerator CamSwitch1()
    {
        cameraList[0].SetActive(true);
        cameraList[1].SetActive(false);
        cameraList[2].SetActive(false);

        GameManager.instance.gameOn = false;

        // This uses scaled time, so it stalls while Time.timeScale is 0.
        yield return new WaitForSeconds(5f);

        // activateCanvas is false after Awake, so this waits unless other code sets it to true
        // first.
        if (activateCanvas == false)
        {
            c.enabled = true;

            yield return new WaitUntil(() => Input.anyKey);
            GameManager.instance.gameOn = true;
            c.enabled = false;
            timerOn = true;
            startGame = true;

            WhiteOrb.GetComponent<BallScript>().enabled = true;
            WhiteOrb.GetComponent<Rigidbody>().useGravity = true;
        }
    }

    IEnumerator RemoveWTiles()
    {
        yield return new WaitUntil(() => startGame == true);

        for (int i = 0;  i<whiteTileCount; i++) 
        {
            yield return new WaitForSeconds(1f);
            System.Random random = new System.Random();
            // Next(n) returns a number from 0 to n−1, and the same index can come up more than
            // once.
            int r = random.Next(whiteTileCount);
            Destroy(WTiles[r]);
        }
    }

    IEnumerator RemoveBTiles()
    {
        // Compares the total remaining seconds. Minutes 1 and Seconds 0 give 60 and keep waiting,
        // while Minutes 0 and Seconds 30 give 30 and continue.
        yield return new WaitUntil(() => GameManager.instance.Minutes * 60 + GameManager.instance.Seconds <= 30f);

        if (removeW != null)
            StopCoroutine(removeW);

        foreach(GameObject tile in WTiles)
        {
            Destroy(tile);
        }

        // Clearing the list after destroying the tiles leaves no references to destroyed objects
        // in it.
        WTiles.Clear();

        for (int i = 0; i < blackTileCount; i++)
        {
            yield return new WaitForSeconds(1f);
            System.Random random = new System.Random();
            int r = random.Next(blackTileCount);
            Destroy(BTiles[r]);
        }
    }
}
