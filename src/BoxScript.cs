/*
 * Decides what happens when a pushable box enters a trigger. A box tagged "box" fills white holes:
 * it drops in, the hole object is destroyed, the matching w object is shown and spawner.counter
 * goes up by one. A white box entering a black hole also drops in, but it shows the loss panel
 * instead. A "black box" mirrors this with black holes and the b objects. A Wall trigger moves the
 * box to a reset point for its colour. spawner shows both orbs once counter reaches 8, which is
 * every hole filled by the right colour.
 */
using UnityEngine;

public class BoxScript : MonoBehaviour
{
    public GameObject w1, w2, w3, w4;
    public GameObject b1, b2, b3, b4;
    public Transform newPositionB, newPositionW;
    private void OnTriggerEnter(Collider other)
    {
        // The box's own tag picks one of two exclusive branches, so a box with neither tag ignores
        // every trigger.
        if(gameObject.tag == "box")
        { 
            if (other.gameObject.tag == "white hole 1")
            {
                // Turning on gravity, clearing constraints and making the collider a trigger lets
                // the box sink into the hole instead of resting on the floor.
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                gameObject.GetComponent<BoxCollider>().isTrigger = true;
                
                // Removing the hole object removes its trigger, so the same hole cannot count a
                // second time.
                Destroy(other.gameObject);

                // Shows the object assigned to w1 for this hole.
                w1.SetActive(true);

                // Each correctly filled hole adds one. Four white holes and four black holes bring
                // counter to 8.
                spawner.instance.counter = spawner.instance.counter + 1;
            }

            if (other.gameObject.tag == "white hole 2")
            {
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                gameObject.GetComponent<BoxCollider>().isTrigger = true;

                Destroy(other.gameObject);

                w2.SetActive(true);

                spawner.instance.counter = spawner.instance.counter + 1;
            }

            if (other.gameObject.tag == "white hole 3")
            {
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                gameObject.GetComponent<BoxCollider>().isTrigger = true;

                Destroy(other.gameObject);

                w3.SetActive(true);

                spawner.instance.counter = spawner.instance.counter + 1;
            }

            if (other.gameObject.tag == "white hole 4")
            {
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                gameObject.GetComponent<BoxCollider>().isTrigger = true;

                Destroy(other.gameObject);

                w4.SetActive(true);

                spawner.instance.counter = spawner.instance.counter + 1;
            }

            // Instead of passing through a wall, the box jumps to newPositionW.
            if (other.gameObject.tag == "Wall")
            {
                Debug.Log("wall");
                gameObject.transform.position = newPositionW.position;
            }

            // The wrong colour hole swallows the box but is left in place, counter is unchanged
            // and the loss panel is shown.
            if (other.gameObject.tag == "black hole 1")
            {
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                gameObject.GetComponent<BoxCollider>().isTrigger = true;
                GameManager.instance.Lose.SetActive(true);
            }

            if(other.gameObject.tag == "black hole 2")
            {
                Debug.Log("hit");
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                gameObject.GetComponent<BoxCollider>().isTrigger = true;
                GameManager.instance.Lose.SetActive(true);
            }

            if (other.gameObject.tag == "black hole 3")
            {
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                gameObject.GetComponent<BoxCollider>().isTrigger = true;
                GameManager.instance.Lose.SetActive(true);
            }

            if (other.gameObject.tag == "black hole 4")
            {
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                gameObject.GetComponent<BoxCollider>().isTrigger = true;
                GameManager.instance.Lose.SetActive(true);
            }
        }

        else if(gameObject.tag == "black box")
        {
            if (other.gameObject.tag == "black hole 1")
            {
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                gameObject.GetComponent<BoxCollider>().isTrigger = true;

                // Destroying the hole here, as in the white branch, stops it from being counted
                // twice.
                Destroy(other.gameObject);

                // Shows the object assigned to b1 for this hole.
                b1.SetActive(true);

                // This shares spawner.counter with the white branch, so both colours add to the
                // same total of 8.
                spawner.instance.counter = spawner.instance.counter + 1;
            }

            if (other.gameObject.tag == "black hole 2")
            {
                Debug.Log("hit");
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                gameObject.GetComponent<BoxCollider>().isTrigger = true;

                Destroy(other.gameObject);

                b2.SetActive(true);

                spawner.instance.counter = spawner.instance.counter + 1;
            }

            if (other.gameObject.tag == "black hole 3")
            {
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                gameObject.GetComponent<BoxCollider>().isTrigger = true;

                Destroy(other.gameObject);

                b3.SetActive(true);

                spawner.instance.counter = spawner.instance.counter + 1;
            }

            if (other.gameObject.tag == "black hole 4")
            {
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                gameObject.GetComponent<BoxCollider>().isTrigger = true;

                Destroy(other.gameObject);

                b4.SetActive(true);

                spawner.instance.counter = spawner.instance.counter + 1;
            }

            // A black box that hits a wall resets to its own point, newPositionB.
            if (other.gameObject.tag == "Wall")
            {
                gameObject.transform.position = newPositionB.position;
            }

            // A black box in a white hole is lost. The hole stays and counter does not change.
            if (other.gameObject.tag == "white hole 1")
            {
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                gameObject.GetComponent<BoxCollider>().isTrigger = true;
                GameManager.instance.Lose.SetActive(true);
            }

            if (other.gameObject.tag == "white hole 2")
            {
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                gameObject.GetComponent<BoxCollider>().isTrigger = true;
                GameManager.instance.Lose.SetActive(true);
            }

            if (other.gameObject.tag == "white hole 3")
            {
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                gameObject.GetComponent<BoxCollider>().isTrigger = true;
                GameManager.instance.Lose.SetActive(true);
            }

            if (other.gameObject.tag == "white hole 4")
            {
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                gameObject.GetComponent<BoxCollider>().isTrigger = true;
                GameManager.instance.Lose.SetActive(true);
            }
        }
    }
}
