// Stand-in for Unity's UnityEngine.GameObject: components, active flags, tag, children through its Transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformRef;
        internal bool activeFlag = true;
        internal bool kept;
        internal bool isAsset;

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Transform t = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            t.go = this;
            transformRef = t;
            this.components.Add(t);
            Scheduler.objects.Add(this);
            foreach (Type type in components)
            {
                if (type == typeof(RectTransform) || type == typeof(Transform)) continue;
                AddComponent(type);
            }
        }

        // Used by Instantiate: an empty object (no Transform yet) copying the original's flags.
        internal GameObject(GameObject original)
        {
            name = original.name;
            activeFlag = original.activeFlag;
            tag = original.tag;
            Scheduler.objects.Add(this);
        }

        public Transform transform { get { return transformRef; } }

        public GameObject gameObject { get { return this; } }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get { return activeFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeFlag) return false;
                Transform p = transformRef.parentRef;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active
        {
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            activeFlag = value;
            Scheduler.HierarchyChanged(this);
        }

        // An asset (MakeAsset) and everything under it is out of the scene.
        internal bool IsAsset
        {
            get
            {
                Transform t = transformRef;
                while (t.parentRef != null) t = t.parentRef;
                return t.gameObject.isAsset;
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            Scheduler.Register(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && activeInHierarchy && !IsAsset) Scheduler.Awake(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T) return (T)(object)c;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T) found.Add((T)(object)c);
            }
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        internal void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components)
            {
                if (c is T) found.Add((T)(object)c);
            }
            foreach (Transform child in transformRef.children)
            {
                child.gameObject.CollectInChildren(found, includeInactive);
            }
        }

        // Destroy: it and its children leave the scene at once.
        internal void DestroyHierarchy()
        {
            Transform p = transformRef.parentRef;
            if (p != null)
            {
                p.children.Remove(transformRef);
                transformRef.parentRef = null;
            }
            MarkDestroyed();
        }

        private void MarkDestroyed()
        {
            destroyed = true;
            Scheduler.objects.Remove(this);
            foreach (Component c in components)
            {
                c.destroyed = true;
                Scheduler.Unregister(c);
            }
            foreach (Transform child in transformRef.children.ToArray())
            {
                child.gameObject.MarkDestroyed();
            }
        }
    }
}
