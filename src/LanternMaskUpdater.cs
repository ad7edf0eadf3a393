/*
 * Lights objects the lantern touches and unlights them when contact ends. On contact it activates
 * a mask child and, if one exists, marks a dark controller as lit and gives it a reach.
 * Environment objects use children 1 and 2, and party members use children 2 and 3.
 */
using UnityEngine;

public class LanternMaskUpdater : MonoBehaviour
{
    //gameobjects to enable when making contact
    private void OnCollisionEnter(Collision other)
    {
        //environment
        if(other.gameObject.tag == "Environment")
        {
            other.transform.GetChild(1).gameObject.SetActive(true);
            // The dark controller is optional, and the count check skips it when the child is
            // absent; for example, a childCount of 2 holds only children 0 and 1.
            if(other.transform.childCount > 2)
            {
                other.transform.GetChild(2).gameObject.GetComponent<EnvironmentDarkController>().isLit = true;
                // The lantern's position is taken at the other object's height, so maxDistance is
                // only the horizontal distance; offsets of 3 in x and 4 in z give 5 whatever the
                // heights are.
                other.transform.GetChild(2).gameObject.GetComponent<EnvironmentDarkController>().maxDistance = Vector3.Distance(new Vector3(transform.position.x, other.transform.position.y, transform.position.z), other.transform.position);
            }
        }
        else if(other.gameObject.tag == "Party Member")
        {
            other.transform.GetChild(2).gameObject.SetActive(true);
            if(other.transform.childCount > 3)
            {
                other.transform.GetChild(3).gameObject.GetComponent<EnvironmentDarkController>().isLit = true;
                other.transform.GetChild(3).gameObject.GetComponent<EnvironmentDarkController>().maxDistance = Vector3.Distance(new Vector3(transform.position.x, other.transform.position.y, transform.position.z), other.transform.position);
            }
        }
    }
    private void OnCollisionExit(Collision other)
    {
        //environment
        if(other.gameObject.tag == "Environment")
        {
            other.transform.GetChild(1).gameObject.SetActive(false);
            // Exit clears isLit but leaves maxDistance at the last value set on contact.
            if (other.transform.childCount > 2)
            {
                other.transform.GetChild(2).gameObject.GetComponent<EnvironmentDarkController>().isLit = false;
            }
            
        }
        else if(other.gameObject.tag == "Party Member")
        {
            other.transform.GetChild(2).gameObject.SetActive(false);
            if(other.transform.childCount > 3)
            {
                other.transform.GetChild(3).gameObject.GetComponent<EnvironmentDarkController>().isLit = false;
            }            
        }
    }
}
