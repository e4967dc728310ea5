/*
 * Stand-in for the Unity engine, not the engine itself: simple 2D physics. Each step a body's
 * velocity changes by its summed forces over its mass and its position by its velocity; a hinged
 * body keeps its distance to the connected body and turns around it; circle colliders that begin
 * to overlap both get OnCollisionEnter2D.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Engine.Components<CircleCollider2D>().Where(c => ((Vector2)c.transform.position - point).magnitude <= radius + c.radius).ToArray<Collider2D>();

        internal static void Step()
        {
            List<Rigidbody2D> bodies = Engine.Components<Rigidbody2D>();
            List<HingeJoint2D> joints = Engine.Components<HingeJoint2D>().FindAll(j => j.connectedBody && j.GetComponent<Rigidbody2D>());
            foreach (Rigidbody2D body in bodies)
            {
                body.velocity += body.force * (Time.deltaTime / body.mass);
                body.force = Vector2.zero;
            }
            foreach (HingeJoint2D joint in joints)
            {
                joint.Measure();
            }
            foreach (Rigidbody2D body in bodies.Where(b => !joints.Exists(j => j.gameObject == b.gameObject)))
            {
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            foreach (HingeJoint2D joint in joints)
            {
                joint.Turn();
            }

            List<CircleCollider2D> colliders = Engine.Components<CircleCollider2D>();
            HashSet<(CircleCollider2D, CircleCollider2D)> overlapping = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>())
                        && ((Vector2)(a.transform.position - b.transform.position)).magnitude < a.radius + b.radius)
                    {
                        overlapping.Add((a, b));
                        if (!touching.Contains((a, b)) && !touching.Contains((b, a)))
                        {
                            Collide(a, b);
                            Collide(b, a);
                        }
                    }
                }
            }
            touching = overlapping;
        }

        static void Collide(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().Where(b => b.awake && b.enabled).ToArray())
            {
                Engine.Send(behaviour, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
        internal Vector2 force;

        public void AddForce(Vector2 force)
        {
            this.force += force;
        }
    }

    public enum RigidbodyConstraints2D { None }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
        public float maxMotorTorque;
    }

    // The body turns around the connected body's position. jointSpeed is that angular speed in
    // degrees per second, counterclockwise; once a motor is set, it holds it at motorSpeed.
    public class HingeJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public Vector2 anchor;
        public Vector2 connectedAnchor;
        public bool enableCollision;
        JointMotor2D jointMotor;
        bool useMotor;
        Vector2 offset;

        public float jointSpeed { get; private set; }

        public JointMotor2D motor
        {
            get => jointMotor;
            set
            {
                jointMotor = value;
                useMotor = true;
            }
        }

        internal void Measure()
        {
            offset = transform.position - connectedBody.transform.position;
            Vector2 relative = GetComponent<Rigidbody2D>().velocity - connectedBody.velocity;
            jointSpeed = useMotor ? jointMotor.motorSpeed
                : (offset.x * relative.y - offset.y * relative.x) / (offset.x * offset.x + offset.y * offset.y) * 180 / MathF.PI;
        }

        internal void Turn()
        {
            float turn = jointSpeed * MathF.PI / 180, angle = turn * Time.deltaTime;
            Vector2 turned = new Vector2(offset.x * MathF.Cos(angle) - offset.y * MathF.Sin(angle), offset.x * MathF.Sin(angle) + offset.y * MathF.Cos(angle));
            transform.position = connectedBody.transform.position + (Vector3)turned;
            GetComponent<Rigidbody2D>().velocity = connectedBody.velocity + new Vector2(-turned.y, turned.x) * turn;
        }
    }
}
