using UnityEngine;

public class Fan_Rotate : MonoBehaviour {

    public float RotateX;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // RotateX is in degrees per frame, not per second. For example, 5 at 60 fps is 300 degrees
        // per second.
        transform.Rotate(RotateX, 0, 0);
	}
}
