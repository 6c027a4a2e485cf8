// Stand-in for the Unity engine, not Unity's code: a small 2D physics step. Bodies move by their
// velocity and gravity, are pushed out of solid colliders that have no body, and both sides of a
// pair of boxes hear when they start and stop touching. No more physics than that.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float rotation;

        public void MoveRotation(float angle)
        {
            // The angle is set at once; Unity applies MoveRotation during the next physics step.
            rotation = angle;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        // Boxes this close count as touching, so a body resting on the floor stays in contact.
        private const float contactOffset = 0.01f;

        public static Vector2 gravity = new Vector2(0f, -9.81f);

        private static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static Collider2D OverlapPoint(Vector2 point)
        {
            // The one made last lies on top.
            return Colliders().FindLast(c =>
            {
                Vector2 overlap = Overlap(c, point, Vector2.zero);
                return overlap.x >= 0f && overlap.y >= 0f;
            });
        }

        internal static void Step(float deltaTime)
        {
            List<BoxCollider2D> colliders = Colliders();
            HashSet<BoxCollider2D> still = new HashSet<BoxCollider2D>(colliders.FindAll(c => c.GetComponent<Rigidbody2D>() == null));
            foreach (GameObject gameObject in GameObject.live.ToArray())
            {
                Rigidbody2D body = gameObject.GetComponent<Rigidbody2D>();
                if (body == null || !gameObject.activeInHierarchy)
                {
                    continue;
                }
                body.velocity = body.velocity + gravity * (body.gravityScale * deltaTime);
                body.transform.position = (Vector2)body.transform.position + body.velocity * deltaTime;
                BoxCollider2D box = gameObject.GetComponent<BoxCollider2D>();
                if (box == null || !box.enabled || box.isTrigger)
                {
                    continue;
                }
                // Bodies are pushed only out of colliders that have no body, so two bodies pass
                // through each other, unlike in Unity.
                foreach (BoxCollider2D wall in still)
                {
                    if (!wall.isTrigger)
                    {
                        PushOut(body, box, wall);
                    }
                }
            }

            HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    Vector2 overlap = Overlap(a, b.transform.position, b.size * 0.5f);
                    if (a.gameObject != b.gameObject && !(still.Contains(a) && still.Contains(b))
                        && overlap.x >= -contactOffset && overlap.y >= -contactOffset)
                    {
                        touching.Add((a, b));
                    }
                }
            }
            foreach ((BoxCollider2D, BoxCollider2D) pair in touching)
            {
                if (!contacts.Contains(pair))
                {
                    Report(pair.Item1, pair.Item2, "Enter");
                }
            }
            foreach ((BoxCollider2D, BoxCollider2D) pair in contacts)
            {
                if (!touching.Contains(pair))
                {
                    Report(pair.Item1, pair.Item2, "Exit");
                }
            }
            contacts = touching;
        }

        // Active, enabled colliders in the order their objects were made.
        private static List<BoxCollider2D> Colliders()
        {
            List<BoxCollider2D> colliders = new List<BoxCollider2D>();
            foreach (GameObject gameObject in GameObject.live)
            {
                BoxCollider2D box = gameObject.GetComponent<BoxCollider2D>();
                if (box != null && box.enabled && gameObject.activeInHierarchy)
                {
                    colliders.Add(box);
                }
            }
            return colliders;
        }

        // How far the box overlaps a box of the given centre and half size, along each axis.
        private static Vector2 Overlap(BoxCollider2D box, Vector2 centre, Vector2 halfSize)
        {
            // Boxes are always axis-aligned here: neither the transform's rotation nor the body's
            // rotation turns them, whereas Unity's boxes rotate with their object.
            Vector2 position = box.transform.position;
            return new Vector2(
                Math.Min(position.x + box.size.x / 2, centre.x + halfSize.x) - Math.Max(position.x - box.size.x / 2, centre.x - halfSize.x),
                Math.Min(position.y + box.size.y / 2, centre.y + halfSize.y) - Math.Max(position.y - box.size.y / 2, centre.y - halfSize.y));
        }

        // Out along the axis of least overlap; the body stops moving into the wall on that axis.
        private static void PushOut(Rigidbody2D body, BoxCollider2D box, BoxCollider2D wall)
        {
            Vector2 overlap = Overlap(box, wall.transform.position, wall.size * 0.5f);
            if (overlap.x <= 0f || overlap.y <= 0f)
            {
                return;
            }
            Vector3 position = body.transform.position;
            if (overlap.x < overlap.y)
            {
                float side = position.x < wall.transform.position.x ? -1f : 1f;
                position.x += side * overlap.x;
                body.velocity.x = body.velocity.x * side < 0f ? 0f : body.velocity.x;
            }
            else
            {
                float side = position.y < wall.transform.position.y ? -1f : 1f;
                position.y += side * overlap.y;
                body.velocity.y = body.velocity.y * side < 0f ? 0f : body.velocity.y;
            }
            body.transform.position = position;
        }

        private static void Report(BoxCollider2D a, BoxCollider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            Notify(a.gameObject, message, trigger ? b : new Collision2D { gameObject = b.gameObject });
            Notify(b.gameObject, message, trigger ? a : new Collision2D { gameObject = a.gameObject });
        }

        private static void Notify(GameObject receiver, string message, object other)
        {
            if (!receiver.destroyed && receiver.activeInHierarchy)
            {
                receiver.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
