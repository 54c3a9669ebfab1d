// A stand-in for the Unity engine, not the engine: 2D bodies and circle colliders. Each step moves
// bodies by their velocity, holds jointed bodies, and reports circles that start or stop overlapping.
// No gravity, no collision response.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
    }

    /// <summary>A circle about its object's position.</summary>
    public class Collider2D : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;

        internal bool Overlaps(Vector2 point, float otherRadius) => (transform.position - (Vector3)point).magnitude < radius + otherRadius;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class FixedJoint2D : Component
    {
        Rigidbody2D body;
        internal Vector3 offset;

        /// <summary>Keeps the body at the offset it has when it is joined.</summary>
        public Rigidbody2D connectedBody
        {
            get => body;
            set
            {
                body = value;
                offset = value.transform.position - transform.position;
            }
        }
    }

    public static class Physics2D
    {
        internal static List<(Collider2D, Collider2D)> overlaps = new List<(Collider2D, Collider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Engine.Find<Collider2D>(true).Find(c => (layerMask >> c.gameObject.layer & 1) == 1 && c.Overlaps(point, radius));

        internal static void Step()
        {
            // Bodies move by velocity alone: no gravity, drag or angular velocity, where Unity
            // applies gravity by default.
            foreach (Rigidbody2D body in Engine.Find<Rigidbody2D>(true))
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            foreach (FixedJoint2D joint in Engine.Find<FixedJoint2D>(true))
                if (joint.connectedBody) joint.connectedBody.transform.position = joint.transform.position + joint.offset;

            List<Collider2D> colliders = Engine.Find<Collider2D>(true);
            var now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) && a.Overlaps(b.transform.position, b.radius))
                        now.Add((a, b));
                }
            List<(Collider2D, Collider2D)> before = overlaps;
            overlaps = now;
            foreach (var pair in now)
                if (!before.Contains(pair)) Report(pair, "Enter");
            foreach (var pair in before)
                if (!now.Contains(pair)) Report(pair, "Exit");
        }

        static void Report((Collider2D a, Collider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            if (trigger)
            {
                Engine.Send(pair.a.gameObject, "OnTrigger" + phase + "2D", pair.b);
                Engine.Send(pair.b.gameObject, "OnTrigger" + phase + "2D", pair.a);
            }
            else if (phase == "Enter")
            {
                // Only entering gives a collision message and nothing pushes bodies apart; Unity
                // also sends OnCollisionStay2D and OnCollisionExit2D and resolves the overlap.
                Engine.Send(pair.a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = pair.b.gameObject });
                Engine.Send(pair.b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = pair.a.gameObject });
            }
        }
    }
}
