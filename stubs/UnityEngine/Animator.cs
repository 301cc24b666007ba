// Stand-in for Unity: a small state machine in place of the animation controllers, which are not here.
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Behaviour {
		//A state lasts its length, or until its bool is set, then moves on to the next state
		class State {
			public string name, next, boolName;
			public float length;
			public StateMachineBehaviour[] behaviours;
		}
		
		List<State> states = new List<State>();
		State current;
		float stateTime;
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		
		//The first state added is the one the Animator starts in
		public void AddState(string name, float length, string next, string boolName = null, params StateMachineBehaviour[] behaviours) {
			states.Add(new State { name = name, length = length, next = next, boolName = boolName, behaviours = behaviours });
		}
		
		public void SetBool(string name, bool value) {
			bools[name] = value;
		}
		
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo(current?.name);
		}
		
		internal void Step(float dt) {
			stateTime += dt;
			if (current == null) {
				Enter(states[0]);
			}
			else if (current.boolName != null ? bools.GetValueOrDefault(current.boolName) : stateTime >= current.length) {
				Enter(states.Find(state => state.name == current.next));
			}
		}
		
		void Enter(State state) {
			current = state;
			stateTime = 0.0f;
			foreach (StateMachineBehaviour behaviour in state.behaviours) {
				behaviour.OnStateEnter(this, new AnimatorStateInfo(state.name), 0);
			}
		}
		
		internal override Component Clone() {
			Animator copy = (Animator)base.Clone();
			copy.bools = new Dictionary<string, bool>(bools);
			return copy;
		}
	}
	
	public struct AnimatorStateInfo {
		string name;
		
		internal AnimatorStateInfo(string name) {
			this.name = name;
		}
		
		public bool IsName(string name) { return this.name == name; }
	}
	
	public abstract class StateMachineBehaviour {
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		}
	}
}
