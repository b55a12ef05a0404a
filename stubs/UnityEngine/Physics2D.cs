// Stand-in for the Unity engine: plain 2D physics on box colliders, with contact and trigger messages.
namespace UnityEngine {
    /// <summary>
    /// In this stub friction and bounciness are never read, and a contact only zeroes the velocity
    /// on the pushed axis, whereas Unity applies both.
    /// </summary>
    public class PhysicsMaterial2D : Object {
        public float friction, bounciness;
    }

    public class Collider2D : Component {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool simulated = true;
    }

    public class Collision2D {
        public GameObject gameObject;
    }

    public struct RaycastHit2D {
        public Collider2D collider;
    }

    public static class Physics2D {
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new(), overlapping = new();

        // The active colliders of objects that take part: no Rigidbody2D, or a simulated one.
        static List<BoxCollider2D> Colliders() => Engine.Active<BoxCollider2D>().Where(c => c.GetComponent<Rigidbody2D>()?.simulated != false).ToList();

        // How deep two boxes overlap on each axis; a negative depth is the gap between them.
        static (float x, float y) Overlap(BoxCollider2D a, BoxCollider2D b) {
            Vector2 p = a.transform.position, q = b.transform.position;
            return ((a.size.x + b.size.x) / 2 - MathF.Abs(p.x - q.x), (a.size.y + b.size.y) / 2 - MathF.Abs(p.y - q.y));
        }

        internal static void Step() {
            var colliders = Colliders();
            foreach (var body in Engine.Active<Rigidbody2D>().Where(b => b.simulated)) {
                body.velocity.y -= 9.81f * body.gravityScale * Engine.deltaTime;
                body.transform.position += (Vector3)(body.velocity * Engine.deltaTime);
                var own = body.GetComponent<BoxCollider2D>();
                if (own == null || own.isTrigger) continue;
                foreach (var solid in colliders.Where(c => c != own && !c.isTrigger)) {
                    var (x, y) = Overlap(own, solid);
                    if (x <= 0 || y <= 0) continue;
                    // Out along the shallower axis; a solid with a body of its own is pushed instead.
                    Vector2 p = own.transform.position, q = solid.transform.position;
                    var away = x < y ? new Vector3(MathF.Sign(p.x - q.x) * x, 0, 0) : new Vector3(0, MathF.Sign(p.y - q.y) * y, 0);
                    if (solid.GetComponent<Rigidbody2D>() != null) {
                        solid.transform.position -= away;
                        continue;
                    }
                    body.transform.position += away;
                    if (x < y) body.velocity.x = 0;
                    else body.velocity.y = 0;
                }
            }

            colliders = Colliders();
            var touchingNow = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var overlappingNow = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++) {
                for (int j = i + 1; j < colliders.Count; j++) {
                    var (a, b) = (colliders[i], colliders[j]);
                    var (x, y) = Overlap(a, b);
                    // Here a trigger meeting another collider raises trigger messages even when
                    // neither has a Rigidbody2D, unlike Unity, which needs a Rigidbody2D on one of
                    // the pair.
                    if (a.isTrigger || b.isTrigger) {
                        if (x > 0 && y > 0) overlappingNow.Add((a, b));
                    }
                    else if (x > -0.01f && y > -0.01f && (a.GetComponent<Rigidbody2D>() ?? b.GetComponent<Rigidbody2D>()) != null) {
                        touchingNow.Add((a, b));
                    }
                }
            }
            // This stub sends only the enter messages, with no OnCollisionExit2D or stay messages,
            // whereas Unity sends exit messages when a contact ends.
            foreach (var (a, b) in touchingNow.Except(touching)) {
                Engine.SendToBehaviours(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                Engine.SendToBehaviours(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
            }
            foreach (var (a, b) in overlappingNow.Except(overlapping)) {
                Engine.SendToBehaviours(a.gameObject, "OnTriggerEnter2D", b);
                Engine.SendToBehaviours(b.gameObject, "OnTriggerEnter2D", a);
            }
            foreach (var (a, b) in overlapping.Except(overlappingNow)) {
                Engine.SendToBehaviours(a.gameObject, "OnTriggerExit2D", b);
                Engine.SendToBehaviours(b.gameObject, "OnTriggerExit2D", a);
            }
            touching = touchingNow;
            overlapping = overlappingNow;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, LayerMask layerMask) => Colliders().FirstOrDefault(c => {
            Vector2 p = c.transform.position;
            var dx = MathF.Max(MathF.Abs(point.x - p.x) - c.size.x / 2, 0);
            var dy = MathF.Max(MathF.Abs(point.y - p.y) - c.size.y / 2, 0);
            return (layerMask.value & 1 << c.gameObject.layer) != 0 && dx * dx + dy * dy <= radius * radius;
        });

        /// <summary>
        /// The nearest collider that the segment meets; one that holds the origin is met at 0.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) {
            var hit = new RaycastHit2D();
            var nearest = float.MaxValue;
            var d = direction * (1 / direction.magnitude);
            foreach (var c in Colliders()) {
                Vector2 p = c.transform.position;
                float enter = 0, leave = distance;
                foreach (var (from, step, centre, half) in new[] { (origin.x, d.x, p.x, c.size.x / 2), (origin.y, d.y, p.y, c.size.y / 2) }) {
                    if (step == 0) {
                        if (MathF.Abs(from - centre) > half) leave = -1;
                        continue;
                    }
                    float t1 = (centre - half - from) / step, t2 = (centre + half - from) / step;
                    enter = MathF.Max(enter, MathF.Min(t1, t2));
                    leave = MathF.Min(leave, MathF.Max(t1, t2));
                }
                if (enter <= leave && enter < nearest) {
                    nearest = enter;
                    hit.collider = c;
                }
            }
            return hit;
        }
    }
}
