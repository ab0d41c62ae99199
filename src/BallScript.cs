/*
 * Moves a player orb from the input axes and plays its push sound only while it touches a box of
 * its own colour. isWhite decides which box tag counts as its own. Entering any of the eight hole
 * triggers drops the orb and shows the loss panel. Reaching the orb of the player's colour hides
 * that orb, adds a point and adds one to spawner.onWin, which spawner checks every frame to
 * declare the win.
 */
using UnityEngine;

public class BallScript : MonoBehaviour
{
    /// <summary>
    /// Distance in units per second at full axis input. For example, speed 5, axis 1 and deltaTime
    /// 0.02 give 0.1 units per frame.
    /// </summary>
    public int speed = 5;
    private AudioSource pushBlock;

    //This determins if the object is a white orb or black orb

    /* True = White Orb
     * False = Black Orb*/
    public bool isWhite;

    void Awake()
    {
        // The AudioSource is cached here and then muted and unmuted on contact, rather than
        // started and stopped.
        pushBlock = gameObject.GetComponent<AudioSource>();
        // On level 3 the push sound is switched off completely, so the mute toggling below has no
        // audible effect.
        if (GameManager.instance.level == 3)
        {
            pushBlock.enabled = false;
            return;
        }
    }
    // Start is called before the first frame update
    void Start()
    { 
        // This fetches the AudioSource again only if Awake left the field null.
        if(pushBlock == null)
          pushBlock = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Translate works in the orb's local space. Two separate calls mean diagonal input moves
        // along both axes, up to about 7.07 units per second when speed is 5.
        transform.Translate(Vector3.forward * speed * Time.deltaTime * Input.GetAxis("Vertical"));
        transform.Translate(Vector3.right * speed * Time.deltaTime * Input.GetAxis("Horizontal"));
    }

    /// <summary>
    /// This runs on every physics step while contact lasts. Touching a box of the matching colour
    /// unmutes the sound, and any other contact mutes it.
    /// </summary>
    void OnCollisionStay(Collision other)
    {
        if(other.gameObject.tag == "box" && isWhite == true)
        {
            pushBlock.mute = false;
            return;
        }
        else if(other.gameObject.tag == "black box" && isWhite == false)
        {
            pushBlock.mute = false;
            return;
        }
        else
        {
            // Checks for a missing AudioSource before muting.
            if(pushBlock != null)
                pushBlock.mute = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // All eight hole tags get the same response. Gravity is turned on, the constraints are
        // cleared and the collider becomes a trigger, so the orb falls through whatever it stood
        // on. The loss panel appears, but time is not frozen here.
        if (other.gameObject.tag == "black hole 1")
        {
            gameObject.GetComponent<Rigidbody>().useGravity = true;
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            gameObject.GetComponent<SphereCollider>().isTrigger = true;
            GameManager.instance.Lose.SetActive(true);
        }

        if(other.gameObject.tag == "black hole 2")
        {
            Debug.Log("hit");
            gameObject.GetComponent<Rigidbody>().useGravity = true;
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            gameObject.GetComponent<SphereCollider>().isTrigger = true;
            GameManager.instance.Lose.SetActive(true);
        }

        if (other.gameObject.tag == "black hole 3")
        {
            gameObject.GetComponent<Rigidbody>().useGravity = true;
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            gameObject.GetComponent<SphereCollider>().isTrigger = true;
            GameManager.instance.Lose.SetActive(true);
        }

        if (other.gameObject.tag == "black hole 4")
        {
            gameObject.GetComponent<Rigidbody>().useGravity = true;
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            gameObject.GetComponent<SphereCollider>().isTrigger = true;
            GameManager.instance.Lose.SetActive(true);
        }

        if (other.gameObject.tag == "white hole 1")
        {
            gameObject.GetComponent<Rigidbody>().useGravity = true;
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            gameObject.GetComponent<SphereCollider>().isTrigger = true;
            GameManager.instance.Lose.SetActive(true);
        }

        if (other.gameObject.tag == "white hole 2")
        {
            gameObject.GetComponent<Rigidbody>().useGravity = true;
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            gameObject.GetComponent<SphereCollider>().isTrigger = true;
            GameManager.instance.Lose.SetActive(true);
        }

        if (other.gameObject.tag == "white hole 3")
        {
            gameObject.GetComponent<Rigidbody>().useGravity = true;
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            gameObject.GetComponent<SphereCollider>().isTrigger = true;
            GameManager.instance.Lose.SetActive(true);
        }

        if (other.gameObject.tag == "white hole 4")
        {
            gameObject.GetComponent<Rigidbody>().useGravity = true;
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            gameObject.GetComponent<SphereCollider>().isTrigger = true;
            GameManager.instance.Lose.SetActive(true);
        }

        //These determins who won
        if(this.gameObject.tag == "Black Player")
        {

            // Only the black player can collect the black orb. Collecting it hides the orb so it
            // cannot be scored again.
            if (other.gameObject.tag == "Black Orb")
            {
                other.gameObject.SetActive(false);
                GameManager.instance.BPoints++;
                // spawner treats two collections as the win, so both players must reach their
                // orbs.
                spawner.instance.onWin++;
            }
        }

        if(this.gameObject.tag == "White Player")
        {

            // This mirrors the black branch for the white player and the white orb.
            if (other.gameObject.tag == "White Orb")
            {
                other.gameObject.SetActive(false);
                GameManager.instance.WPoints++;
                spawner.instance.onWin++;
            }
        }
    }
}
