using UnityEngine;

public class LookAtDestination : MonoBehaviour
{

    public GameObject MyDestination;
    public bool DestinationFound;

    // Use this for initialization
    void Start()
    {
        // Reset on Start whatever the inspector holds.
        DestinationFound = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (DestinationFound)
        {
        }
    }
}
