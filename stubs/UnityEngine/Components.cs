// Stand-in for the Unity engine: sound, sprites, materials, the animator and the wheel's 3D body.
namespace UnityEngine {
    public class AudioClip : Object {
    }

    public class Sprite : Object {
    }

    /// <summary>
    /// The speaker: playing prints the clip's name.
    /// </summary>
    public class AudioSource : Component {
        public AudioClip clip;

        public void Play() => Engine.Print("♪ " + clip.name);
    }

    public class Renderer : Component {
        public Material material;
    }

    public class SpriteRenderer : Renderer {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Material : Object {
        public readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public void SetFloat(int nameID, float value) => floats[nameID] = value;
    }

    public static class Shader {
        // A property's id is its place in this list.
        public static readonly List<string> properties = new List<string>();

        public static int PropertyToID(string name) {
            if (!properties.Contains(name)) properties.Add(name);
            return properties.IndexOf(name);
        }
    }

    public class Animator : Component {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string state;

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.GetValueOrDefault(name);

        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;

        internal override Component Copy(GameObject owner) {
            var copy = (Animator)base.Copy(owner);
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    public enum ForceMode { Acceleration }

    public class Rigidbody : Component {
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7;

        /// <summary>
        /// The torque is an acceleration over one fixed step; the spin stays within maxAngularVelocity.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) {
            angularVelocity += torque * Engine.deltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity * (maxAngularVelocity / angularVelocity.magnitude);
        }
    }
}
