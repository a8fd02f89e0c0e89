using System;
using System.Collections.Generic;
using UnityEngine;

namespace Privador.UI.Controller
{
	/// <summary>
	/// Finite state machine: holds states by their type and keeps one of them current.
	/// </summary>
	public class CFSM : MonoBehaviour
	{
		private Dictionary<Enum, CState> m_States = new Dictionary<Enum, CState>();

		private CState m_CurrentState;

		protected void AddState(CState a_state)
		{
			a_state.m_Fsm = this;
			m_States[a_state.GetStateType()] = a_state;
		}

		/// <summary>
		/// Exits the current state, makes the new one current, then enters it. The new state is
		/// current before its OnEnter runs, so it may transition again from there.
		/// </summary>
		public void TransitionTo(Enum a_newState)
		{
			CState newState = m_States[a_newState];
			Debug.Log("CFSM::TransitionTo " + (m_CurrentState != null ? m_CurrentState.GetStateType().ToString() : "None") + " -> " + a_newState);
			if (m_CurrentState != null)
			{
				m_CurrentState.OnExit();
			}
			m_CurrentState = newState;
			m_CurrentState.OnEnter();
		}
	}
}
