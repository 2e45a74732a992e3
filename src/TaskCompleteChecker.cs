/*
 * Checkpoint trigger whose active task is chosen by PlayerPrefs flags. Leveling and ripping count
 * only while exactly one of their two flags is 1. Entry by the matching tag, or by an object named
 * LevelerRipper, sets the matching static end flag on GameplayScreensHandler and deactivates the
 * checkpoint.
 */
using UnityEngine;

public class TaskCompleteChecker : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (PlayerPrefs.GetInt("LevelingTask") == 1 && PlayerPrefs.GetInt("RippingTask") == 0)
        {
            if (other.gameObject.tag == "Leveler"||other.gameObject.name=="LevelerRipper")
            {

                GameplayScreensHandler.LevelingEnd = true;
                gameObject.SetActive(false);
                Debug.Log("Next is Ripper");
            }
        }
        if (PlayerPrefs.GetInt("RippingTask") == 1 && PlayerPrefs.GetInt("LevelingTask") == 0)
        {
            if (other.gameObject.tag == "Ripper"|| other.gameObject.name == "LevelerRipper")
            {
                Debug.Log("Entered in Ripping");
                GameplayScreensHandler.RippingEnd = true;
                gameObject.SetActive(false);
            }

        }

        if (PlayerPrefs.GetInt("RollerTask") == 1)
        {

            if (other.gameObject.tag == "RoadRoller")
            {
                GameplayScreensHandler.RollingEnd = true;
                gameObject.SetActive(false);
            }

        }
    }




}
