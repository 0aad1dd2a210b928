using UnityEngine;

public class Rotator : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The tag picks the axis. A cylinder spins about Y, anything else slowly about Z, per
        // frame.
        if(gameObject.tag == "cylinder")
            transform.Rotate(0, -2.8f, 0);
        else
            transform.Rotate(0, 0, .1f);
    }
}
