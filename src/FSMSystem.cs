using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 用法
/// 1.为FSM创建状态类
/// 2.创建非状态行为的响应,Begin和End方法来组成不同的状态进入和退出
/// 3.添加转换
/// </summary>
public class FSMSystem
{
	/// <summary>
	/// States are found by a linear scan on ID, and AddState keeps the IDs unique.
	/// </summary>
	private List<FSMState> states;

	private StateID currentStateID;
	public StateID CurrentStateID { get { return currentStateID; } }

	private FSMState currentState;
	public FSMState CurrentState { get { return currentState; } }

	/// <summary>
	/// 状态系统
	/// </summary>
	public FSMSystem()
	{
		states = new List<FSMState>();
	}

	/// <summary>
	/// 增加一个状态
	/// </summary>
	/// <param name="s"></param>
	public void AddState(FSMState s)
	{
		if (s == null)
		{
			Debug.LogError("FSM ERROR: Null reference is not allowed");
		}

		// 证明加入第一个状态,为当前状态
		if (states.Count == 0)
		{
			// The first state added becomes current without its DoBeforeEntering being called.
			states.Add(s);
			currentState = s;
			currentStateID = s.ID;
			return;
		}

		// 查看状态是否已添加
		foreach (var state in states)
		{
			if (state.ID == s.ID)
			{
				Debug.LogError("FSM ERROR: Impossible to add state " + s.ID.ToString() +
				   " because state has already been added");
				return;
			}
		}
		// 将状态加入
		states.Add(s);
	}

	/// <summary>
	/// 设置当前的状态
	/// </summary>
	/// <param name="stateID"></param>
	public void SetCurrentState(StateID stateID)
	{
		// Calls DoBeforeEntering on the new state but never DoBeforeLeaving on the old one. Use
		// PerformTransition for a full leave/enter pair.
		bool ifFound = false;

		foreach (var state in states)
		{
			if (state.ID == stateID)
			{
				currentState = state;
				currentStateID = stateID;
				currentState.DoBeforeEntering();
				ifFound = true;
				break;
			}
		}
		if (!ifFound)
		{
			Debug.LogError("Not found StateID: " + stateID);
		}
	}

	/// <summary>
	/// 删除状态
	/// </summary>
	/// <param name="id"></param>
	public void DeleteState(StateID id)
	{
		if (id == StateID.NullStateID)
		{
			Debug.LogError("FSM ERROR: NullStateID is not allowed for a real state");
			return;
		}

		foreach (var state in states)
		{
			if (state.ID == id)
			{
				// Removing inside the foreach is only valid because the next line returns at once;
				// continuing the loop after Remove would throw InvalidOperationException.
				states.Remove(state);
				return;
			}
		}
		Debug.LogError("FSM ERROR: Impossible to delete state " + id.ToString() +
					  ". It was not on the list of states");
	}


	/// <summary>
	/// 通过触发器执行状态转换
	/// </summary>
	/// <param name="trans"></param>
	public void PerformTransition(Transition trans)
	{
		if (trans == Transition.NullTransition)
		{
			Debug.LogError("FSM ERROR: NullTransition is not allowed for a real transition");
			return;
		}

		// 查找Id
		StateID id = currentState.GetOutputState(trans);
		if (id == StateID.NullStateID)
		{
			Debug.LogError("FSM ERROR: State " + currentStateID.ToString() + " does not have a target state " +
					" for transition " + trans.ToString());
			return;
		}

		// 更新currentstateID和currentstate
		currentStateID = id;

		foreach (var state in states)
		{
			if (state.ID == currentStateID)
			{
				// Do the post processing of the state before setting the new one
				currentState.DoBeforeLeaving();

				currentState = state;

				// Reset the state to its desired condition before it can reason or act
				currentState.DoBeforeEntering();
				break;
			}
		}
	}


	/// <summary>
	/// 执行跳转到某状态
	/// </summary>
	/// <param name="nextStateID"></param>
	public void PerformTransition(StateID nextStateID)
	{
		if (nextStateID == StateID.NullStateID)
		{
			Debug.LogError("FSM ERROR: State " + currentStateID.ToString() + " does not have a target state ");
			return;
		}

		// 更新currentstateID和currentstate
		currentStateID = nextStateID;

		foreach (var state in states)
		{
			if (state.ID == currentStateID)
			{
				// Do the post processing of the state before setting the new one
				currentState.DoBeforeLeaving();

				currentState = state;

				// Reset the state to its desired condition before it can reason or act
				currentState.DoBeforeEntering();
				break;
			}
		}
	}

	public void Update()
	{
		// Update and OnMessage do nothing until a state has been added.
		if (currentState == null || currentStateID == StateID.NullStateID)
			return;

		currentState.Update();
	}


	public bool OnMessage(MsgType msg)
	{
		if (currentState == null || currentStateID == StateID.NullStateID)
			return false;

		return currentState.OnMessage(msg);
	}
}
