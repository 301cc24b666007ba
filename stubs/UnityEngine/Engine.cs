// Stand-in for Unity: the loaded scene and the frame that the engine runs.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		//The scenes by build index, put together by the player
		public static System.Action[] scenes;
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		
		public static void LoadLevel(int index) {
			objects = new List<GameObject>();
			touching.Clear();
			scenes[index]();
		}
		
		//A frame of dt seconds
		public static void Step(float dt) {
			Time.deltaTime = dt;
			Time.time += dt;
			List<GameObject> scene = objects.FindAll(o => o.alive && o.activeSelf);
			foreach (Rigidbody body in All<Rigidbody>(scene)) {
				body.transform.position += body.velocity * dt;
			}
			//Colliders that start to overlap tell the scripts of both
			List<Collider> colliders = All<Collider>(scene);
			HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					Vector3 apart = a.transform.position - b.transform.position;
					float reach = a.radius + b.radius;
					// Any two overlapping spheres raise OnTriggerEnter here, with no Rigidbody or
					// trigger flag needed; in Unity, one of the pair must be a trigger and one
					// must have a Rigidbody.
					if (apart.x * apart.x + apart.y * apart.y + apart.z * apart.z < reach * reach && overlaps.Add((a, b)) && touching.Contains((a, b)) == false) {
						Send(a.gameObject, "OnTriggerEnter", b);
						Send(b.gameObject, "OnTriggerEnter", a);
					}
				}
			}
			touching = overlaps;
			foreach (MonoBehaviour script in All<MonoBehaviour>(scene)) {
				if (script.enabled && script.alive && script.gameObject.activeSelf) {
					if (script.started == false) {
						script.started = true;
						Send(script, "Start");
					}
					Send(script, "Update");
				}
			}
			foreach (Animator animator in All<Animator>(scene)) {
				if (animator.enabled && animator.alive) {
					animator.Step(dt);
				}
			}
			objects.RemoveAll(o => o.alive == false);
		}
		
		static List<T> All<T>(List<GameObject> scene) {
			return scene.SelectMany(o => o.components.OfType<T>()).ToList();
		}
		
		static void Send(GameObject target, string message, Collider other) {
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList()) {
				Send(script, message, other);
			}
		}
		
		//Script messages are found by name, private or not
		static void Send(MonoBehaviour script, string message, params object[] args) {
			script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
		}
	}
}
