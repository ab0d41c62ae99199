/*
 * Moves a level through stages based on orb pickups, which the player scripts count in black and
 * white. Once the two counts differ, Stage runs every physics step until they are equal again. It
 * then sets stage, raises the respawn flags that the players clear, and raises a camera's
 * priority. When both counts reach 3, it shows GameManager's win screen.
 */
using Cinemachine;
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;
    public List<CinemachineVirtualCamera> cameras = new List<CinemachineVirtualCamera>();
    
    public int black, white;
    public int stage;
    public bool respawnW, respawnB, on;
    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        // Starting at -1 means the first pickup by each side brings both counts to 0, which Stage
        // reads as stage 1.
        black = -1;
        white = -1;
        stage = 0;
        respawnW = false;
        respawnB = false;
    }

    private void Start()
    {
        GameManager.instance.Win.SetActive(false);
        Time.timeScale=1;
    }
    void FixedUpdate()
    {
        if(black != white)
        {
            on = true;
        }
        if(on)
        {
             Stage();
        }
    }

    public void Stage()
    {
        if(black == 0 && white == 0)
        {
            stage = 1;
            respawnW = true;
            respawnB = true;
            // Cinemachine shows the live camera with the highest priority, so the rising values 4,
            // 5 and 6 let each new stage's camera take over.
            cameras[0].Priority = 4;
            on = false;
        }
        if(black == 1 && white == 1)
        {
            stage = 2;
            respawnW = true;
            respawnB = true; 
            cameras[1].Priority = 5;
            on = false;
        }
        if(black == 2 && white == 2)
        {
            stage = 3;
            respawnW = true;
            respawnB = true; 
            cameras[2].Priority = 6;
            on = false;
        }
        if(black == 3 && white == 3)// -> Condition For Winning
        {
            if(GameManager.instance.Win.activeSelf == false)
            {
                GameManager.instance.Win.SetActive(true);
                
            }
            GameManager.instance.gameOn = false;
            Debug.Log("Win Message On");
        }
    }
}
