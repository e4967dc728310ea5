/*
 * Moves the player from the Horizontal and Vertical axes with a force scaled by mass, so
 * acceleration stays the same as the star grows, and charges energy for every push. Below maxSpeed
 * the input is applied directly. On each axis where input opposes the current velocity, an extra
 * braking force is added.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    Rigidbody2D rb;
    public Energy energy;
    public float speed = 1;
    public float maxSpeed = 100000;
    public float changeDirMod = 1;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        energy = GetComponent<Energy>();
    }
    // Update is called once per frame
    void FixedUpdate()
    {

        float moveForce = rb.mass * speed;

        float moveHorizontal = Input.GetAxis("Horizontal");
        float moveVertical = Input.GetAxis("Vertical");

        if (rb.velocity.magnitude < maxSpeed)
        {

            Vector2 movement = new Vector2(moveHorizontal, moveVertical);
            rb.AddForce(movement * moveForce);
            // For example, mass 3, speed 1 and full diagonal input (magnitude about 1.41) cost
            // 0.01 * 1.41 * 3, about 0.042 energy per step.
            energy.energy -= 0.01f * movement.magnitude * moveForce;
        }
        if (((rb.velocity.x < 0) && (moveHorizontal > 0)) || ((rb.velocity.x > 0) && (moveHorizontal < 0)))
        {
            // The force scales with changeDirMod squared, once in the vector and once in the
            // multiplier, and the energy cost scales the same way.
            Vector2 movement = new Vector2(changeDirMod * moveHorizontal, 0);
            rb.AddForce(movement * moveForce * changeDirMod);
            energy.energy -= 0.01f * movement.magnitude * moveForce * changeDirMod;
        }
        if (((rb.velocity.y < 0) && (moveVertical > 0)) || ((rb.velocity.y > 0) && (moveVertical < 0)))
        {
            Vector2 movement = new Vector2(0, changeDirMod * moveVertical);
            rb.AddForce(movement * moveForce * changeDirMod);
            energy.energy -= 0.01f * movement.magnitude * moveForce * changeDirMod;
        }
    }
}
