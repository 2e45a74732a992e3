using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Crushes rocks that stay in the trigger while the crusher spins. When the shared count equals
/// TotalRocks, the handler moves on.
/// </summary>
public class DrillCrush : MonoBehaviour
{
    float PosX;
    float speed = 30;
    float timer = 0f;
    [SerializeField]
    private float seconds = 0;
    private bool triggering;
    /// <summary>
    /// This count is static, so every DrillCrush shares it. This class never resets it.
    /// </summary>
    public static int RocksDropCount;
    public int TotalRocks;

    private float amount = 30.0f;
    // Crushed rocks not yet deactivated, oldest first; each RemoveOtherObject takes one.
    private Queue<GameObject> CrushedRocks = new Queue<GameObject>();
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {

     
      
       // The timer only runs while the crusher spins and a rock is inside, and it stops just past
       // 4.5 s. The % 60 has no effect at these values.
       if (GameplayScreensHandler.CrusherRotate == true && triggering == true && seconds < 4.5f) {
            timer += Time.deltaTime;
            seconds = timer % 60;
         
    }




    }
   

    /// <summary>
    /// A new rock entering restarts the crush time.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Rock" )
        {
            timer = 0f;
            seconds = 0f;
        }
    }
    

    void OnTriggerStay(Collider other)
    {
       
        if (other.gameObject.tag == "Rock" )
        {
            triggering = true;
            if (GameplayScreensHandler.CrusherRotate == true)
            {

              
                other.gameObject.GetComponent<ObjectShake>().Shake();
                other.gameObject.transform.GetChild(1).gameObject.SetActive(true);
                // After 4 s of spinning contact the rock becomes a solid falling body. Its first
                // two children are hidden and it is deactivated 3 s later. Its shake is switched off
                // then, so each rock is counted once.
                if (seconds >= 4 && other.gameObject.GetComponent<ObjectShake>().enabled)
                {
                    other.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                    other.gameObject.GetComponent<BoxCollider>().isTrigger = false;
                    other.gameObject.GetComponent<ObjectShake>().enabled = false ;

                    other.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    other.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                    CrushedRocks.Enqueue(other.gameObject);
                    Invoke("RemoveOtherObject", 3);
                
                    RocksDropCount++;
                    if (RocksDropCount==TotalRocks)
                    {
                        GameObject.Find("GamePlaySceneHandler").GetComponent<GameplayScreensHandler>().VehicleActivatorAndTask();
                    }
                }
            }
            else
            {
                // Stopping the crusher during contact restarts the count.
                timer = 0f;
                seconds = 0f;

              
            }
            
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Rock" )
        {
            timer = 0f;
            seconds = 0f;
            triggering = false;
        }

    }

    void RemoveOtherObject()
    {
        CrushedRocks.Dequeue().SetActive(false);
    }

   
        
    
}
