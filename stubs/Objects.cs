// Stand-in for the Unity engine (not the engine): objects, components, transforms and behaviours,
// holding only the members that src/ and the example call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 660, 661 // == follows the engine (a destroyed object equals null); Equals stays by reference
namespace UnityEngine
{
    public class Object
    {
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }
        internal virtual bool Gone => false;

        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a is null || a.Gone ? null : a, b is null || b.Gone ? null : b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Engine.Instantiate(original, position);
        public static void Destroy(GameObject obj)
        {
            // Destroying an asset is silently ignored here; Unity refuses it with an error.
            if (obj != null && !obj.isAsset) obj.doomed = true;
        }
        /// <summary>
        /// Returns the bare name; Unity's ToString adds the type in parentheses.
        /// </summary>
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, doomed, gone;
        internal override bool Gone => gone;
        readonly Transform ownTransform;
        public Transform transform => gone ? throw new MissingReferenceException(name) : ownTransform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// No Awake is called here, even on an active object, unlike Unity, which calls it at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy && !isAsset && !Engine.loading) Engine.Wake(this);
        }

        public static GameObject Find(string name) => Engine.Live.FirstOrDefault(o => o.name == name);
        /// <summary>
        /// A tag that is not defined gives null here; Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live.FirstOrDefault(o => o.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live.Where(o => o.tag == tag).ToArray();
    }

    /// <summary>Thrown, as the engine does, when a script reaches into an object that has been destroyed.</summary>
    public class MissingReferenceException : System.Exception
    {
        public MissingReferenceException(string name) : base("The object " + name + " has been destroyed but you are still trying to access it.") { }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Gone => gameObject.gone;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    /// <summary>
    /// Position is the parent's position plus the local offset; rotation is about z only, which is all
    /// a 2D game turns.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }
        public Vector3 position
        {
            // Parent rotation and scale are ignored, unlike Unity, which applies both.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }
        internal Vector3 lossyScale
        {
            get
            {
                var s = localScale;
                for (var p = parentTransform; p != null; p = p.parentTransform)
                    s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
                return s;
            }
        }
        public Transform GetChild(int index) => children[index];

        /// <summary>Moves along the object's own axes, turned by its z rotation.</summary>
        public void Translate(float x, float y, float z)
        {
            float r = eulerAngles.z * Mathf.PI / 180f, cos = (float)System.Math.Cos(r), sin = (float)System.Math.Sin(r);
            position += new Vector3(x * cos - y * sin, x * sin + y * cos, z);
        }
        public void Rotate(float x, float y, float z) =>
            eulerAngles = new Vector3((eulerAngles.x + x) % 360, (eulerAngles.y + y) % 360, (eulerAngles.z + z) % 360);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }
}
