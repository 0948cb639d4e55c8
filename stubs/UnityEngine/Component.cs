// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour, RequireComponent.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, live, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		/// <summary>
		/// Compares the strings only; Unity reports an error when the tag is not defined in the
		/// project.
		/// </summary>
		public bool CompareTag(string tag) { return go.tag == tag; }

		protected internal virtual void EngineFrame() { }
		protected internal virtual void EngineCloned(Component source) { }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public void SendMessageUpwards(string methodName) { go.SendMessageUpwards(methodName); }

		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
		public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set { if (enabledFlag == value) return; enabledFlag = value; Engine.Refresh(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }
		public static void print(object message) { Debug.Log(message); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
