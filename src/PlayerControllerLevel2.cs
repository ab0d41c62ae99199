using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Maze ball. isWhite decides which walls reset it and which orbs it collects. spawners is indexed
/// by stage, 0 to 3.
/// </summary>
public class PlayerControllerLevel2 : MonoBehaviour
{
    public int speed = 5;
    public List<Transform> spawners = new List<Transform>();
    public bool isWhite;
    public int stage;
    public AudioSource adhitwallAudio;
    // Update is called once per frame
    void Update()
    {
        // stage is copied before Respawn so the respawn uses the spawner of the new stage.
        stage = LevelManager.instance.stage;
        Respawn();
        transform.Translate(Vector3.forward * speed * Time.deltaTime * Input.GetAxis("Vertical"));
        transform.Translate(Vector3.right * speed * Time.deltaTime * Input.GetAxis("Horizontal"));
    }

    void OnCollisionEnter(Collision other) // Collision Method for ball hitting walls. Ball will reset at correct spawner point depending on current level. Specific to player walls and global walls.
    {
        if(isWhite) // White wall tag on is black, black walls with tag as white
        {
            // "Respawn" walls reset the ball of either colour.
            if(other.gameObject.tag == "black wall" || other.gameObject.tag == "Respawn")
            {
                gameObject.transform.position = spawners[stage].position;
                adhitwallAudio.Play();
            }
        }else if(other.gameObject.tag == "white wall" || other.gameObject.tag == "Respawn")
        {
            gameObject.transform.position = spawners[stage].position;
            adhitwallAudio.Play();
        }
    }

    void OnTriggerEnter(Collider other) // Collision Method for collecting orbs. Score is kept track of in a global game manager. 
    {
        if(isWhite)
        {
            if(other.gameObject.tag == "White Orb")
            {
                // These counts drive LevelManager's stage changes. The orb is destroyed after it
                // is counted.
                LevelManager.instance.white++;
                GameManager.instance.WPoints ++;
                Destroy(other.gameObject);
            }
        }else if(other.gameObject.tag == "Black Orb")
        {
            LevelManager.instance.black++;
            GameManager.instance.BPoints ++;
            Destroy(other.gameObject); 
        }
        
    }

    void Respawn() // Function used when level changes. origin stage specific to new position is activated in scene from start of game.
    {
        if(isWhite)
        {
            // respawnW and respawnB are one-shot flags. Clearing the flag stops the ball being
            // moved back to the spawner every frame.
            if(LevelManager.instance.respawnW == true)
            {
                Debug.Log("black");
                gameObject.transform.position = spawners[stage].position;
                LevelManager.instance.respawnW = false;
            }
        }else
        {
            if(LevelManager.instance.respawnB == true)
            {
                Debug.Log("white");
                gameObject.transform.position = spawners[stage].position;
                LevelManager.instance.respawnB = false;
            }
        }
    }
}
