// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members the scripts and the player call. Messages, timers
// and the scene live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Only a GameObject can be destroyed here: a component throws InvalidCastException,
        /// whereas Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) { Engine.destroy((GameObject)obj, t); }

        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            // A component passed as original throws InvalidCastException, whereas Unity copies its
            // GameObject and returns the copied component.
            return (T)(Object)Engine.copy((GameObject)(Object)original, parent);
        }

        public static Object FindObjectOfType(Type type)
        {
            // Inactive objects and disabled scripts are searched too, unlike Unity's
            // FindObjectOfType, which skips them by default.
            return Engine.scene.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool dead_a = ReferenceEquals(a, null) || a.destroyed, dead_b = ReferenceEquals(b, null) || b.destroyed;
            return dead_a || dead_b ? dead_a && dead_b : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return this == other as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public class GameObject : Object
    {
        public Transform transform;
        public bool activeSelf = true;
        internal bool live = true;
        public List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.scene.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.activated(this, value);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b && live && !Engine.building && activeInHierarchy) Engine.wake(b);
            return c;
        }

        public void SendMessage(string method) { Engine.send(this, method); }

        public static GameObject Find(string name)
        {
            return Engine.scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.live && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.schedule(this, methodName, null, time); }
        public void CancelInvoke() { Engine.cancel(this, null, false); }
        public void StartCoroutine(string methodName)
        {
            Engine.start_routine(this, methodName, (IEnumerator)Engine.method(GetType(), methodName).Invoke(this, null));
        }
        public void StopCoroutine(string methodName) { Engine.cancel(this, methodName, true); }
        public void StopAllCoroutines() { Engine.cancel(this, null, true); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        Transform parent_transform;
        List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parent_transform; }
            set
            {
                parent_transform?.children.Remove(this);
                parent_transform = value;
                value?.children.Add(this);
            }
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void Translate(float x, float y, float z)
        {
            position = new Vector3(position.x + x, position.y + y, position.z + z);
        }
    }
}
