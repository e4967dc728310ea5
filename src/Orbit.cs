/*
 * Moves a satellite around its parent along orbitPath while orbiting is true, placing it by local
 * position so that it follows the parent. orbitProgress advances by 1 / orbitPeriod per second and
 * wraps at 1; with a period of 4, that is a quarter turn per second. Clearing orbiting freezes the
 * satellite where it is.
 */
using UnityEngine;

public class Orbit : MonoBehaviour
{
  public Ellipse orbitPath;

  [Range(0, 1)]
  public float orbitProgress;
  public float orbitPeriod = 4f;
  public bool orbiting = true;
  public Orbit(float xAxis, float yAxis)
  {
    orbitPath.xAxis = xAxis;
    orbitPath.yAxis = yAxis;
  }

  // Start is called before the first frame update
  void Start()
  {
    if (orbiting)
    {
      SetPositionInOrbit();
    }
  }

  // Update is called once per frame
  void Update()
  {
    if (orbiting)
    {
      AnimateOrbit();
    }
  }

  void SetPositionInOrbit()
  {
    Vector2 position2D = orbitPath.Evaluate(orbitProgress);
    transform.localPosition = position2D;
  }

  void AnimateOrbit()
  {
    float orbitSpeed = 1f / orbitPeriod;

    orbitProgress += Time.deltaTime * orbitSpeed;
    orbitProgress %= 1f;

    SetPositionInOrbit();

  }
}
