// A stand-in for the Unity engine: bodies and trigger boxes. The engine's physics step moves them and finds their overlaps.
using System;

namespace UnityEngine
{
    public enum ForceMode
    {
        Acceleration
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        // Radians a second; the stand-in turns the body about y only.
        public Vector3 angularVelocity;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force * Time.deltaTime;
        }
    }

    // An axis-aligned box of the given size around its object.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position;
            Vector3 reach = (size + other.size) / 2f;
            return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
        }
    }

    public class Collision
    {
    }
}
