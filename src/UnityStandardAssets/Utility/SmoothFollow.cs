using System;
using UnityEngine;
using Random = UnityEngine.Random;


namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Camera that trails the target at a fixed horizontal distance. It eases toward the target's
    /// yaw and height each frame and ignores the target's pitch and roll.
    /// </summary>
    public class SmoothFollow : MonoBehaviour
    {

        // The target we are following
        [SerializeField] private Transform target;
        // The distance in the x-z plane to the target
        [SerializeField] private float distance = 10.0f;
        // the height we want the camera to be above the target
        [SerializeField] private float height = 5.0f;
        /// <summary>
        /// At 0, the default, the lerp factor is zero, so the camera never turns toward the
        /// target's heading.
        /// </summary>
        [SerializeField] private float rotationDamping;
        /// <summary>
        /// At 0, the default, the camera keeps its starting height.
        /// </summary>
        [SerializeField] private float heightDamping;


        // Use this for initialization
        private void Start() { }


        // Update is called once per frame
        private void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target)
                return;

            // Calculate the current rotation angles
            var wantedRotationAngle = target.eulerAngles.y;
            var wantedHeight = target.position.y + height;

            var currentRotationAngle = transform.eulerAngles.y;
            var currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping*Time.deltaTime);

            // Convert the angle into a rotation
            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // The offset uses the damped yaw, not the target's own. With yaw 90 and distance 10,
            // the camera sits 10 units along -x from the target.
            transform.position -= currentRotation*Vector3.forward*distance;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

            // Always look at the target
            transform.LookAt(target);
        }
    }
}
