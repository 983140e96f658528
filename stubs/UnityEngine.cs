// Stand-in for the Unity engine (UnityEngine): objects, components and the frame. Unity does not
// run here; the host program in example/ builds each scene with these classes and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		private string objectName;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		// False for null and for an object that has been destroyed.
		public static implicit operator bool (Object obj) {
			return obj != null && !obj.destroyed;
		}

		// A copy of the object tree and its components, named "NAME(Clone)".
		public static Object Instantiate (Object original) {
			GameObject copy = ((GameObject)original).Clone (null);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		// The object goes at the end of the frame.
		public static void Destroy (Object obj) {
			Scene.destroyed.Add ((GameObject)obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		private bool active = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			Scene.objects.Add (this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return active; }
		}

		// A child of an inactive object is inactive.
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		public T GetComponentInChildren<T> () {
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		// The object's own components, then each child's, depth first.
		public T[] GetComponentsInChildren<T> () {
			List<T> found = new List<T> (GetComponents<T> ());
			foreach (Transform child in transform.children) {
				found.AddRange (child.gameObject.GetComponentsInChildren<T> ());
			}
			return found.ToArray ();
		}

		// Calls the method of that name on every behaviour of the object, private ones too.
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour> ()) {
				Scene.Call (behaviour, methodName, value);
			}
		}

		public static GameObject Find (string name) {
			return Scene.Active ().FirstOrDefault (obj => obj.name == name);
		}

		public static GameObject FindWithTag (string tag) {
			return Scene.Active ().FirstOrDefault (obj => obj.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Scene.Active ().Where (obj => obj.tag == tag).ToArray ();
		}

		internal GameObject Clone (Transform parent) {
			GameObject copy = new GameObject (name);
			copy.tag = tag;
			copy.active = active;
			copy.transform.position = transform.position;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			copy.transform.parent = parent;
			foreach (Component component in components) {
				copy.components.Add (component.CopyFor (copy));
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Clone (copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal virtual Component CopyFor (GameObject owner) {
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;
		internal List<Transform> children = new List<Transform> ();
		private Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
			}
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		internal override Component CopyFor (GameObject owner) {
			MonoBehaviour copy = (MonoBehaviour)base.CopyFor (owner);
			copy.started = false;
			return copy;
		}
	}

	// The loaded scene and its frames, as the engine runs them.
	public static class Scene {
		public static string name = "";
		public static List<GameObject> objects = new List<GameObject> ();
		// The host's builder: makes the objects of the named scene.
		public static Action<string> build;
		internal static List<GameObject> destroyed = new List<GameObject> ();
		internal static string levelToLoad;

		public static void Load (string sceneName) {
			foreach (GameObject obj in objects) {
				obj.destroyed = true;
			}
			objects.Clear ();
			destroyed.Clear ();
			name = sceneName;
			build (sceneName);
		}

		// Awake and Start of the behaviours not yet started, then Update, then OnGUI, then the
		// destroys, then the scene load asked for.
		public static void Frame () {
			Time.deltaTime = 1f / 30f;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				if (!behaviour.started && behaviour.gameObject.activeInHierarchy) {
					behaviour.started = true;
					Call (behaviour, "Awake", null);
					Call (behaviour, "Start", null);
				}
			}
			Run ("Update");
			GUI.drawn = null;
			Run ("OnGUI");
			foreach (GameObject obj in destroyed) {
				Remove (obj);
			}
			destroyed.Clear ();
			if (levelToLoad != null) {
				string level = levelToLoad;
				levelToLoad = null;
				Load (level);
			}
		}

		// Takes the object and its children out of the scene.
		internal static void Remove (GameObject obj) {
			obj.destroyed = true;
			objects.Remove (obj);
			foreach (Transform child in obj.transform.children) {
				Remove (child.gameObject);
			}
		}

		internal static GameObject[] Active () {
			return objects.Where (obj => obj.activeInHierarchy).ToArray ();
		}

		private static void Run (string methodName) {
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				if (behaviour.started && behaviour.gameObject.activeInHierarchy) {
					Call (behaviour, methodName, null);
				}
			}
		}

		private static MonoBehaviour[] Behaviours () {
			return objects.SelectMany (obj => obj.components.OfType<MonoBehaviour> ()).ToArray ();
		}

		// As in the engine, an error in a script is logged and the frame goes on.
		public static void Call (object target, string methodName, object value) {
			MethodInfo method = target.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null || method.GetParameters ().Length > 1) {
				return;
			}
			try {
				method.Invoke (target, method.GetParameters ().Length == 1 ? new object[] { value } : null);
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
		}
	}
}
