/*
 * A camera follows the object tagged "Player" from behind, damping its yaw and height separately
 * before looking at the target.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollowCSharp : MonoBehaviour
{
    public Transform target;
    public GameObject tempObj;
    public float distance = 6f;
    public float height = 1.5f;
    public float heightDamping = 2f;
    public float rotationDamping = 3f;

    private void Start()
    {
        tempObj = GameObject.FindGameObjectWithTag("Player");
    }

    private void LateUpdate()
    {
        // The target is re-read every frame, so the camera stops updating once the player object
        // is destroyed.
        target = tempObj ? tempObj.transform : null;
        if (!target)
            return;

        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
        // With rotationDamping 3 and a 0.02-second frame, t is 0.06, so the camera closes 6% of
        // the remaining yaw gap.
        float rotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        float newHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        Quaternion currentRotation = Quaternion.Euler(0f, rotationAngle, 0f);
        transform.position = target.position;
        // The camera is placed distance units behind the target along the damped yaw, and its
        // height is then replaced by the damped value.
        transform.position -= currentRotation * Vector3.forward * distance;
        transform.position = new Vector3(transform.position.x, newHeight, transform.position.z);
        transform.LookAt(target);
    }
}
