// Stand-in for the Unity engine (not Unity's code): bodies and box colliders that meet, with no solver.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Sends trigger and collision messages for overlapping box colliders, but never moves, stops
    /// or separates bodies.
    /// </summary>
    public enum ForceMode
    {
        VelocityChange,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public Quaternion rotation
        {
            get => transform.rotation;
            set => transform.rotation = value;
        }

        /// <summary>
        /// Moves the body at once, unlike Unity, which applies MovePosition during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 p) => position = p;
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    //a box along the world axes, scaled with its object
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal bool Overlaps(BoxCollider o)
        {
            Vector3 d = transform.TransformPoint(center) - o.transform.TransformPoint(o.center);
            Vector3 h = (Vector3.Scale(size, transform.lossyScale) + Vector3.Scale(o.size, o.transform.lossyScale)) / 2;
            // Ignores rotation, unlike Unity, whose box colliders turn with their object.
            return System.Math.Abs(d.x) < System.Math.Abs(h.x) && System.Math.Abs(d.y) < System.Math.Abs(h.y) && System.Math.Abs(d.z) < System.Math.Abs(h.z);
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        //every pair of enabled colliders on active objects that overlap, one of them with a body, not both on the same one
        internal static void Step()
        {
            List<BoxCollider> colliders = Frame.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
            var now = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Rigidbody a = colliders[i].GetComponentInParent<Rigidbody>(), b = colliders[j].GetComponentInParent<Rigidbody>();
                    if ((a != null || b != null) && a != b && colliders[i].Overlaps(colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p)).ToList())
            {
                Tell(a, b, "OnTriggerExit");
            }
            foreach ((Collider a, Collider b) in now)
            {
                Tell(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            touching = new HashSet<(Collider, Collider)>(now);
        }

        //triggers hear of each other, solid colliders only of meeting
        static void Tell(Collider a, Collider b, string message)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Frame.Send(a.gameObject, message, b);
                Frame.Send(b.gameObject, message, a);
            }
            else if (message == "OnTriggerEnter")
            {
                // Unity also sends OnCollisionStay and OnCollisionExit; this stub sends only the
                // enter message.
                Frame.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                Frame.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
            }
        }
    }
}
