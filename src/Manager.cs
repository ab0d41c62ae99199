/*
 * Runs a level's opening sequence, then switches turns between two orbs. Awake disables both orb
 * controllers and shows camera 2. Start switches to camera 3, plays music and starts UIController.
 * After five seconds, UIController steps through two canvas images on key presses, sets
 * GameManager's gameOn and hands control to one orb. After that, each Jump press swaps the live
 * controller and camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Manager : MonoBehaviour
{
    /// <summary>
    /// A value of 1 means Orb1 with camera 0, and 2 means Orb2 with camera 1. It starts at 2 so the
    /// SwitchPlayer call in Awake flips it to 1.
    /// </summary>
    public int turn = 2;
    public GameObject Orb1;
    public GameObject Orb2;
    public static Manager instance;
    public GameObject[] cameraList;
    public Canvas c;
    public Canvas c2;
    public Image i1;
    public Image i2;
    AudioSource music;
    public bool activateCanvas;
    public bool startGame;
    public float Minutes,Seconds;
    public bool timerOn;
    void Awake(){
        if(instance == null){
            instance = this;
        }
    // This leaves turn at 1, but the lines below override its camera and controller choices.
    SwitchPlayer();    
    c2.enabled = false;
    c.enabled = false;
    timerOn = false;
    music = gameObject.GetComponent<AudioSource>();
    cameraList[1].SetActive(false);
    cameraList[0].SetActive(false);
    cameraList[2].SetActive(true); //start off by making all the cameras false excpet the one that you want to be true
    cameraList[3].SetActive(false);
    Orb1.GetComponent<OrbController>().enabled = false;
    Orb2.GetComponent<OrbController>().enabled = false;
    }

    void Start()
    {
        cameraList[2].SetActive(false);
        cameraList[3].SetActive(true); //Start of Game 
        music.Play();
        StartCoroutine(UIController());
        activateCanvas = false;
        startGame = false;
    }

    void SwitchPlayer(){
        if(turn == 1){ //System for Player Turn WhiteOrb == 1 || BlackOrb == 2
            turn = 2;
            Orb1.GetComponent<OrbController>().enabled = false;
            Orb2.GetComponent<OrbController>().enabled = true;
            cameraList[1].SetActive(true);
            cameraList[0].SetActive(false);
            cameraList[2].SetActive(false);
            cameraList[3].SetActive(false);
        }else{
            turn =1;
            Orb1.GetComponent<OrbController>().enabled = true;
            Orb2.GetComponent<OrbController>().enabled = false;
            cameraList[1].SetActive(false);
            cameraList[0].SetActive(true);
            cameraList[2].SetActive(false);
            cameraList[3].SetActive(false);
        }
    }

    private void Update(){
        if(startGame){
            if(Input.GetButtonDown("Jump")){
            SwitchPlayer();
        }
        }
        
    }

    IEnumerator UIController(){
        GameManager.instance.gameOn = false;
        yield return new WaitForSeconds(5f);
        if(!activateCanvas){ //once canvas is activted once it will never be activated again in the level. 
            c.enabled = true;
            yield return new WaitUntil(() => Input.anyKey);
            i1.enabled = false;
            i2.enabled = true;
            // Input.anyKey stays true while a key is held, so this pause keeps the same press from
            // passing the next wait at once.
            yield return new WaitForSeconds(1f);
            yield return new WaitUntil(() => Input.anyKey);
            GameManager.instance.gameOn = true;
            activateCanvas = true;
            c.enabled = false;
            c2.enabled = true;
            Orb1.GetComponent<OrbController>().enabled = true;
            Orb2.GetComponent<OrbController>().enabled = true; 
            startGame = true;
            timerOn = true;
            // turn is still 1 from Awake, so this call sets turn to 2. It disables Orb1's
            // controller again and leaves only Orb2 and camera 1 live.
            SwitchPlayer();
        }
    }
}
