/*
 * Each frame, finds colliders within 10 times the model's x scale and hinges those that qualify
 * into orbit around this body. A body qualifies when it is not this object, has no hinge yet, is
 * no heavier than this body, and moves within 3 degrees of perpendicular to the line between them.
 * IsViableJoint stores the candidate's Rigidbody2D in otherRb2d, and IsRightAngle and AttatchJoint
 * then read it. IsViableJoint must therefore stay first in the condition chain.
 */
using UnityEngine;

public class addToOrbit : MonoBehaviour
{
    private Rigidbody2D rb2d;

    HingeJoint2D orbit;
    public Rotate model;
    public int orbits;

    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// Awards 1000 points, counts the orbit, releases the body's constraints and hinges it to this
    /// Rigidbody2D, with the anchor at the offset from the body to this object. NPC then sets the
    /// motor speed, and layer 8 marks the body as captured.
    /// </summary>
    void AttatchJoint(Collider2D body)
    {
        UIController.points += 1000;
        orbits += 1;
        otherRb2d.constraints = RigidbodyConstraints2D.None;
        NPC attachingNpc = body.GetComponent<NPC>();
        HingeJoint2D attachingJoint = body.gameObject.AddComponent<HingeJoint2D>();
        attachingJoint.connectedBody = rb2d;
        attachingJoint.anchor = transform.position - body.transform.position;
        attachingJoint.connectedAnchor = Vector2.zero;
        attachingJoint.enableCollision = true;
        attachingNpc.joint = attachingJoint;
        attachingNpc.setJointSpeed = true;
        body.gameObject.layer = 8;
    }

    Rigidbody2D otherRb2d;

    bool IsViableJoint(Collider2D body)
    {

        if (body.gameObject == this.gameObject)
        {
            return false;
        }

        // An existing hinge means the body is already captured, so it is never attached or scored
        // twice.
        if (body.GetComponent<HingeJoint2D>())
        {
            return false;
        }

        otherRb2d = body.gameObject.GetComponent<Rigidbody2D>();

        if (otherRb2d.mass > rb2d.mass)
        {
            return false;
        }

        return true;
    }

    bool IsRightSpeed(Collider2D body)
    {
        return true;
    }

    bool IsRightAngle(Collider2D body)
    {
        Vector2 directionToOrbitor = body.gameObject.transform.position - transform.position;

        float degToOrbit = Vector2.SignedAngle(directionToOrbitor, otherRb2d.velocity);
        // Accepts angles strictly between 87 and 93 degrees, or between -93 and -87. For example,
        // 90 passes and 80 fails.
        if (degToOrbit < -87 && degToOrbit > -93 || degToOrbit > 87 && degToOrbit < 93)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    void Update()
    {
        Collider2D[] otherBodies = Physics2D.OverlapCircleAll(transform.position, 10 * model.transform.localScale.x);
        for (int i = 0; i < otherBodies.Length; i++)
        {
            if (IsViableJoint(otherBodies[i]) && IsRightAngle(otherBodies[i]) && IsRightSpeed(otherBodies[i]))
            {
                AttatchJoint(otherBodies[i]);
            }
        }
    }
}
