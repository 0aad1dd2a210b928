// Stand-in for LookAtTargetController, a bought helper: turns its object toward Target every frame.
using UnityEngine;

public class LookAtTargetController : MonoBehaviour
{
    public Transform Target;

    void Update()
    {
        if (Target)
            transform.LookAt(Target);
    }
}
