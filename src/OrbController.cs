using UnityEngine;

/// <summary>
/// The orb moves only on its side's turn, and time freezes once both spheres are on their targets.
/// </summary>
public class OrbController : MonoBehaviour
{
    public float OrbSpeed;
    public GameObject BlackDest, WhiteDest, WhiteSphere, BlackSphere;
    public AudioSource pushAudio;
    public static bool won;
    void Start()
    {
        won = false;
    }
    // Update is called once per frame
    void Update()
    {
        Movement();
        if(WinCondition())
        {
            Time.timeScale = 0;
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "pawn")
        {
            pushAudio.Play();
        }
    }

    void OnCollisionExit(Collision other)
    {
        if(other.gameObject.tag == "pawn")
        {
            pushAudio.Stop();
        }
    }

    void Movement(){
        // Turn 1 and turn 2 use opposite signs on both axes, so the same key moves the orb in the
        // opposite direction depending on whose turn it is.
        if(Input.GetButton("Vertical") && !Input.GetButton("Horizontal") && Manager.instance.turn == 1){// W & S Movement Key. Will ignore pressing multiple keys and diagonal
          transform.Translate(Vector3.forward * OrbSpeed * Time.deltaTime * -Input.GetAxis("Vertical"));
        }
        if(Input.GetButton("Horizontal") && !Input.GetButton("Vertical") && Manager.instance.turn == 1){// A & D 
          transform.Translate(Vector3.left * OrbSpeed * Time.deltaTime * Input.GetAxis("Horizontal"));
        }
        if(Input.GetButton("Vertical") && !Input.GetButton("Horizontal") && Manager.instance.turn == 2){// W & S Movement Key. Will ignore pressing multiple keys and diagonal
          transform.Translate(Vector3.forward * OrbSpeed * Time.deltaTime * Input.GetAxis("Vertical"));
        }
        if(Input.GetButton("Horizontal") && !Input.GetButton("Vertical") && Manager.instance.turn == 2){// A & D 
          transform.Translate(Vector3.left * OrbSpeed * Time.deltaTime * -Input.GetAxis("Horizontal"));
        }
    }
    bool WinCondition()
    {
        // Both spheres must be within 3 units of their own destination at the same time.
        if(Vector3.Distance(BlackDest.transform.position, BlackSphere.transform.position) <=3 && Vector3.Distance(WhiteDest.transform.position, WhiteSphere.transform.position) <=3)
        {
            GameManager.instance.Win.SetActive(true);
            // This runs every frame while the condition holds. won is shared by both orbs'
            // controllers, so the 10 points count once, and they always go to WPoints.
            if(won == false)
            {
                GameManager.instance.WPoints += 10;
                won = true;
            }
            return true;
        }
        return false;
    }
}
