// Stand-in for the Unity engine, which can't be had here: the scene's objects and components, with
// only the members that the game's scripts, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything in a scene: copying, destroying and finding objects.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// A copy of the object with a copy of each component and its field values, a material of
        /// its own, and its local position under parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent) {
            GameObject copy = new GameObject();
            copy.name = original.name + "(Clone)";
            copy.components.Clear();
            foreach (Component component in original.components) {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script) script.started = false;
                if (clone is Renderer renderer) renderer.material = new Material(renderer.material);
                copy.components.Add(clone);
            }
            copy.transform.parentTransform = parent;
            return copy;
        }

        /// <summary>
        /// Takes the object out of the scene: its scripts get no more messages and Find no longer
        /// sees it.
        /// </summary>
        public static void Destroy(GameObject gameObject) {
            GameObject.live.Remove(gameObject);
        }

        public static T[] FindObjectsOfType<T>() where T : Object {
            return GameObject.live.SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        // The objects of the loaded scene, in the order they were made.
        internal static List<GameObject> live = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public GameObject() {
            name = "New Game Object";
            AddComponent(typeof(Transform));
            live.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public static GameObject Find(string name) {
            return live.Find(o => o.name == name);
        }

        /// <summary>
        /// A cube or sphere with a renderer of its own and a box that the mouse can hit.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) {
            GameObject primitive = new GameObject();
            primitive.name = type.ToString();
            primitive.AddComponent(typeof(Renderer));
            primitive.AddComponent(typeof(BoxCollider));
            return primitive;
        }

        public Component AddComponent(Type type) {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            // Unity's serializer leaves a script's public lists empty, never null.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public)) {
                if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) && field.GetValue(component) == null) {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// A script; the host sends it Start, Update and the mouse messages by name.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    /// <summary>
    /// Position and scale; a child's world position is its parent's plus its local position.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Setting the parent keeps the world position, as in Unity.
        /// </summary>
        public Transform parent {
            get { return parentTransform; }
            set {
                Vector3 world = position;
                parentTransform = value;
                position = world;
            }
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material
    {
        public Color color = Color.white;

        internal Material() {}

        public Material(Material source) {
            color = source.color;
        }
    }

    /// <summary>
    /// Makes an object one that the mouse can hit: the box of its scale around its position.
    /// </summary>
    public class BoxCollider : Component
    {
    }

    public class TextMesh : Component
    {
        public string text;
        public TextAnchor anchor;
        public Color color = Color.white;
        public int fontSize;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
