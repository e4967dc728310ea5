/*
 * Applies inverse-square attraction each physics step between this body and every other collider
 * within 20 times its x scale. For each pair the force is m1 * m2 * gravityModifier / d^2, pulling
 * the other body toward this one and this one toward it. Bodies on layer 8 receive no force, and
 * children of this transform are skipped.
 */
using UnityEngine;

public class Gravity : MonoBehaviour
{
    public static float gravityModifier = 8f;

    public Rigidbody2D selfRigidbody;

    // Start is called before the first frame update
    void Start()
    {
        selfRigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (selfRigidbody != null)
        {
            GravityForce();
        }
    }

    void GravityForce()
    {
        Vector2 pos = transform.position;

        Vector3 scale = selfRigidbody.gameObject.transform.localScale;

        Collider2D[] cols = Physics2D.OverlapCircleAll(pos, scale.x * 20);
        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].gameObject != selfRigidbody.gameObject)
            {
                if (selfRigidbody != null)
                {
                    Vector2 dirVec = cols[i].transform.position - transform.position;
                    float dist = dirVec.magnitude;
                    dirVec = dirVec.normalized;

                    Rigidbody2D otherRigidbody = cols[i].gameObject.GetComponent<Rigidbody2D>();
                    if (cols[i].transform.parent != transform)
                    {
                        if (cols[i].gameObject.layer != 8)
                        {
                            // For example, masses 2 and 3 at distance 4 with modifier 8 give 2 * 3
                            // * 8 / 16 = 3 units of force. The -1 points the force back toward
                            // this body.
                            otherRigidbody.AddForce(dirVec * otherRigidbody.mass * selfRigidbody.mass * gravityModifier / Mathf.Pow(dist, 2) * (-1));
                        }
                        if (gameObject.layer != 8)
                        {
                            selfRigidbody.AddForce(dirVec * otherRigidbody.mass * selfRigidbody.mass * gravityModifier / Mathf.Pow(dist, 2));
                        }
                    }
                }
            }
        }
    }
}
