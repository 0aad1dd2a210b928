/*
 * Runs a passenger pickup stop. While the tuktuk stays in the trigger, each physics step lowers
 * the shared StayTime on Game_Manager and the waiting bar by 0.005; from 1 that takes roughly 200
 * steps. Leaving resets both to 1. Once StayTime drops below 0.01, the passenger is parented to
 * the seat and SitAnim runs once. SitAnim plays the sit animations with controls off, then shows
 * the destination, starts the stopwatch, points the arrow at it and destroys this stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TukTukStop : MonoBehaviour
{
    /// <summary>
    /// The passenger; it is reparented to the tuktuk seat at pickup and handed to Game_Manager.
    /// </summary>
    public GameObject Person1;
    /// <summary>
    /// Hidden until the passenger is seated, then shown and set as the arrow's target.
    /// </summary>
    public GameObject Destination;
    /// <summary>
    /// Set to 1 in Start and to 0 once SitAnim has started, so it is not started again on later
    /// steps.
    /// </summary>
    private int Status ;
    
    
    // Start is called before the first frame update
    void Start()
    {
        Destination.gameObject.SetActive(false);
        Status = 1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    void OnTriggerStay(Collider col)
    {
        if (col.tag == "TukTuk")
        {
            // The timer and the bar fill drop by the same 0.005, so the bar mirrors the remaining
            // wait.
            GameObject.Find("ScriptManager").GetComponent<Game_Manager>().StayTime -= 0.005f;
            GameObject.Find("ScriptManager").GetComponent<GameUIManager>().WaitingTime.gameObject.GetComponent<Image>().fillAmount -= 0.005f;
            GameObject.Find("ScriptManager").GetComponent<GameUIManager>().WaitingTimeContainer.gameObject.SetActive(true);
        }
        
        // Only the tuktuk staying here seats the passenger once the timer is low.
        if(col.tag == "TukTuk" && GameObject.Find("ScriptManager").GetComponent<Game_Manager>().StayTime <0.01)
        {
            // Parenting to the seat makes the passenger ride with the moving tuktuk; MoveTowards
            // then closes the gap at 2 units per second over later stay steps.
            Person1.transform.parent = GameObject.Find("ScriptManager").GetComponent<Game_Manager>().TukTukSeat.transform;
            Person1.transform.position = Vector3.MoveTowards(Person1.transform.position,GameObject.Find("ScriptManager").GetComponent<Game_Manager>().TukTukSeat.transform.position, 2 * Time.deltaTime);
            // Status keeps this to one coroutine, though the stay steps go on while it runs.
            if (Status == 1)
                StartCoroutine(SitAnim());
        }
    }
    
    void OnTriggerExit(Collider col)
    {
        if (col.tag == "TukTuk")
        {
            // Leaving resets the wait to full, so a partial wait does not carry over to the next
            // stay.
            GameObject.Find("ScriptManager").GetComponent<Game_Manager>().StayTime =  1;
            GameObject.Find("ScriptManager").GetComponent<GameUIManager>().WaitingTime.GetComponent<Image>().fillAmount = 1;
            GameObject.Find("ScriptManager").GetComponent<GameUIManager>().WaitingTimeContainer.gameObject.SetActive(false);
        }
    }
    
    IEnumerator SitAnim()
    {
        // Hides the wait bar and disables controls so the tuktuk holds still while the passenger
        // sits.
        GameObject.Find("ScriptManager").GetComponent<GameUIManager>().WaitingTimeContainer.gameObject.SetActive(false);
        GameObject.Find("ScriptManager").GetComponent<GameUIManager>().ControlsOff();
        if (Status == 1)
        {
            Person1.GetComponent<Animation>().CrossFade("Walk", 0.1f);
            Status = 0;
        }
        GameObject.Find("ScriptManager").GetComponent<Game_Manager>().Passenger = Person1;
     
        // The walk plays for 1.2 seconds, then the stand-to-sit for 2 seconds, so controls are
        // back after about 3.2 seconds.
        yield return new WaitForSeconds(1.2f);
        Person1.transform.localEulerAngles = new Vector3(0,0,0);
        Person1.GetComponent<Animation>().CrossFade("Stand_To_Sit", 0.1f);       
        yield return new WaitForSeconds(2f);
        Person1.GetComponent<Animation>().CrossFade("Sit", 0.1f);
        // Resets the shared timer and bar so the next stop starts from a full wait.
        GameObject.Find("ScriptManager").GetComponent<Game_Manager>().StayTime = 1;
        GameObject.Find("ScriptManager").GetComponent<GameUIManager>().WaitingTime.GetComponent<Image>().fillAmount = 1;
        Destination.gameObject.SetActive(true);
        GameObject.Find("ScriptManager").GetComponent<GameUIManager>().ControlsOn();
        GameObject.Find("ScriptManager").GetComponent<Game_Manager>().StopWatchActivation = true;      
        GameObject.Find("ScriptManager").GetComponent<Game_Manager>().Arrow.gameObject.GetComponent<LookAtTargetController>().Target = Destination.gameObject.transform;
        
        // Removes the stop, so its trigger cannot start another pickup; the passenger was already
        // moved under the seat.
        Destroy(this.gameObject);
    }
}
