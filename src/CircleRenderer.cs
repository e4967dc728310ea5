/*
 * Draws a grey closed loop with a LineRenderer, centred on the object tagged Player and traced
 * along the ellipse. Awake sets the line's material, colour and width, then draws it once. On
 * layer 8 objects, Update turns the ellipse into a circle whose radius is the distance to the
 * player and redraws it each frame. Once no player exists, the line is hidden and Calculate draws
 * nothing.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class CircleRenderer : MonoBehaviour
{
    LineRenderer lineRenderer;

    public Ellipse ellipse;

    public int segments = 36;

    private void Awake()
    {
        lineRenderer = GetComponent<LineRenderer>();

        lineRenderer.material = new Material(Shader.Find("Particles/Additive"));
        lineRenderer.startColor = Color.grey;
        lineRenderer.endColor = Color.grey;
        lineRenderer.startWidth = 0.1f;
        lineRenderer.endWidth = 0.1f;

        Calculate();
    }

    private void Update()
    {
        if (GameObject.FindGameObjectWithTag("Player") == null){
          lineRenderer.enabled = false;
        }
        if (this.gameObject.layer == 8 && GameObject.FindGameObjectWithTag("Player") != null)
        {
            float magnitude = 0;
            magnitude = (this.transform.position - GameObject.FindGameObjectWithTag("Player").transform.position).magnitude;
            ellipse.xAxis = magnitude;
            ellipse.yAxis = magnitude;
            Calculate();
        }
    }

    void Calculate()
    {
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            // The array has segments + 1 points because the last one repeats the first, which
            // closes the loop.
            Vector3[] positions = new Vector3[segments + 1];

            for (int i = 0; i < segments; i++)
            {
                // t runs as i / segments, so with 36 segments each point is 10 degrees further
                // around the ellipse, offset by the player's position.
                Vector2 position2D = ellipse.Evaluate((float)i / segments)
                    + (Vector2)GameObject.FindGameObjectWithTag("Player").transform.position;

                positions[i] = new Vector3(position2D.x, position2D.y, 0);

            }

            positions[segments] = positions[0];

            lineRenderer.positionCount = segments + 1;
            lineRenderer.SetPositions(positions);
        }
    }

    /// <summary>
    /// Redraws during play whenever a field changes in the Inspector, so edits to the segment count
    /// or axes show at once.
    /// </summary>
    private void OnValidate()
    {
        if (Application.isPlaying)
        {
            Calculate();
        }
    }
}
