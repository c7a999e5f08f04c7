// Stand-in for Unity's Collision2D and ContactPoint2D: plain data handed to OnCollision*2D.
namespace UnityEngine
{
    public struct ContactPoint2D
    {
        private Vector2 contactPoint;
        private Vector2 contactNormal;

        internal ContactPoint2D(Vector2 point, Vector2 normal)
        {
            contactPoint = point;
            contactNormal = normal;
        }

        public Vector2 point
        {
            get { return contactPoint; }
        }

        public Vector2 normal
        {
            get { return contactNormal; }
        }
    }

    // What the receiving object hit: the other collider, its object and body, and the contacts.
    public class Collision2D
    {
        private readonly Collider2D otherCollider;
        private readonly Rigidbody2D otherBody;
        private readonly Vector2 velocity;
        private readonly ContactPoint2D[] contactPoints;

        internal Collision2D(Collider2D other, Rigidbody2D otherRigidbody, Vector2 relativeVelocity, ContactPoint2D[] contacts)
        {
            otherCollider = other;
            otherBody = otherRigidbody;
            velocity = relativeVelocity;
            contactPoints = contacts ?? new ContactPoint2D[0];
        }

        public GameObject gameObject
        {
            get { return otherCollider != null ? otherCollider.gameObject : null; }
        }

        public Rigidbody2D rigidbody
        {
            get { return otherBody; }
        }

        public Vector2 relativeVelocity
        {
            get { return velocity; }
        }

        /// <summary>
        /// Every read returns the same stored array, so changes to it show in later reads, unlike
        /// Unity, which hands out a new array on each read.
        /// </summary>
        public ContactPoint2D[] contacts
        {
            get { return contactPoints; }
        }
    }
}
