// Stand-in for the Unity engine's cameras, renderers, sound and colliders (Unity 4 API). Art and
// sound are blank placeholders: a texture or clip is just a name, and playing a clip prints it.
// Written for this project; not Unity's code.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float farClipPlane = 1000f;
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        /// <summary>Perspective projection into pixels of this camera's part of the screen; z is the depth.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float w = rect.width * Screen.width, h = rect.height * Screen.height;
            float half = (float)Math.Tan(fieldOfView * Math.PI / 360) * v.z;
            return new Vector3(rect.x * Screen.width + (1 + v.x / (half * w / h)) * w / 2, rect.y * Screen.height + (1 + v.y / half) * h / 2, v.z);
        }
    }

    public class Texture : Object
    {
        public Texture(string name)
        {
            this.name = name;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };
        /// <summary>
        /// Gives the first entry of materials itself, unlike Unity, where material makes a copy of
        /// the first material for this renderer alone on first use.
        /// </summary>
        public Material material { get { return materials[0]; } }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine("[sound] " + (clip == null ? "none" : clip.name));
        }

        public void Stop()
        {
            Console.WriteLine("[sound] stop");
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>Axis-aligned boxes in world space; rotation is left out.</summary>
        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = transform.position + center, b = other.transform.position + other.center;
            Vector3 sa = Vector3.Scale(size, transform.lossyScale), sb = Vector3.Scale(other.size, other.transform.lossyScale);
            return Math.Abs(a.x - b.x) * 2 < Math.Abs(sa.x) + Math.Abs(sb.x) && Math.Abs(a.y - b.y) * 2 < Math.Abs(sa.y) + Math.Abs(sb.y)
                && Math.Abs(a.z - b.z) * 2 < Math.Abs(sa.z) + Math.Abs(sb.z);
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; private set; }

        internal Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored in this stub, unlike Unity, where adding a component that carries
        /// this attribute also adds the required one.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }
}
