/*
 * Keeps GameManager.gameOn false at start, and TimeOn sets it to the given value.
 */
using UnityEngine;

public class TimeOnScript : MonoBehaviour
{

    void Start()
    {
        GameManager.instance.gameOn = false;
    }

    public void TimeOn(bool timeOn)
    {
        Debug.Log("Time On");
        GameManager.instance.gameOn = timeOn;
    }
}
