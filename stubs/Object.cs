// Stand-in for UnityEngine's object model (Object, GameObject, Component, MonoBehaviour, Transform):
// only the members that the game's scripts call. Unity itself does not run here; Scene plays its frames.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		internal virtual bool Alive() => !destroyed;

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || !a.Alive();
			bool bNull = (object)b == null || !b.Alive();
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();

		public static GameObject Instantiate(GameObject original) =>
			Instantiate(original, original.transform.position, original.transform.rotation);

		// The copy gets new components of the original's types; children are not copied.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			foreach (Component c in original.components)
			{
				if (!(c is Transform))
					copy.Add((Component)System.Activator.CreateInstance(c.GetType()));
			}
			copy.tag = original.tag;
			copy.SetActive(original.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = original.transform.localScale;
			return copy;
		}

		public static void Destroy(Object obj, float delay = 0f) => Scene.Destroy(obj, delay);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Scene.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && ((object)transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);
		/// <summary>
		/// This only sets the flag; Unity also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public bool CompareTag(string tag) => this.tag == tag;
		internal override bool Alive() => !destroyed && ((object)transform.parentT == null || transform.parentT.gameObject.Alive());

		public T AddComponent<T>() where T : Component, new() => Add(new T());

		internal T Add<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			Scene.Added(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T found)
					return found;
			}
			return null;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false) where T : Component
		{
			if (!includeInactive && !activeInHierarchy)
				return null;
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.children.Count; i++)
				found = transform.children[i].gameObject.GetComponentInChildren<T>(includeInactive);
			return found;
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				Scene.Send(c, methodName, value);
		}

		public static GameObject Find(string name) => Scene.objects.Find(go => go.Alive() && go.activeInHierarchy && go.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Scene.objects.Find(go => go.Alive() && go.activeInHierarchy && go.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		internal override bool Alive() => !destroyed && gameObject.Alive();
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) where T : Component =>
			gameObject.GetComponentInChildren<T>(includeInactive);

		public T GetComponentInParent<T>() where T : Component
		{
			T found = GetComponent<T>();
			return found != null || (object)transform.parentT == null ? found : transform.parentT.GetComponentInParent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Scene.StartCoroutine(this, routine);
	}

	// Position and rotation are kept relative to the parent, so a child follows its parent.
	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent
		{
			get => parentT;
			set
			{
				Vector3 keptPosition = position;
				Quaternion keptRotation = rotation;
				parentT?.children.Remove(this);
				parentT = value;
				parentT?.children.Add(this);
				position = keptPosition;
				rotation = keptRotation;
			}
		}

		public Vector3 position
		{
			// The parent's scale is left out here; Unity applies it to the world position.
			get => parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition;
			set => localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
		}

		public Quaternion rotation
		{
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}

		public void Translate(Vector3 translation) => position += rotation * translation;
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
	}
}
