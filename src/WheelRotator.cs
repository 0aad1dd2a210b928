using UnityEngine;

public class WheelRotator : MonoBehaviour
{
    public GameObject Body;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spins about local X each frame, -0.8 degrees per unit of speed, so the spin depends on
        // frame rate.
        transform.Rotate(-0.8f * Body.GetComponent<RCCCarControllerV2>().speed, 0, 0);
    }
}
