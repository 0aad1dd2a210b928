// Stand-in for RCCCarControllerV2, a bought car controller: no driving model, only the speed the
// scripts read and the engine switch they call. The player's driving is the host's move command.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    /// <summary>Km/h, worked out each frame from how far this object moved.</summary>
    public float speed;
    public bool engineRunning = true;
    Vector3 lastPosition;

    void Start()
    {
        lastPosition = transform.position;
    }

    void Update()
    {
        speed = Time.deltaTime > 0 ? (transform.position - lastPosition).magnitude / Time.deltaTime * 3.6f : 0;
        lastPosition = transform.position;
    }

    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
    }
}
