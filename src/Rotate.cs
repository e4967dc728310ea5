/*
 * Spins the object about its local Y axis by rotationSpeed degrees every frame, so the spin speed
 * depends on frame rate.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{

    public float rotationSpeed = 5;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0, rotationSpeed, 0));
    }
}
