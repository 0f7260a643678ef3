// Plain stand-in for the Unity engine, not the engine itself: box colliders centred on their
// object, a character controller that stops at the floor, and bodies moved by their velocity.
using System;

namespace UnityEngine
{
    /// <summary>An axis-aligned box of the given size around the object's position plus center.</summary>
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position + center, b = other.transform.position + other.center;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2
                && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2
                && Math.Abs(a.z - b.z) < (size.z + other.size.z) / 2;
        }
    }

    public class CharacterController : Collider
    {
        /// <summary>Whether the last move reached the floor.</summary>
        public bool isGrounded { get; private set; }

        /// <summary>Shifts the object, stopping at the floor y = 0.</summary>
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0;
            p.y = Math.Max(p.y, 0);
            transform.position = p;
        }
    }

    /// <summary>Mass 1 and no gravity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
    }

    public class Collision
    {
    }
}
