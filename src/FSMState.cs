/*
 * Base class for one state of a finite state machine. Each state carries its StateID and a map
 * from Transition to target StateID. FSMSystem asks the current state for a transition's target,
 * then calls DoBeforeLeaving on it and DoBeforeEntering on the next. Subclasses must set stateID
 * and implement Update, which FSMSystem's own Update forwards to.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class FSMState
{
	protected StateID stateID;
	

	/// <summary>
	/// ID 
	/// </summary>
	public StateID ID { get { return stateID; } }

	public abstract void Update();

	protected Dictionary<Transition, StateID> map = new Dictionary<Transition, StateID>();

	/// <summary>
	/// 加入转换，通过转换进入制定状态
	/// </summary>
	/// <param name="trans"></param>
	/// <param name="id"></param>
	public void AddTransition(Transition trans, StateID id)
	{
		if (trans == Transition.NullTransition)
		{
			Debug.LogError("FSMState ERROR: NullTransition is not allowed for a real transition");
			return;
		}

		if (id == StateID.NullStateID)
		{
			Debug.LogError("FSMState ERROR: NullStateID is not allowed for a real ID");
			return;
		}

		// Each transition leads to one target. A second mapping for it is logged and ignored, and
		// the first is kept.
		if (map.ContainsKey(trans))
		{
			Debug.LogError("FSMState ERROR: State " + this.ID.ToString() + " already has transition " + trans.ToString()
				+ "Impossible to assign to another state");
			return;
		}

		map.Add(trans, id);
	}

	/// <summary>
	/// 删除状态转换
	/// </summary>
	/// <param name="trans"></param>
	public void DeleteTransition(Transition trans)
	{
		if (trans == Transition.NullTransition)
		{
			Debug.LogError("FSMState ERROR: NullTransition is not allowed");
			return;
		}
		if (map.ContainsKey(trans))
		{
			map.Remove(trans);
			return;
		}
		Debug.LogError("FSMState ERROR: Transition " + trans.ToString() + " passed to " + ID.ToString() + " was not on the state's transition list");
	}

	/// <summary>
	/// 通过触发器返回一个状态
	/// </summary>
	/// <param name="trans"></param>
	/// <returns></returns>
	public StateID GetOutputState(Transition trans)
	{
		if (map.ContainsKey(trans))
			return map[trans];

		// FSMSystem.PerformTransition logs this result and stays in the current state.
		return StateID.NullStateID;
	}

	public virtual void DoBeforeEntering() { }

	public virtual void DoBeforeLeaving() { }


	public virtual bool OnMessage(MsgType msg)
	{
		return false;
	}
}
