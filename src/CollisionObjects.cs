using UnityEngine;

/// <summary>
/// Touching the object tagged "TukTuk" fails the level, whether this object is a solid collider or
/// a trigger.
/// </summary>
public class CollisionObjects : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "TukTuk")
        {
            // LevelFailed runs on this obstacle, so disabling the obstacle during the 3 s wait
            // stops it. Each hit starts its own coroutine; only a running engine is killed.
            StartCoroutine(GameObject.Find("ScriptManager").GetComponent<Game_Manager>().LevelFailed());
            if (GameObject.Find("ScriptManager").GetComponent<Game_Manager>().TukTuk.gameObject.GetComponent<RCCCarControllerV2>().engineRunning)
                GameObject.Find("ScriptManager").GetComponent<Game_Manager>().TukTuk.gameObject.GetComponent<RCCCarControllerV2>().KillOrStartEngine();
        }
    }
    /// <summary>
    /// Same handling for obstacles set up as triggers.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "TukTuk")
        {
            StartCoroutine(GameObject.Find("ScriptManager").GetComponent<Game_Manager>().LevelFailed());
            if (GameObject.Find("ScriptManager").GetComponent<Game_Manager>().TukTuk.gameObject.GetComponent<RCCCarControllerV2>().engineRunning)
                GameObject.Find("ScriptManager").GetComponent<Game_Manager>().TukTuk.gameObject.GetComponent<RCCCarControllerV2>().KillOrStartEngine();
        }
    }
}
