// Stand-in for Unity: objects, components and their copies.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine {
	public class Object {
		public string name;
		internal float destroyAt = float.PositiveInfinity;
		
		internal virtual bool alive { get { return destroyAt > Time.time; } }
		
		//A destroyed object compares equal to null
		public static bool operator ==(Object a, Object b) {
			bool aGone = a is null || !a.alive, bGone = b is null || !b.alive;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}
		
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		
		/// <summary>
		/// Destroy with no delay makes the object compare equal to null at once, since alive needs
		/// destroyAt above Time.time; Unity keeps it until the end of the frame.
		/// </summary>
		public static void Destroy(Object obj, float t = 0.0f) {
			obj.destroyAt = System.Math.Min(obj.destroyAt, Time.time + t);
		}
		
		//Copies a GameObject with its components and children; references inside the copy point into the copy
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Copy((GameObject)original, copies);
			foreach (Component component in copies.Values.OfType<Component>()) {
				for (System.Type type = component.GetType(); type != typeof(Object); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object inCopy)) {
							field.SetValue(component, inCopy);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		
		static GameObject Copy(GameObject original, Dictionary<Object, Object> copies) {
			// The copy keeps the original's name, unlike Unity, which adds "(Clone)" to it.
			GameObject copy = new GameObject(original.name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copies[original] = copy;
			copy.components = original.components.Select(component => (Component)(copies[component] = component.Clone())).ToList();
			copy.transform = (Transform)copies[original.transform];
			copy.transform.children = original.transform.children.Select(child => Copy(child.gameObject, copies).transform).ToList();
			return copy;
		}
	}
	
	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		
		//A new object joins the scene that is loaded
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		
		public bool activeSelf { get; private set; } = true;
		
		public void SetActive(bool value) { activeSelf = value; }
		
		internal override bool alive { get { return base.alive && (transform.parent is null || transform.parent.alive); } }
		
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}
	
	public class Component : Object {
		public GameObject gameObject;
		
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		
		internal override bool alive { get { return base.alive && gameObject.alive; } }
		
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}
	
	public class Behaviour : Component {
		public bool enabled = true;
	}
	
	public class MonoBehaviour : Behaviour {
		internal bool started;
	}
	
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion rotation;
		internal List<Transform> children = new List<Transform>();
		
		public Transform parent { get; private set; }
		
		//Children move with their parent
		public Vector3 position {
			get { return parent is null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent is null ? value : Quaternion.Euler(parent.rotation.eulerAngles * -1.0f) * (value - parent.position); }
		}
		
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		
		/// <summary>
		/// The child keeps its localPosition and stays in any old parent's children; Unity's
		/// SetParent keeps the world position by default.
		/// </summary>
		public void SetParent(Transform newParent) {
			parent = newParent;
			newParent.children.Add(this);
		}
	}
	
	public class Rigidbody : Component {
		public Vector3 velocity;
	}
	
	//A sphere
	public class Collider : Component {
		public float radius = 1.0f;
	}
}
