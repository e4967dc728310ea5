/*
 * Despawns a body once it has stayed more than 30 units from the player for over 10 seconds; the
 * timer resets whenever it comes back in range. After addToOrbit hinges the body, it drives the
 * hinge motor at the joint's current speed with a maximum torque of 1000, which keeps the orbit
 * going. Destroying a hinged body lowers the player's orbit count.
 */
using UnityEngine;

public class NPC : MonoBehaviour
{
    public float minMass;
    public float maxMass;
    public float maxForce;
    public float minRot;
    public float maxRot;

    public GameObject player;

    bool countdown;
    float countdownTime;
    float deadTime = 10;

    public bool setJointSpeed;
    public HingeJoint2D joint;
    bool nextFrame;
    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            if ((transform.position - player.transform.position).magnitude > 30)
            {
                if (!countdown)
                {
                    countdown = true;
                }

                countdownTime += Time.deltaTime;
                if (countdownTime > deadTime)
                {
                    Destroy(this.gameObject);
                }
            }
            else if (countdown)
            {
                countdownTime = 0;
                countdown = false;
            }
        }
    }
    void FixedUpdate()
    {
        // The motor is set on the second FixedUpdate after setJointSpeed is raised, so jointSpeed
        // is read only after the new joint has been simulated once.
        if (setJointSpeed)
        {
            if (nextFrame)
            {
                JointMotor2D newJointMotor = new JointMotor2D();
                newJointMotor.motorSpeed = joint.jointSpeed;
                newJointMotor.maxMotorTorque = 1000;
                joint.motor = newJointMotor;
                setJointSpeed = false;
                nextFrame = false;
            }
            else
            {
                nextFrame = true;
            }
        }
    }
    private void OnDestroy()
    {
        if (GetComponent<HingeJoint2D>() && player != null)
        {
            player.GetComponent<addToOrbit>().orbits -= 1;
        }
    }
}
