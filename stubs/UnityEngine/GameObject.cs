// Stand-in for the Unity engine: GameObject (components, activation, Find, messages, prefabs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true, prefab, dontDestroy;
		Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		GameObject(string name, bool prefab)
		{
			_name = name;
			this.prefab = prefab;
			_transform = new Transform();
			_transform.go = this;
			components.Add(_transform);
			if (!prefab) Engine.scene.Add(this);
		}

		public static GameObject CreatePrefab(string name) { return new GameObject(name, true); }
		public bool isPrefab { get { return prefab; } }

		public Transform transform { get { return _transform; } }
		/// <summary>
		/// Takes any string; Unity throws when set to a tag not defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }

		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed) return false;
				for (Transform t = _transform; (object)t != null; t = t.parentT) if (!t.go.activeSelfFlag || t.go.prefab) return false;
				return true;
			}
		}
		internal bool ActiveChain
		{
			get { for (Transform t = _transform; (object)t != null; t = t.parentT) if (!t.go.activeSelfFlag) return false; return true; }
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			activeSelfFlag = value;
			Engine.Refresh(this);
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if ((object)GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			Engine.Refresh(c);
			return c;
		}
		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponentInChildren(Type type)
		{
			foreach (Component c in GetComponentsInChildren(type)) return c;
			return null;
		}
		public Component[] GetComponentsInChildren(Type type)
		{
			var list = new List<Component>();
			if ((object)_transform.parentT == null || _transform.parentT.go.ActiveChain) Collect(this, type, list);
			return list.ToArray();
		}
		static void Collect(GameObject go, Type type, List<Component> list)
		{
			if (!go.activeSelfFlag) return;
			foreach (Component c in go.components) if (type.IsInstanceOfType(c)) list.Add(c);
			foreach (Transform t in go._transform.children) Collect(t.go, type, list);
		}

		/// <summary>
		/// Matches the whole name only; Unity's GameObject.Find also treats a name containing '/'
		/// as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.scene) if (go._name == name && go.activeInHierarchy) return go;
			return null;
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessageUpwards(string methodName)
		{
			bool any = false;
			for (Transform t = _transform; (object)t != null; t = t.parentT) any |= Engine.Send(t.go, methodName, null);
			if (!any) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

	}
}
