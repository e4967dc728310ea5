/*
 * Spawns a random sun or planet prefab at random intervals; each spawn is a sun with probability
 * sunRate. It places the body 25 units from the player in a random direction and gives it a random
 * mass within the prefab's range. It also gives the body a random push and spin, resizes it to its
 * mass, and links it to the player so it can despawn and adjust the orbit count.
 */
using UnityEngine;

public class Spawning : MonoBehaviour
{
    public NPC[] suns;
    public NPC[] planets;
    [Range(0, 1)]
    public float sunRate = .5f;

    public float spawnFrequency = 1f;
    float nextSpawn;

    public GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        nextSpawn = Random.Range(0.5f, 1.5f) * spawnFrequency + Time.time;
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time >= nextSpawn)
        {
            Spawn();
        }
    }

    void Spawn()
    {
        // The next spawn comes between 0.5 and 1.5 times spawnFrequency seconds later; with the
        // default of 1, that is 0.5 to 1.5 seconds.
        nextSpawn = Random.Range(0.5f, 1.5f) * spawnFrequency + Time.time;

        NPC toSpawn;

        if (Random.value <= sunRate)
        {
            toSpawn = Object.Instantiate(suns[Random.Range(0, suns.Length)]);
        }
        else
        {
            toSpawn = Object.Instantiate(planets[Random.Range(0, planets.Length)]);
        }

        if (player != null)
        {
            toSpawn.transform.position = 
              new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0).normalized * 25f 
              + player.transform.position;
        }

        Rigidbody2D toSpawnRigidbody = toSpawn.GetComponent<Rigidbody2D>();
        toSpawnRigidbody.mass = Random.Range(toSpawn.minMass, toSpawn.maxMass);
        // The push is mass * 500 * a value between 10% and 100% of maxForce, so heavier bodies get
        // proportionally more force and similar acceleration.
        toSpawnRigidbody.AddForce(new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized 
          * toSpawnRigidbody.mass * 500 
          * Random.Range(toSpawn.maxForce * .1f, toSpawn.maxForce));
        toSpawn.GetComponent<Growth>().ChangeSize(toSpawnRigidbody.mass);

        toSpawn.player = player;
        toSpawn.GetComponentInChildren<Rotate>().rotationSpeed = Random.Range(toSpawn.minRot, toSpawn.maxRot);
    }
}
