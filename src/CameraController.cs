/*
 * Zooms the orthographic camera out as the player gains mass: the size is 0.1 per unit of mass
 * plus a base taken at start. The zoom stops changing once the player goes supernova.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Camera thisCamera;
    public Rigidbody2D player;

    float initialSize;

    // Start is called before the first frame update
    void Start()
    {
        thisCamera = GetComponent<Camera>();
        // The tracked player body is taken from the camera's parent.
        player = thisCamera.transform.parent.GetComponent<Rigidbody2D>();
        initialSize = thisCamera.orthographicSize + player.mass*.1f;
    }

    // Update is called once per frame
    void Update()
    {
        if (player != null && !player.GetComponent<Growth>().superNova)
        {
            thisCamera.orthographicSize = player.mass * 0.1f + initialSize;
        }
    }
}
