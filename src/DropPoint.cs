/*
 * Counts down a shared wait while the object tagged "TukTuk" stays inside this trigger, then walks
 * the passenger out and completes the level. Each physics step inside takes 0.005 off
 * Game_Manager.StayTime and off the waiting bar's fill, and leaving resets both to 1 and hides the
 * bar. Once StayTime is below 0.01 the passenger is parented to FinalDestination and moved toward
 * it, and GoOutAnim runs once to stop the stopwatch, play the stand and walk animations, turn the
 * controls off and start LevelComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DropPoint : MonoBehaviour {

    public GameObject FinalDestination;
    /// <summary>
    /// 1 until the walk-out has started, so it is not started again on later steps.
    /// </summary>
    int Status;

	// Use this for initialization
	void Start () {
        Status = 1;
	}
	
	// Update is called once per frame
	void Update () {

    }

    void OnTriggerStay(Collider col)
    {
        if (col.tag == "TukTuk")
        {
            // Starting from 1.0, about 198 steps inside are needed to pass below the 0.01
            // threshold.
            GameObject.Find("ScriptManager").GetComponent<Game_Manager>().StayTime -= 0.005f;
            GameObject.Find("ScriptManager").GetComponent<GameUIManager>().WaitingTime.gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount -= 0.005f;
            GameObject.Find("ScriptManager").GetComponent<GameUIManager>().WaitingTimeContainer.gameObject.SetActive(true);
        }

        // This check is not limited to the tagged object, so once StayTime is low the passenger
        // keeps moving while any collider stays inside.
        if (GameObject.Find("ScriptManager").GetComponent<Game_Manager>().StayTime < 0.01)
        {
            GameObject.Find("ScriptManager").GetComponent<Game_Manager>().Passenger.transform.parent = FinalDestination.transform;
            // MoveTowards never overshoots, so the passenger advances at most 1 unit per second
            // and stops on FinalDestination.
            GameObject.Find("ScriptManager").GetComponent<Game_Manager>().Passenger.transform.position = Vector3.MoveTowards(GameObject.Find("ScriptManager").GetComponent<Game_Manager>().Passenger.transform.position, FinalDestination.transform.position, 1.0f * Time.deltaTime);
            // The coroutine sets Status to 0 before its first yield, so later steps below the
            // threshold do not start it again.
            if (Status == 1)
                StartCoroutine(GoOutAnim());
        }
    }

    void OnTriggerExit (Collider col)
    {
        if (col.tag == "TukTuk")
        {
            GameObject.Find("ScriptManager").GetComponent<Game_Manager>().StayTime = 1.0f;
            GameObject.Find("ScriptManager").GetComponent<GameUIManager>().WaitingTime.gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount = 1.0f;
            GameObject.Find("ScriptManager").GetComponent<GameUIManager>().WaitingTimeContainer.gameObject.SetActive(false);
        }
    }

    IEnumerator GoOutAnim()
    {
        GameObject.Find("ScriptManager").GetComponent<Game_Manager>().StopWatchActivation = false;
        GameObject.Find("ScriptManager").GetComponent<Game_Manager>().CameraButton.gameObject.SetActive(false);
        GameObject.Find("ScriptManager").GetComponent<GameUIManager>().WaitingTimeContainer.gameObject.SetActive(false);

        if (Status == 1)
        {
            GameObject.Find("ScriptManager").GetComponent<Game_Manager>().Passenger.GetComponent<Animation>().CrossFade("Sit_To_Stand", 0.2f);
            Status = 0;
        }


        // The 1 s wait lets the stand-up crossfade play before the walk starts.
        yield return new WaitForSeconds(1);
        GameObject.Find("ScriptManager").GetComponent<Game_Manager>().Passenger.GetComponent<Animation>().CrossFade("Walk", 0.2f);
        GameObject.Find("ScriptManager").GetComponent<GameUIManager>().ControlsOff();
        StartCoroutine(GameObject.Find("ScriptManager").GetComponent<Game_Manager>().LevelComplete()); 
    }
}
