/*
 * Shows each background layer as a child object with its sprite, name and sort order. Every frame
 * each layer moves by the camera's movement since the last frame times its parallax speeds, and
 * drifts by its constant speeds per second.
 */
using UnityEngine;

public class BackGround : MonoBehaviour
{
    public BackGroundLayer[] layers;
    public Transform cameraTransform;

    Transform[] layerObjects;
    Vector3 lastCameraPosition;

    // Start is called before the first frame update
    void Start()
    {
        layerObjects = new Transform[layers.Length];
        for (int i = 0; i < layers.Length; i++)
        {
            GameObject layerObject = new GameObject(layers[i].layerName);
            layerObject.transform.SetParent(transform);
            SpriteRenderer spriteRenderer = layerObject.AddComponent<SpriteRenderer>();
            spriteRenderer.sprite = layers[i].mySprite;
            spriteRenderer.sortingOrder = layers[i].orderInLayer;
            layerObjects[i] = layerObject.transform;
        }
        lastCameraPosition = cameraTransform.position;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 cameraMovement = cameraTransform.position - lastCameraPosition;
        lastCameraPosition = cameraTransform.position;
        for (int i = 0; i < layers.Length; i++)
        {
            layerObjects[i].position += new Vector3(
                cameraMovement.x * layers[i].parallaxSpeedX + layers[i].backGroundSpeedX * Time.deltaTime,
                cameraMovement.y * layers[i].parallaxSpeedY + layers[i].backGroundSpeedY * Time.deltaTime, 0);
        }
    }
}
