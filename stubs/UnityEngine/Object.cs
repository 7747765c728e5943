// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool Destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.Destroyed;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            EngineLoop.ScheduleDestroy(obj, t);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var gameObject in EngineLoop.Objects)
            {
                if (!gameObject.activeInHierarchy)
                    continue;
                var component = gameObject.GetComponent<T>();
                if (component != null)
                    return component;
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        private bool _active = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object gets a RectTransform as its transform here, whereas Unity gives an
            // ordinary Transform to objects outside UI.
            transform = AddComponent<RectTransform>();
            EngineLoop.Objects.Add(this);
        }

        public bool activeSelf { get { return _active; } }

        public bool activeInHierarchy
        {
            get { return _active && !Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject gameObject { get { return this; } }

        public void SetActive(bool value)
        {
            _active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in Components)
            {
                if (component is T match && !component.Destroyed)
                    return match;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value)
        {
            // A method that no component has is silently skipped here; Unity's SendMessage by
            // default logs an error when nothing receives it.
            foreach (var component in Components.ToArray())
            {
                var method = EngineLoop.FindMethod(component.GetType(), methodName);
                if (method != null && !component.Destroyed)
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy && !Destroyed; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            EngineLoop.ScheduleInvoke(this, methodName, time);
        }

        public bool IsInvoking(string methodName)
        {
            return EngineLoop.IsInvoking(this, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            EngineLoop.StartCoroutine(this, routine);
            return new Coroutine();
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = EngineLoop.FindMethod(GetType(), methodName);
            return StartCoroutine((IEnumerator)method.Invoke(this, null));
        }
    }

    public static class Resources
    {
        /// <summary>Every live component of the type, on active and inactive objects alike.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return EngineLoop.Objects.ToArray().SelectMany(o => o.Components.OfType<T>()).Where(c => !c.Destroyed).ToArray();
        }
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are discarded here; Unity's RangeAttribute keeps them in its min and max
        /// fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }
}
