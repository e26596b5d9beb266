// Stand-in for Unity's UnityEngine.Object: name, Unity's null semantics, Instantiate, Destroy, DontDestroyOnLoad, FindObjectOfType.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = "";

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value; }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        // Unity's comparison: a destroyed object equals null.
        private static bool CompareBaseObjects(Object lhs, Object rhs)
        {
            bool lhsNull = ReferenceEquals(lhs, null);
            bool rhsNull = ReferenceEquals(rhs, null);
            if (lhsNull && rhsNull) return true;
            if (rhsNull) return lhs.destroyed;
            if (lhsNull) return rhs.destroyed;
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
        public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return CompareBaseObjects(this, (Object)other);
        }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // Instantiate of a GameObject, the only kind the scripts copy.
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)Cloner.CloneHierarchy((GameObject)(Object)original);
        }

        public static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null) { go.DestroyHierarchy(); return; }
            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go != null) go.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Scheduler.objects)
            {
                if (go.destroyed || go.IsAsset || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is T) return (T)(Object)c;
                }
            }
            return null;
        }
    }

    // Instantiate of a GameObject: clones the hierarchy, then points fields at the clones.
    internal static class Cloner
    {
        internal static GameObject CloneHierarchy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> made = new List<Component>();
            GameObject root = CloneObject(original, null, map, made);
            root.name = original.name + "(Clone)";
            foreach (Component c in made) RemapFields(c, map);
            Scheduler.RunPendingAwakes(root);
            return root;
        }

        private static GameObject CloneObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
        {
            GameObject go = new GameObject(src);
            map[src] = go;
            foreach (Component c in src.components)
            {
                Component cc = (Component)c.ShallowCopy();
                cc.destroyed = false;
                cc.go = go;
                cc.OnCloned();
                go.components.Add(cc);
                if (cc is Transform) go.transformRef = (Transform)cc;
                map[c] = cc;
                made.Add(cc);
                Scheduler.Register(cc);
            }
            if (parent != null)
            {
                go.transformRef.parentRef = parent;
                parent.children.Add(go.transformRef);
            }
            foreach (Transform child in src.transformRef.children)
            {
                CloneObject(child.gameObject, go.transformRef, map, made);
            }
            return go;
        }

        private static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(Transform) || t == typeof(RectTransform)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Object o = f.GetValue(c) as Object;
                    Object n;
                    if (!ReferenceEquals(o, null) && map.TryGetValue(o, out n)) f.SetValue(c, n);
                }
            }
        }
    }
}
