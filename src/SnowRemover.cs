using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each touched SnowBlock turns on this object's third and fourth children, becomes a trigger, and
/// is deactivated 1.5 s later. Once the number deactivated equals the child count of the selected
/// level's root, those children are hidden again and VehicleActivatorAndTask is sent to Handler.
/// </summary>
public class SnowRemover : MonoBehaviour
{
    // Blocks touched and not yet deactivated, oldest first; each DeActiveObject takes one.
    Queue<GameObject> TouchedBlocks = new Queue<GameObject>();
    /// <summary>
    /// Counts every child of the LevelObj selected by PlayerPrefs "SelectedLevel", so completion
    /// expects each child to be removed.
    /// </summary>
    float TotalBlocks;
    int countingSnowBlock;
    public GameObject Handler;

    // Use this for initialization
    void Start()
    {
        TotalBlocks = Handler.GetComponent<GameplayScreensHandler>().Levels[PlayerPrefs.GetInt("SelectedLevel")].LevelObj.transform.childCount;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "SnowBlock")
        {
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(3).gameObject.SetActive(true);
            // As a trigger, the block no longer stops the vehicle during the 1.5 s before it
            // disappears.
            other.gameObject.GetComponent<BoxCollider>().isTrigger = true;
            TouchedBlocks.Enqueue(other.gameObject);
            Invoke("DeActiveObject", 1.5f);
        }
    }

    void DeActiveObject()
    {
        TouchedBlocks.Dequeue().SetActive(false);
        countingSnowBlock++;
        Debug.Log(countingSnowBlock + " And " + TotalBlocks);
        // Acts only when the count is complete and an inactive child is found, and break sends the
        // message once. With 10 blocks, the tenth removal finds child 0 already inactive and
        // finishes.
        for(int i=0; i < TotalBlocks; i++)
        {
            if (!Handler.GetComponent<GameplayScreensHandler>().Levels[PlayerPrefs.GetInt("SelectedLevel")].LevelObj.transform.GetChild(i).gameObject.activeInHierarchy && countingSnowBlock==TotalBlocks)
            {

                transform.GetChild(2).gameObject.SetActive(false);
                transform.GetChild(3).gameObject.SetActive(false);
                Handler.SendMessage("VehicleActivatorAndTask");
                break;
            }
        }
    }
}
