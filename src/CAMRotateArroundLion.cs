using UnityEngine;

public class CAMRotateArroundLion : MonoBehaviour
{
    public Transform target;
    public float speed = 30.0f;

    // Update is called once per frame
    void Update()
    {
        // Turns the camera around the target about the world's up axis, in degrees a second.
        transform.RotateAround(target.position, Vector3.up, speed * Time.deltaTime);
    }
}
