// Stand-in for the Unity engine: objects, components, behaviours and transforms, with only the
// members that src/ and the start call. Not the engine; real enough that the scripts run as they
// would under it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>False once the object is destroyed, as under the engine.</summary>
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        /// <summary>
        /// Copies the whole hierarchy of original into the scene at once. Fields are copied one by
        /// one; a reference that lay inside the copied hierarchy points at its copy, any other
        /// reference stays.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            var sources = Engine.Hierarchy(original).ToList();
            foreach (GameObject source in sources)
            {
                var copy = new GameObject();
                copies[source] = copy;
                foreach (Component c in source.components)
                {
                    var cc = (Component)Activator.CreateInstance(c.GetType());
                    copy.components.Add(cc);
                    copies[c] = cc;
                }
            }
            foreach (var pair in copies)
                CopyFields(pair.Key, pair.Value, copies);

            var root = (GameObject)copies[original];
            root.name = original.name + "(Clone)";
            root.transform.parentTransform = null;
            root.transform.position = position;
            root.transform.rotation = rotation;
            return root;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
        {
            for (Type t = from.GetType(); t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields are copied here as well, unlike Unity, which clones only
                    // serialized fields and leaves other private fields at their defaults.
                    if (f.IsDefined(typeof(NonSerializedAttribute)))
                        continue;
                    object value = f.GetValue(from);
                    if (value is Object o && copies.TryGetValue(o, out Object mapped))
                        value = mapped;
                    else if (value is Object[] array)
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] != null && copies.TryGetValue(copy[i], out Object m))
                                copy[i] = m;
                        value = copy;
                    }
                    f.SetValue(to, value);
                }
            }
        }

        /// <summary>Destroys the object, its components and children at the end of the frame.</summary>
        public static void Destroy(GameObject obj)
        {
            if (obj)
                Engine.toDestroy.Add(obj);
        }

        /// <summary>Releases any other object, such as a renderer's own material, at once.</summary>
        public static void Destroy(Object obj)
        {
            // This takes effect at once in this stub, unlike Unity, which delays every Destroy
            // until the end of the current frame.
            obj.destroyed = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.Live().SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        bool active = true;
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool prefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        internal GameObject()
        {
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes in this stub, unlike Unity, which also sends OnEnable or
            // OnDisable to the object's behaviours.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty result in this stub, unlike Unity, which
            // throws.
            return Engine.Live().Where(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        [NonSerialized] internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// Parent chain with local position, rotation and scale. Rotate turns in local space; setting
    /// parent keeps the world pose.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                Vector3 s = lossyScale;
                parentTransform = value;
                position = p;
                rotation = r;
                localScl = value == null ? s : Vector3.Scale(s, Vector3.Reciprocal(value.lossyScale));
            }
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPos + localRot * Vector3.Scale(localScl, point);
            return parentTransform == null ? p : parentTransform.TransformPoint(p);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            return Vector3.Scale(Quaternion.Inverse(localRot) * (p - localPos), Vector3.Reciprocal(localScl));
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }
}
