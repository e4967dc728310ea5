/*
 * Resolves star collisions. If the other body is a heavier star, this one frees its Satellite and
 * MainCamera children, ends the game if it is the player, and destroys itself. Otherwise it
 * absorbs the other's mass through Growth; the player also gains energy and points, and a non-star
 * is destroyed. When two stars collide, the lighter one destroys itself in its own handler, so
 * each star only decides its own fate.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarGravity : Gravity
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
    if (collision.gameObject.GetComponent<Rigidbody2D>().mass > selfRigidbody.mass && collision.gameObject.GetComponent<StarGravity>() != null)
    {
      // Un-parent and orphan children (while removing camera)
      int i;
      // Children are collected first and unparented after the loop, because SetParent(null) inside
      // the loop would shift child indices and skip some.
      List<Transform> toUnparent = new List<Transform>();
      for (i = 0; i < transform.childCount; i++)
      {
        if (transform.GetChild(i).transform.tag == "Satellite" || transform.GetChild(i).transform.tag == "MainCamera")
        {
          Debug.Log("Unparented " + transform.GetChild(i).name);
          if (transform.GetChild(i).transform.tag == "Satellite")
          {
            transform.GetChild(i).GetComponent<Orbit>().orbiting = false;
          }

          toUnparent.Add(transform.GetChild(i));
        }
      }
      foreach (Transform child in toUnparent)
      {
        child.SetParent(null);
      }
      // End: Un-parent and orphan children (while removing camera)

      // Game over if player
      if (gameObject.tag == "Player")
      {
        GameObject.Find("ButtonHandler").GetComponent<GameOverHandler>().GameOver((int)Mathf.Round(UIController.points));
      }

      // Destroy object
      Destroy(gameObject);
    }
    else
    {
      if (tag == "Player")
      {
        // For example, absorbing mass 0.5 gives 500 energy and 50 points.
        GetComponent<Energy>().energy += collision.gameObject.GetComponent<Rigidbody2D>().mass * 1000;
        UIController.points += 100f * collision.gameObject.GetComponent<Rigidbody2D>().mass;
      }

      GetComponent<Growth>().Grow(collision.gameObject.GetComponent<Rigidbody2D>().mass);

      if (collision.gameObject.GetComponent<StarGravity>() == null && collision.gameObject != gameObject)
      {
        Destroy(collision.gameObject);
      }
    }
  }
}
