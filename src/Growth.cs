/*
 * Keeps a body's mass, scale, collider radius and light range consistent, treating mass as the
 * area of a disc whose diameter is the x scale. While growing, mass rises by 1% per second times
 * growthRate, and non-player bodies above criticalMass switch to supernova. A supernova shrinks
 * the body fast and plays the explosion sound. At mass 0.1 or less it spawns particles, frees
 * Satellite and MainCamera children, ends the game for the player and destroys the object.
 * StarGravity and Spawning also call Grow and ChangeSize.
 */
using UnityEngine;

public class Growth : MonoBehaviour
{
    public Transform growingObject;
    Rigidbody2D objectRigidBody;
    CircleCollider2D objectCollider;
    Light objectLight;
    public bool growing;
    public bool superNova;
    public float growthRate = 1f;
    public int criticalMass = 20;

    public ParticleSystem superNovaParticles;


    // Start is called before the first frame update
    void Awake()
    {
        objectRigidBody = GetComponent<Rigidbody2D>();
        objectCollider = GetComponent<CircleCollider2D>();

        if (growingObject == null)
        {
            // GetComponentInChildren also searches this object itself, so it can return this
            // object's own transform.
            growingObject = GetComponentInChildren<Transform>();

            if (growingObject == null)
            {
                growing = false;
            }
        }

        objectLight = growingObject.GetComponent<Light>();

        // Mass is pi * r^2, with r half the x scale; a scale of 2 gives mass pi, about 3.14.
        objectRigidBody.mass = Mathf.PI * Mathf.Pow(growingObject.localScale.x / 2, 2);
        objectCollider.radius = growingObject.localScale.x / 2;

    }

    // Update is called once per frame
    void Update()
    {
        if (growing)
        {

            Grow(objectRigidBody.mass * growthRate * Time.deltaTime / 100);
        }
        else if (superNova)
        {
            SuperNova();
        }
    }

    void SuperNova()
    {
        // Loses 10 times its mass per second; over a 0.02 second frame, mass drops by 20%.
        Grow(-objectRigidBody.mass * Time.deltaTime * 10);

        AudioSource ExplosionAudio = GameObject.Find("ExplosionAudio").GetComponent<AudioSource>();

        // Starts the sound only when it is not already playing, because this runs every frame.
        if (!ExplosionAudio.isPlaying)
        {
          ExplosionAudio.Play();
        }

        // Shrinking is proportional and never reaches exactly zero, so a threshold ends it.
        if (objectRigidBody.mass <= .1)
        {
            Instantiate(superNovaParticles, transform.position, transform.rotation);
            ChangeSize(0);
            superNova = false;

            // Un-parent and orphan children (while removing camera)
            int i;
            System.Collections.Generic.List<Transform> toUnparent = new System.Collections.Generic.List<Transform>();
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
                GameObject.Find("ButtonHandler").GetComponent<GameOverHandler>().GameOver((int)UIController.points);
            }
            print("lol");
            Destroy(gameObject);
        }
    }

  public void GoSuperNova()
  {
    growing = false;
    superNova = true;
  }

    public void Grow(float mass)
    {
        objectRigidBody.mass += mass;
        ChangeSize(objectRigidBody.mass);

        // Go supernova
        if (objectRigidBody.mass > criticalMass && objectRigidBody.gameObject.transform.tag != "Player")
        {
          GoSuperNova();
        }
    }

    public void ChangeSize(float mass)
    {
        // This inverts the mass formula as diameter = 2 * sqrt(mass / pi); mass pi gives scale 2,
        // and mass 0 gives scale 0.
        growingObject.localScale = Vector3.one * 2 * Mathf.Pow(mass / Mathf.PI, 0.5f);
        objectCollider.radius = growingObject.localScale.x / 2;

        if (objectLight)
        {
            objectLight.range = growingObject.localScale.x * 5;
        }
    }
}
