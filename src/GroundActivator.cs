/*
 * When a Truck-tagged object enters the trigger, this object's MeshRenderer is switched on 1.5 s
 * later; counting tallies those entries.
 */
using UnityEngine;

public class GroundActivator : MonoBehaviour
{
    int counting;
    // Use this for initialization
    void Start()
    {

    }
    void OnTriggerEnter(Collider Other)
    {
        if (Other.gameObject.tag == "Truck")
        {
            counting++;
           
            Invoke("ActivePatch", 1.5f);
        }


    }

    void ActivePatch()
    {
        gameObject.GetComponent<MeshRenderer>().enabled = true;
    }

  }
