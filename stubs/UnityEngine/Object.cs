// Stand-in for Unity's UnityEngine.Object, GameObject, Component and Behaviour: a GameObject holds
// its components, starting with a Transform; Destroy removes objects from the scene (Stubs.Runtime).
using System;
using System.Collections.Generic;
using Stubs;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static void Destroy(Object obj)
        {
            Runtime.Destroy(obj);
        }

        /// <summary>
        /// The object outlives the scene: Host.Reset, which loads the scene anew, keeps it.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? target as GameObject).Persistent = true;
        }

        /// <summary>
        /// Answers just the name in this stub, unlike Unity, which adds the object's type in
        /// parentheses after the name.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool Destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Runtime.GameObjects.Add(this);
        }

        public Transform transform { get; private set; }

        /// <summary>
        /// Any string is taken as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public T AddComponent<T>() where T : Component
        {
            var component = (T) Activator.CreateInstance(typeof(T), true);
            if (component is RectTransform rect)
            {
                if (transform is RectTransform)
                {
                    return (T) (Component) transform;
                }
                // A RectTransform takes the plain Transform's place, its parent and its children.
                rect.TakeOver(transform);
                Components[Components.IndexOf(transform)] = rect;
                rect.gameObject = this;
                transform = rect;
                return component;
            }
            Attach(component);
            if (component is MonoBehaviour behaviour)
            {
                Runtime.Behaviours.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in Components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        internal bool Persistent;

        private void Attach(Component component)
        {
            component.gameObject = this;
            Components.Add(component);
        }
    }

    public class Component : Object
    {
        internal bool Destroyed;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject?.transform;
    }

    public class Behaviour : Component
    {
    }
}
