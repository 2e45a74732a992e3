/*
 * Switches on terrain raising for a digging or leveling tool when it enters this trigger, and
 * switches it off again when a digging tool leaves.
 */
using UnityEngine;

public class deformationactivator : MonoBehaviour
{
    public Terrain TerrainData;
    public GameObject[] ExcavationArea;

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Digging"))
        {
            // The terrain is assigned before enabling because increaseterrain reads it in Start,
            // which runs once the component is first enabled.
            other.gameObject.GetComponent<increaseterrain>().myterrain = TerrainData;
            other.gameObject.GetComponent<increaseterrain>().enabled = true;
            other.gameObject.GetComponent<DiggTerrainDeActive>().DisableScript();
            ExcavationArea[PlayerPrefs.GetInt("SelectedLevel")].SetActive(false);
            // The shared count stops at 5, and further digs leave it there.
            if (GameplayScreensHandler.DigCount < 5)
                GameplayScreensHandler.DigCount++;
        }
        if (other.CompareTag("Leveler"))
        {
            other.gameObject.GetComponent<increaseterrain>().myterrain = TerrainData;
            other.gameObject.GetComponent<increaseterrain>().enabled = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Digging"))
        {
            other.gameObject.GetComponent<increaseterrain>().enabled = false;
            // The tool must have a parent with a BoxCollider.
            other.gameObject.transform.parent.GetComponent<BoxCollider>().enabled = true;
        }
    }
}
