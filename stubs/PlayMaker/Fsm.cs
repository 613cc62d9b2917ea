// Stand-in for PlayMaker's FSM core (HutongGames.PlayMaker; the FSMs lived in the scenes and are not rebuilt):
// an action, the FSM it runs in (its owner and the event it sent) and events by name.
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class Fsm
	{
		public MonoBehaviour Owner;
		public FsmEvent LastEvent { get; internal set; }

		public void Event(FsmEvent fsmEvent)
		{
			LastEvent = fsmEvent;
		}
	}

	public class FsmEvent
	{
		public string Name { get; private set; }

		public FsmEvent(string name) { Name = name; }
	}

	public abstract class FsmStateAction
	{
		public Fsm Fsm { get; set; }
		public bool Finished { get; internal set; }

		public void Finish() { Finished = true; }

		public virtual void Reset() {}
		public virtual void OnEnter() {}
		public virtual void OnUpdate() {}
	}
}
