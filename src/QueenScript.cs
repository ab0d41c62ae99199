using UnityEngine;

/// <summary>
/// Guarding piece. A whiteQueen loses the game on seeing a Black Orb, and a blackQueen on seeing a
/// White Orb.
/// </summary>
public class QueenScript : MonoBehaviour
{
    /// <summary>
    /// All five raycasts share hit. LoseCondition reads whichever ray made CheckQueenRays return
    /// true.
    /// </summary>
    RaycastHit hit;
    float a1;
    float a2;
    float a3;
    float a4;
    bool lossLogged;
    void Start()
    {
        lossLogged = false;
    }

    void FixedUpdate()
    {
        QueenSensors();
    }

    void QueenSensors() // Loss Condition Checkers
    {
        // These debug lines match the five casts: ahead and both diagonals reach 45 units, and
        // left and right reach 25. All start one unit above the pivot.
        Debug.DrawRay(transform.position+new Vector3(0,1,0), transform.TransformDirection(Vector3.up) * 45f, Color.red);
        Debug.DrawRay(transform.position+new Vector3(0,1,0), (transform.up+transform.right).normalized * 45f, Color.red);
        Debug.DrawRay(transform.position+new Vector3(0,1,0), (transform.up-transform.right).normalized *45f, Color.red);
        Debug.DrawRay(transform.position+new Vector3(0,1,0), -transform.right * 25f, Color.red);
        Debug.DrawRay(transform.position+new Vector3(0,1,0), transform.right * 25f, Color.red);
        if(LoseCondition())
        {
            Time.timeScale = 0; //Loss Condition is TRUE
        }
    }
    bool CheckQueenRays()
    {
        // The || short-circuits, so rays are tried in order and casting stops at the first that
        // hits an orb of the other colour. A ray stops at the first collider it meets, so anything
        // in between hides the orb.
        string enemyOrb = gameObject.CompareTag("whiteQueen") ? "Black Orb" : "White Orb";
        if(Physics.Raycast(transform.position+new Vector3(0,1,0), transform.up, out hit, 45)&&hit.collider.gameObject.CompareTag(enemyOrb)||
        Physics.Raycast(transform.position+new Vector3(0,1,0), (transform.up-transform.right).normalized , out hit, 45)&&hit.collider.gameObject.CompareTag(enemyOrb)||
        Physics.Raycast(transform.position+new Vector3(0,1,0), (transform.up+transform.right).normalized, out hit, 45)&&hit.collider.gameObject.CompareTag(enemyOrb)||
        Physics.Raycast(transform.position+new Vector3(0,1,0), -transform.right, out hit, 25)&&hit.collider.gameObject.CompareTag(enemyOrb)||
        Physics.Raycast(transform.position+new Vector3(0,1,0), transform.right, out hit, 25)&&hit.collider.gameObject.CompareTag(enemyOrb))
        {
            return true;
        }else{
            return false;
        }
    }

    bool LoseCondition()// What Queen Can See
    {
        // An orb of the queen's own colour in sight does not count as a loss.
        if(CheckQueenRays() == true){//Two Conditions (White sees Black) (Black sees White)
            if(gameObject.CompareTag("whiteQueen") && hit.collider.gameObject.CompareTag("Black Orb")){ //WHITE QUEEN SEES BLACK ORB
                // lossLogged limits the log to once per queen. The UI change and the clock reset
                // repeat every physics step.
                if(lossLogged == false){ // Used to produce debug once when loss condition is true.
                Debug.Log(hit.collider.gameObject.name + " sensed. You Lost");
                lossLogged = true;
                }
                GameManager.instance.Lose.SetActive(true);//Set of UI
                // Every loss resets the clock to 2:30.
                GameManager.instance.Minutes = 2;
                GameManager.instance.Seconds = 30;
                StopCoroutine(GameManager.instance.Timer());
                return true;
            }else if(gameObject.CompareTag("blackQueen") && hit.collider.gameObject.CompareTag("White Orb")){ // BLACK QUEEN SEES WHITE ORB
                if(lossLogged == false){
                Debug.Log(hit.collider.gameObject.name + " sensed. You Lost");
                lossLogged = true;
                }
                GameManager.instance.Lose.SetActive(true);
                GameManager.instance.Minutes = 2;
                GameManager.instance.Seconds = 30;
                StopCoroutine(GameManager.instance.Timer());
                return true;
            }
        }
        return false;
    }
}
