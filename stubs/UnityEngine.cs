// Stand-in for the Unity engine (UnityEngine): only the members the plug-in and its example use.
// GameObjects hold components, clone them, and load the plain-text placeholder asset bundle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        // Copies the object with all its components and children, named as Unity names a copy.
        public static T Instantiate<T>(T original) where T : Object
        {
            // Components are copied field by field, so a copied component's references to the
            // original's transforms or children still point at the original. Unity remaps
            // references inside the copied hierarchy to the copy and runs Awake on the copy's
            // components, and this stub does neither.
            T copy = (T)original.CloneObject();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        internal virtual Object CloneObject()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// No Awake or OnEnable runs here, unlike Unity's CreateInstance.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return Activator.CreateInstance<T>();
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; private set; }

        // Adds the component and, as Unity does for a MonoBehaviour, runs its Awake at once.
        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
            {
                MethodInfo awake = typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (awake != null)
                    awake.Invoke(component, null);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
                if (component is T)
                    return (T)(object)component;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var component in components)
                if (component is T)
                    found.Add((T)(object)component);
            return found.ToArray();
        }

        internal override Object CloneObject()
        {
            var copy = new GameObject(name);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (var component in components)
            {
                if (component is Transform)
                    continue;
                var componentCopy = (Component)component.CloneObject();
                componentCopy.gameObject = copy;
                copy.components.Add(componentCopy);
            }
            for (int i = 0; i < transform.childCount; i++)
                ((GameObject)transform.GetChild(i).gameObject.CloneObject()).transform.SetParent(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get; private set; }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Only the hierarchy changes here; Unity's SetParent keeps the child's world position by
        /// default and adjusts its local values to do so.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parent != null)
                parent.children.Remove(this);
            parent = newParent;
            if (newParent != null)
                newParent.children.Add(this);
        }
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
        public Texture texture { get; } = new Texture();
    }

    // The placeholder bundle is a plain-text list of asset names; each listed name loads as one blank asset.
    public class AssetBundle : Object
    {
        readonly HashSet<string> assetNames = new HashSet<string>();
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static AssetBundle LoadFromStream(Stream stream)
        {
            var bundle = new AssetBundle();
            using (var reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                    if (line.Trim().Length > 0)
                        bundle.assetNames.Add(line.Trim());
            }
            return bundle;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            if (!assetNames.Contains(name))
                return null;
            Object asset;
            if (!loaded.TryGetValue(name, out asset))
            {
                asset = typeof(T) == typeof(GameObject) ? new GameObject(name) : (Object)Activator.CreateInstance<T>();
                asset.name = name;
                loaded[name] = asset;
            }
            return asset as T;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one
        {
            get { return new Vector3(1f, 1f, 1f); }
        }

        public static Vector3 operator *(Vector3 vector, float factor)
        {
            return new Vector3(vector.x * factor, vector.y * factor, vector.z * factor);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity
        {
            get { return new Quaternion { w = 1f }; }
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1f;
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
    }
}
