// Stand-in for the Unity engine (stubs/UnityEngine): objects, game objects and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Base of every engine object. A destroyed object compares equal to null and tests false.
	/// </summary>
	public class Object
	{
		private string strName = string.Empty;
		internal bool bDestroyed;

		public string name { get { return strName; } set { strName = value; } }

		public static implicit operator bool(Object o) { return IsAlive(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool bA = IsAlive(a), bB = IsAlive(b);
			if (!bA || !bB) return bA == bB;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object obj ? this == obj : (o == null && !IsAlive(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return strName + " (" + GetType().Name + ")"; }

		internal static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.bDestroyed; }

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (IsAlive(obj)) EngineLoop.listDestroy.Add(obj);
		}

		/// <summary>Clones a whole object tree with its components' serialized fields.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject goOriginal = original as GameObject;
			if (goOriginal == null) throw new ArgumentException("Instantiate needs a GameObject");
			GameObject goClone = Cloner.CloneTree(goOriginal);
			goClone.name = goOriginal.name + "(Clone)";
			EngineLoop.wake(goClone);
			return goClone;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in EngineLoop.listComponents.ToArray())
			{
				if (IsAlive(c) && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy) return c;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> listComponents = new List<Component>();
		internal bool bActive = true;
		internal bool bPrefab;
		public string tag = "Untagged";

		public GameObject(string strName)
		{
			name = strName;
			bPrefab = EngineLoop.bBuildingPrefab;
			addComponentRaw(new Transform());
			if (!bPrefab) EngineLoop.listObjects.Add(this);
		}

		public Transform transform { get { return (Transform)listComponents[0]; } }
		public bool activeSelf { get { return bActive; } }
		public bool activeInHierarchy
		{
			get { return bActive && !bPrefab && (transform.trParent == null || transform.trParent.gameObject.activeInHierarchy); }
		}
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SetActive(bool bValue)
		{
			if (bActive == bValue) return;
			bActive = bValue;
			if (bValue) EngineLoop.wake(this);
			else EngineLoop.stopCoroutinesIn(this);
		}

		internal Component addComponentRaw(Component c)
		{
			c.goOwner = this;
			listComponents.Add(c);
			if (!bPrefab) EngineLoop.listComponents.Add(c);
			return c;
		}

		public Component AddComponent(Type type)
		{
			Component c = addComponentRaw((Component)Activator.CreateInstance(type));
			if (activeInHierarchy && !EngineLoop.bLoading) EngineLoop.awake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in listComponents)
			{
				if (IsAlive(c) && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in listComponents)
			{
				if (IsAlive(c) && c is T t) list.Add(t);
			}
			return list.ToArray();
		}

		public void SendMessage(string strMethod) { EngineLoop.sendMessage(this, strMethod, null, false); }
		public void SendMessage(string strMethod, object value) { EngineLoop.sendMessage(this, strMethod, value, true); }

		/// <summary>Finds an active object by name, or by a path such as "Parent/Child".</summary>
		public static GameObject Find(string strName)
		{
			string[] arrPath = strName.Split('/');
			foreach (GameObject go in EngineLoop.listObjects.ToArray())
			{
				if (!IsAlive(go) || go.name != arrPath[0] || !go.activeInHierarchy) continue;
				Transform tr = go.transform;
				for (int i = 1; i < arrPath.Length && tr != null; i++) tr = tr.FindChild(arrPath[i]);
				if (tr != null && tr.gameObject.activeInHierarchy) return tr.gameObject;
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string strTag)
		{
			return EngineLoop.listObjects.FindAll(go => IsAlive(go) && go.tag == strTag && go.activeInHierarchy).ToArray();
		}
		public static GameObject FindGameObjectWithTag(string strTag)
		{
			GameObject[] arr = FindGameObjectsWithTag(strTag);
			return arr.Length > 0 ? arr[0] : null;
		}
	}

	public class Component : Object
	{
		internal GameObject goOwner;
		internal bool bAwoken;

		public GameObject gameObject { get { return goOwner; } }
		public Transform transform { get { return goOwner.transform; } }
		public Renderer renderer { get { return goOwner.renderer; } }
		public T GetComponent<T>() { return goOwner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return goOwner.GetComponents<T>(); }
	}

	public class Behaviour : Component
	{
		[SerializeField]
		private bool bEnabled = true;
		public bool enabled { get { return bEnabled; } set { bEnabled = value; } }
	}

	public class Transform : Component
	{
		internal Transform trParent;
		internal readonly List<Transform> listChildren = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return trParent; }
			set
			{
				if (trParent != null) trParent.listChildren.Remove(this);
				trParent = value;
				if (value != null) value.listChildren.Add(this);
				if (gameObject.activeInHierarchy) EngineLoop.wake(gameObject);
			}
		}
		public int childCount { get { return listChildren.Count; } }
		public Transform GetChild(int i) { return listChildren[i]; }

		/// <summary>A direct child by name (active or not), or a path such as "A/B".</summary>
		public Transform FindChild(string strName)
		{
			Transform tr = this;
			foreach (string strPart in strName.Split('/'))
			{
				tr = tr.listChildren.Find(c => IsAlive(c) && c.gameObject.name == strPart);
				if (tr == null) return null;
			}
			return tr;
		}
	}
}
