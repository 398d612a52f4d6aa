// Stand-in for the Unity engine's physics: rigid bodies (mass 1) integrated at each fixed step,
// colliders as axis-aligned boxes of their object's world position and scale, a body resting on
// the top of a static solid and settling level there, and the trigger and collision messages. No
// angular velocity is simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public float angularDrag = 0.05f;
        internal Vector3 force;

        public void AddForce(Vector3 f)
        {
            force = force + f;
        }

        /// <summary>
        /// The force is given in the body's own axes.
        /// </summary>
        public void AddRelativeForce(Vector3 f)
        {
            force = force + transform.rotation * f;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t is not null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body is not null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal Vector3 min
        {
            get { return transform.position - Size() * 0.5f; }
        }

        internal Vector3 max
        {
            get { return transform.position + Size() * 0.5f; }
        }

        Vector3 Size()
        {
            Vector3 scale = transform.lossyScale;
            return new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z));
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 a = min, b = max, c = other.min, d = other.max;
            return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
        }
    }

    public class BoxCollider : Collider
    {
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    internal static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        // How fast a resting body's tilt eases back, a share of it a second.
        const float Settle = 3f;
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Moves the bodies, then finds what their colliders overlap: triggers get OnTriggerStay on
        /// both sides; a solid lifts the body onto its top and both sides get OnCollisionExit for
        /// contacts that ended, then OnCollisionEnter or OnCollisionStay.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Engine.Live<Rigidbody>())
            {
                body.velocity = body.velocity + (body.useGravity ? gravity + body.force : body.force) * dt;
                body.force = Vector3.zero;
                body.transform.position = body.transform.position + body.velocity * dt;
            }

            List<Collider> colliders = Engine.Live<Collider>();
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            foreach (Collider own in colliders)
            {
                Rigidbody body = own.attachedRigidbody;
                if (body is null)
                {
                    continue;
                }
                float lift = 0f;
                foreach (Collider other in colliders)
                {
                    if (other.attachedRigidbody is not null || !own.Overlaps(other))
                    {
                        continue;
                    }
                    if (own.isTrigger || other.isTrigger)
                    {
                        Engine.SendMessage(own.gameObject, "OnTriggerStay", other);
                        Engine.SendMessage(other.gameObject, "OnTriggerStay", own);
                    }
                    else
                    {
                        lift = Math.Max(lift, other.max.y - own.min.y);
                        touching.Add((own, other));
                    }
                }
                if (lift > 0f)
                {
                    body.transform.position = body.transform.position + Vector3.up * lift;
                    body.velocity.y = Math.Max(body.velocity.y, 0f);
                    Level(body.transform, dt);
                }
            }

            foreach ((Collider own, Collider other) in contacts)
            {
                if (!touching.Contains((own, other)))
                {
                    Touch(own, other, "OnCollisionExit");
                }
            }
            foreach ((Collider own, Collider other) in touching)
            {
                Touch(own, other, contacts.Contains((own, other)) ? "OnCollisionStay" : "OnCollisionEnter");
            }
            contacts = touching;
        }

        /// <summary>
        /// A body resting on a flat top settles level, its heading kept.
        /// </summary>
        static void Level(Transform body, float dt)
        {
            Vector3 forward = body.localRotation * Vector3.forward;
            Quaternion level = Quaternion.Euler(0f, (float)(Math.Atan2(forward.x, forward.z) * 180.0 / Math.PI), 0f);
            body.localRotation = Quaternion.Lerp(body.localRotation, level, Settle * dt);
        }

        static void Touch(Collider own, Collider other, string message)
        {
            GameObject body = own.attachedRigidbody.gameObject;
            Engine.SendMessage(body, message, new Collision { gameObject = other.gameObject });
            Engine.SendMessage(other.gameObject, message, new Collision { gameObject = body });
        }
    }
}
