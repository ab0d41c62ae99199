/*
 * Switches play between the white ball with its blocks and the black ball with its blocks. Spawner
 * moves the ball that is coming in to the spot of the ball going out, swaps which one is active,
 * makes the outgoing colour's blocks kinematic and the incoming colour's blocks dynamic, and flips
 * isWhite. Pressing Jump calls Spawner again. Update also shows both orbs once BoxScript brings
 * counter to 8, and it freezes time with the win panel once BallScript brings onWin to 2.
 */
using UnityEngine;

public class spawner : MonoBehaviour
{
    public bool isWhite = true;
    public GameObject whiteBall;
    public GameObject blackBall;
    public static spawner instance;

    public Rigidbody WB1, WB2, WB3, WB4, BB1, BB2, BB3, BB4;
    public int PlayersTurn;
    public bool w1, w2, w3, w4, b1, b2, b3, b4;

    //this is for the orbs
    public GameObject orbW, orbB;
    public int counter, onWin;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    private void Start()
    {
        whiteBall.SetActive(true);
        blackBall.SetActive(false);

        orbB.SetActive(false);
        orbW.SetActive(false);

        WB1.isKinematic = false;
        WB2.isKinematic = false;
        WB3.isKinematic = false;
        WB4.isKinematic = false;

        BB1.isKinematic = true;
        BB2.isKinematic = true;
        BB3.isKinematic = true;
        BB4.isKinematic = true;

        // Random.Range with integers excludes the upper bound, so this gives 0 or 1. Spawner never
        // reads PlayersTurn.
        PlayersTurn = Random.Range(0, 2);

        // With isWhite at its default of true, this first call hands control to the black ball and
        // black blocks, overriding the setup above.
        Spawner();
        // counter is reset after the swap, so no hole counts from before the start.
        counter = 0;
        Time.timeScale = 1f;
    }

    public void Spawner()
    {
        if (isWhite == true)
        {
            // The position is copied before activation so the incoming ball appears exactly where
            // the other one was.
            blackBall.transform.position = whiteBall.transform.position;
            blackBall.SetActive(true);
            whiteBall.SetActive(false);

            // Each block is checked for null, so fewer than four blocks of a colour can be
            // assigned.
            if (WB1 != null)
                WB1.isKinematic = true;

            if (WB2 != null)
                WB2.isKinematic = true;

            if (WB3 != null)
                WB3.isKinematic = true;

            if (WB4 != null)
                WB4.isKinematic = true;

            if (BB1 != null)
                BB1.isKinematic = false;

            if (BB2 != null)
                BB2.isKinematic = false;

            if (BB3 != null)
                BB3.isKinematic = false;

            if (BB4 != null)
                BB4.isKinematic = false;

            isWhite = false;
        }

        else if (isWhite == false)
        {
            whiteBall.transform.position = blackBall.transform.position;
            whiteBall.SetActive(true);
            blackBall.SetActive(false);

            if (WB1 != null)
                WB1.isKinematic = false;

            if (WB2 != null)
                WB2.isKinematic = false;

            if (WB3 != null)
                WB3.isKinematic = false;

            if (WB4 != null)
                WB4.isKinematic = false;

            if (BB1 != null)
                BB1.isKinematic = true;

            if (BB2 != null)
                BB2.isKinematic = true;

            if (BB3 != null)
                BB3.isKinematic = true;

            if (BB4 != null)
                BB4.isKinematic = true;

            isWhite = true;
        }
    }

    void Update()
    {
        // Each press swaps the active colour. PlayersTurn just alternates alongside it.
        if(Input.GetButtonDown("Jump") == true)
        {
            if (PlayersTurn == 0)
            {
                PlayersTurn = 1;
                Spawner();
            }
            else
            {
                PlayersTurn = 0;
                Spawner();
            }
        }

        if(counter == 8)
        {
            orbB.SetActive(true);
            orbW.SetActive(true);
            // Moving counter to 9 means the orbs are shown only once.
            counter = counter + 1;
        }

        // This is checked every frame, so time stays frozen at 0 and the win panel stays shown
        // from then on.
        if(onWin >= 2)
        {
            Time.timeScale = 0f;
            GameManager.instance.Win.SetActive(true);
        }
    }
}
