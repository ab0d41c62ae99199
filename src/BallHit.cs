/*
 * Handles a player ball's collisions and triggers. Touching a square of the ball's own colour
 * destroys that square one second later. Touching the check orb either loses the round or swaps
 * the white ball for the black one, depending on GameManager.Seconds. Falling into the low trigger
 * always loses.
 */
using UnityEngine;

public class BallHit : MonoBehaviour
{
    public GameObject white;
    public GameObject black;
    // Start is called before the first frame update
    void Start()
    {
        GameManager.instance.Win.SetActive(false);
        // Time.timeScale is global, so this sets time back to normal after a loss or win that
        // froze it at 0.
        Time.timeScale = 1f;
    }

    void OnCollisionEnter(Collision other)
    {
        // tag is this ball's own tag, and each block compares it with the tag of the object that
        // was hit.
        if (tag == "White Player")
        {
            if (other.gameObject.tag == "white square")
            {
                // The second argument delays destruction by one second.
                Destroy(other.gameObject, 1);
            }

            if (other.gameObject.tag == "black square")
            {
                return;
            }
        }

        if (tag == "Black Player")
        {
            if (other.gameObject.tag == "black square")
            {
                Destroy(other.gameObject, 1);
            }

            if (other.gameObject.tag == "white square")
            {
                return;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only Seconds is compared here, not Minutes, so 45 seconds on any minute counts as a
        // loss.
        if(other.gameObject.tag == "checkOrb" && GameManager.instance.Seconds > 30)
        {
            GameManager.instance.Lose.SetActive(true);
            GameManager.instance.Minutes = 1;
            GameManager.instance.Seconds = 0;
            StopCoroutine(GameManager.instance.Timer());
            Debug.Log("You Lose");
            // A time scale of 0 stops physics and any scaled-time waits.
            Time.timeScale = 0;
        }
        else if (other.gameObject.tag == "checkOrb" && GameManager.instance.Seconds <= 30)
        {
            // The black ball takes the white ball's place, and camera 1 becomes the only active
            // camera.
            black.SetActive(true);
            black.transform.position = white.transform.position;
            CamScript.instance.cameraList[0].SetActive(false);
            CamScript.instance.cameraList[1].SetActive(true);
            CamScript.instance.cameraList[2].SetActive(false);

            white.SetActive(false);
        }

        // This is checked on its own after the check-orb branches, so it runs whatever they did.
        if (other.gameObject.tag == "lowTrig")
        {
            GameManager.instance.Lose.SetActive(true);
            GameManager.instance.Minutes = 1;
            GameManager.instance.Seconds = 0;
            StopCoroutine(GameManager.instance.Timer());
            Debug.Log("You Lose");
            Time.timeScale = 0;
        }
    }
}
