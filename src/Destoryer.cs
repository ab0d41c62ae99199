/*
 * Destroys any object that enters this trigger and logs the hit.
 */
using UnityEngine;

public class Destoryer : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        Destroy(other.gameObject);
        Debug.Log("I hit it");
    }

    
}
