/*
 * Drains the player's energy each frame at 10 per unit of mass per second, starting from 1000 per
 * unit of mass. At zero it sends the player supernova and reports the rounded score to
 * GameOverHandler.
 */
using UnityEngine;

public class Energy : MonoBehaviour
{
    private GameObject player;
    private Rigidbody2D playerRigidBody;
    public float energy = -1;



    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerRigidBody = player.GetComponent<Rigidbody2D>();
        energy = playerRigidBody.mass * 1000;
    }

    // Update is called once per frame
    void Update()
    {
        // For example, mass 2 starts with 2000 energy and loses 20 per second, so standing still
        // lasts 100 seconds.
        energy -= playerRigidBody.mass * Time.deltaTime * 10;
        if (energy <= 0)
        {
            energy = 0;
            player.GetComponent<Growth>().GoSuperNova();
            GameObject.Find("ButtonHandler").GetComponent<GameOverHandler>().GameOver((int)Mathf.Round(UIController.points));
            enabled = false;
        }
    }
}
