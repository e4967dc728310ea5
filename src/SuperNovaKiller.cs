/*
 * Destroys this object when it collides with anything tagged SuperNova.
 */
using UnityEngine;

public class SuperNovaKiller : MonoBehaviour
{
  void OnCollisionEnter2D(Collision2D col)
  {
    if (col.gameObject.tag == "SuperNova")
    {
      Destroy(this.gameObject);
    }
  }
}
