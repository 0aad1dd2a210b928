/*
 * Destroys its own GameObject m_TimeOut seconds after Awake, 1 s by default.
 */
using UnityEngine;
using Random = UnityEngine.Random;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectDestructor : MonoBehaviour
    {
        [SerializeField] private bool m_DetachChildren;
        [SerializeField] private float m_TimeOut = 1.0f;

        // Use this for initialization
        private void Awake()
        {
            Invoke("DestroyNow", m_TimeOut);
        }


        private void DestroyNow()
        {
            if (m_DetachChildren) {
                // Detached children stay in the scene instead of being destroyed with this object.
                transform.DetachChildren();
            }
            DestroyObject(gameObject);
        }
    }
}
