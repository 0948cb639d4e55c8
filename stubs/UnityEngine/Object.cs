// Stand-in for the Unity engine: Object (Instantiate, Destroy, Find, null-equality of destroyed objects).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal string _name = "";
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return (object)c != null && (object)c.go != null ? c.go._name : _name; }
			set { Component c = this as Component; if ((object)c != null && (object)c.go != null) c.go._name = value; else _name = value; }
		}

		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null || a.destroyed) return (object)b == null || b.destroyed;
			return (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Casts to GameObject, so passing a component or an asset throws InvalidCastException;
		/// Unity clones any Object, and for a component it returns the copy's component.
		/// </summary>
		public static Object Instantiate(Object original) { return Clone((GameObject)original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone((GameObject)original, true, position, rotation); }

		// Clones the game object's tree with its components' field values; references into the tree point at the clone.
		static GameObject Clone(GameObject src, bool place, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			Engine.hold++;
			GameObject root;
			try { root = CopyTree(src, map, pairs); }
			finally { Engine.hold--; }
			root._name = src._name + "(Clone)";
			Transform t = root.transform;
			t.localPosition = place ? position : src.transform.position;
			t.localRotation = place ? rotation : src.transform.rotation;
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			foreach (var p in pairs) p.Value.EngineCloned(p.Key);
			Engine.Refresh(root);
			return root;
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(src._name);
			map[src] = go;
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfFlag = src.activeSelfFlag;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = go;
				go.components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in st.children)
			{
				GameObject cg = CopyTree(child.go, map, pairs);
				cg.transform.SetParentLocal(t);
			}
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			// Copies every instance field, private and non-serialized ones included, and shares
			// plain class instances by reference, while Unity copies only serialized fields.
			for (Type type = src.GetType(); type != typeof(Component) && type != typeof(Object); type = type.BaseType)
				foreach (var f in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string) return v;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) l.Add(Remap(e, map));
				return l;
			}
			return v;
		}

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		/// <summary>
		/// A child object marks its whole root as kept, while Unity keeps only root objects and
		/// warns when given a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).go;
			if ((object)go != null) go.transform.root.go.dontDestroy = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in FindObjectsOfType(type)) return o;
			return null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (GameObject go in Engine.scene.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}
	}
}
