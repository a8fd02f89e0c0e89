using System;
using System.Collections;

namespace Privador.UI.Controller
{
	/// <summary>
	/// A state of a CFSM. Its coroutines run on the machine that holds it, and its transitions go
	/// through that machine.
	/// </summary>
	public class CState
	{
		internal CFSM m_Fsm;

		public virtual Enum GetStateType()
		{
			return null;
		}

		public virtual void OnEnter()
		{
		}

		public virtual void OnExit()
		{
		}

		protected void TransitionTo(Enum a_newState)
		{
			m_Fsm.TransitionTo(a_newState);
		}

		protected void StartCoroutine(IEnumerator a_routine)
		{
			m_Fsm.StartCoroutine(a_routine);
		}
	}
}
