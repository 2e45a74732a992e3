/*
 * Lets a character pick up a Bomb-tagged object and set it on a Rock. Each physics step casts 5
 * units forward. With nothing held, a Bomb hit shows PickButton; while holding, a Rock hit with
 * exactly two children shows DropButton. The static Pick and Drop flags of GameplayScreensHandler
 * trigger the actual move, and this code clears each flag once acted on.
 */
using UnityEngine;

public class RayCharacter : MonoBehaviour
{
    public GameObject PickButton;
    public GameObject DropButton;
    public GameObject Hand;
    [SerializeField]
    GameObject currentMarker;
    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {
        RayCheck();
    }

    void RayCheck()
    {
        RaycastHit hit;
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        if (Physics.Raycast(transform.position, fwd, out hit, 5))
        {

          
                if (currentMarker == null)
                {


                    if (hit.collider.tag == "Bomb")
                    {
                        PickButton.SetActive(true);
                    }
                    else
                    {
                        PickButton.SetActive(false);
                    }
                }
                if (currentMarker != null)
                {
                    Debug.Log(hit.collider.transform.childCount);
                    if (hit.collider.tag == "Rock" && hit.collider.transform.childCount == 2)
                    {
                        Debug.Log("hit.collider.tag");
                        DropButton.SetActive(true);
                    }
                    else {
                        DropButton.SetActive(false);
                    }
                }
            }
     
            else
            {
                PickButton.SetActive(false);
                DropButton.SetActive(false);
            }

        // With no hit, hit.collider is null, so neither action runs. Pick does not check the tag:
        // it disables the hit object's BoxCollider, snaps it to Hand and parents it there.
        if (GameplayScreensHandler.Pick == true && hit.collider != null)
        {
            currentMarker = hit.collider.gameObject;
            currentMarker.GetComponent<BoxCollider>().enabled = false;
            hit.collider.transform.position = Hand.transform.position;
            hit.collider.transform.parent = Hand.transform;
            GameplayScreensHandler.Pick = false;
            PickButton.SetActive(false);
        }
        
        if (GameplayScreensHandler.Drop == true && currentMarker != null && hit.collider != null)
        {
            // The held object takes the position of the hit object's child 0, is parented to the
            // hit object, and gets a solid BoxCollider again.
            currentMarker.transform.position = hit.collider.gameObject.transform.GetChild(0).position;
          currentMarker.transform.parent = hit.collider.transform;
            currentMarker.GetComponent<BoxCollider>().enabled = true;
            currentMarker.GetComponent<BoxCollider>().isTrigger = false;
            GameplayScreensHandler.Drop = false;
            currentMarker = null;
            DropButton.SetActive(false);
        }
    }
}
