/*
 * A serializable ellipse with half-axes xAxis and yAxis. Evaluate maps t from 0 to 1 to a point
 * that starts at the top and goes clockwise.
 */
using UnityEngine;

[System.Serializable]

public class Ellipse
{
  public float xAxis;
  public float yAxis;
  public Ellipse(float xAxis, float yAxis)
  {
    this.xAxis = xAxis;
    this.yAxis = yAxis;
  }

  public Vector2 Evaluate(float t)
  {
    float angle = 2 * Mathf.PI * t;
    float x = Mathf.Sin(angle) * xAxis;
    float y = Mathf.Cos(angle) * yAxis;
    return new Vector2(x, y);
  }
}
