using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent singleton for level, score and countdown. Other scripts reach it through instance, so
/// its fields carry over between the scenes it loads.
/// </summary>
public class GameManager : MonoBehaviour
{
   //GameManager Instance    
    public static GameManager instance;
    public int level;
    public int WPoints, BPoints;
    public float Minutes, Seconds;
    public UnityEngine.UI.Text WText, BText;
    public UnityEngine.UI.Text MinText, SecText;
    public bool paused, gameOn, gameEnd;
    public GameObject Win, Lose, TimesUp, Esc, Done, GUIMain; 

    void Awake()
    {
        // This keeps the object alive through SceneManager.LoadScene. Only the first instance is
        // kept; a later copy destroys itself in the branch below.
        DontDestroyOnLoad(this);
        if(instance == null)
        {
            instance = this;
        }else{
            Destroy(gameObject);
        }
        Win.SetActive(false);
        Lose.SetActive(false);
        TimesUp.SetActive(false);
        paused = false;
        gameOn = false;
        gameEnd = false;
    }

    ///<summary>
    ///Initialize Variables
    ///</summary>
    private void Start() {
        level = 1;
        Minutes = 10; Seconds = 0;
        StartCoroutine(Timer());
    }

    ///<summary>
    ///Update is called once per frame
    ///</summary>
    private void Update() {
        UIScore();
        // Escape does nothing while level is 1, so the first scene cannot be paused.
        if (Input.GetKeyDown(KeyCode.Escape) && level != 1)
        {
            if (paused)
            {
                UnPause();
                paused = false;
            }else{
                Pause();
                paused = true;
            }
        }
        // A new Timer starts every frame. Each one subtracts one frame's deltaTime before it
        // waits, and only while gameOn is true.
        StartCoroutine(Timer());
        TimingConditions();
    }
    //Setting gameOn to true allows the timer to start and run. 
    public void TimeOn(bool timeOn)
    {
        gameOn = timeOn;
    }

    ///<summary>
    ///TimingConditions checks if either level wins or timer is 0:00 if true while time player lost. After lvl 5 player completes time player wins game. 
    ///</summary>
    public void TimingConditions()
    {
        // Time up is not shown if the win screen is already up. On level 5 the second branch ends
        // the whole game instead.
        if(Minutes <= 0 && Seconds <= 0 && !Win.activeSelf && level != 5)
        {
            TimesUp.SetActive(true);
            gameOn = false;
            Time.timeScale = 0;
        }
        if(Minutes <= 0 && Seconds <= 0 && level == 5)
        {
            Done.SetActive(true);
            GUIMain.SetActive(false);
            gameEnd = true;
            Time.timeScale = 0f;
        }
    }
    ///<summary>
    ///Restart. Reloads current scene upon player loss.
    ///</summary>
    public void Restart()
    {
        // level runs one past the build index of the current scene, because NextLevel loads index
        // level and then increments. After the first NextLevel, level is 2 and scene 1 is loaded,
        // so level-1 reloads it.
        SceneManager.LoadScene(level-1);
        // The case number is the scene index being reloaded. For example, scene 3 restarts at
        // 2:30.
        switch(level-1)
        {
            case 0: Minutes = 10; Seconds = 0;
                    StartCoroutine(Timer());
                    break;
            case 1: Minutes = 3; Seconds = 0;
                    StartCoroutine(Timer());
                    break;
            case 2: Minutes = 3; Seconds = 0;
                    StartCoroutine(Timer());
                    break;
            case 3: Minutes = 2; Seconds = 30;
                    StartCoroutine(Timer());
                    break;
            case 4: Minutes = 1; Seconds = 0;
                    StartCoroutine(Timer());
                    break; 
        }
        Lose.SetActive(false);
        TimesUp.SetActive(false);
        // Loss, win and time up set timeScale to 0, so restarting has to set it back to 1.
        Time.timeScale = 1;
    }
    ///<summary>
    ///Pause stops game and activates UI pause menu. 
    ///</summary>
    public void Pause()
    {
        Time.timeScale = 0;
        gameOn = false;
        Esc.SetActive(true);
    }
    ///<summary>
    ///UnPause activiates game then deactivates UI
    ///</summary>
    public void UnPause()
    {
        Time.timeScale = 1;
        gameOn = true;
        Esc.SetActive(false);
    }
    public void Quit()
    {
        Application.Quit();
    }
    ///<summary>
    ///NextLevel. loads next level in builds using a switch to keep track of levels. Then resets timer. Reactivates game.
    ///</summary>
    public void NextLevel()
    {
        // This switches on level before the increment, so case 1 sets 3:00 for scene 1. gameOn is
        // false, so the clock waits until something sets it true. Level 5 or higher keeps the
        // current time.
        switch(level)
        {
            case 1: Minutes = 3; Seconds = 0;
                    StartCoroutine(Timer());
                    gameOn = false;
                    Debug.Log("Next Level");
                    break;
            case 2: Minutes = 3; Seconds = 0;
                    StartCoroutine(Timer());
                    gameOn = false;
                    Debug.Log("Next Level");
                    break;
            case 3: Minutes = 2; Seconds = 0;
                    StartCoroutine(Timer());
                    gameOn = false;
                    Debug.Log("Next Level");
                    break;
            case 4: Minutes = 1; Seconds = 0;
                    StartCoroutine(Timer());
                    gameOn = false;
                    Debug.Log("Next Level");
                    break;
        }
        StartCoroutine(Timer());
        SceneManager.LoadScene(level);
        level++;
        Win.SetActive(false);
        Lose.SetActive(false);
        TimesUp.SetActive(false);
        Time.timeScale = 1;
    }
    ///<summary>
    ///UIScore displays the current level orb count
    ///</summary>
    private void UIScore()
    {
        WText.text = WPoints.ToString();
        BText.text = BPoints.ToString();
    }
   
   ///<summary>
   ///Timer counts down while gameOn is true and updates the timer text.
   ///</summary>
   public IEnumerator Timer()
   {
        if(gameOn)
        {
            Seconds -= Time.deltaTime;
            // With minutes left, a minute is borrowed once Seconds goes below zero. At 0 minutes
            // Seconds goes below zero, and TimingConditions treats that as time up.
            if(Seconds < 0 && Minutes > 0)
            {
                Seconds += 60;
                Minutes--;
            }
            MinText.text = ((int)Minutes).ToString()+" : ";
            // Single digits are zero padded, so 7 becomes "07".
            if(Seconds < 10)
            {
                SecText.text = "0"+((int)Seconds).ToString();
            }else
            {
                SecText.text = ((int)Seconds).ToString();
            }
            yield return new WaitForSeconds(1f);
        }
   }
   
}
