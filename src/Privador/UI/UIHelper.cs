/*
 * Persistent singleton that advances a list of SimpleTimer objects each frame and reports how much
 * time is left on the timer tied to a given object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Privador.UI
{
	public class UIHelper :MonoBehaviour
	{
		public List<SimpleTimer> timers = new List<SimpleTimer>();
		
		private static UIHelper _instance = null;
		
		public static UIHelper Instance { get { return _instance; } }
		
		void Awake () 
		{
			// The first instance becomes the singleton, and any later instance destroys its
			// GameObject.
			if (_instance == null) 
			{
				_instance = this;
			} 
			else if (_instance != this) 
			{
				Destroy(this.gameObject);
			}
			DontDestroyOnLoad(this.gameObject);
		}

		void Update()
		{
			if (timers.Count > 0) 
			{
				RemoveFinishedTimers();
				UpdateTimers();
			}
		}

		private void UpdateTimers()
		{
			foreach (SimpleTimer timer in timers)
			{
				timer.Update();
			}
		}

		private void RemoveFinishedTimers()
		{
			foreach (SimpleTimer timer in timers)
			{
				if(timer.IsStopped() || timer.IsFinished()){
					timers.Remove(timer);
					// At most one stopped or finished timer is removed per frame, and leaving the
					// loop right after Remove avoids enumerating a list that has just been
					// modified.
					break;
				}
			}
		}

		public void StartTimer(float time, UnityEngine.Object obj)
		{
			SimpleTimer timer = new SimpleTimer(time,obj);
			timer.StartTimer();
			if (!timers.Contains(timer)) 
			{
				timers.Add (timer);
			}
		}

		public float GetTimeLeft(UnityEngine.Object obj)
		{
			foreach (SimpleTimer timer in timers)
			{
				if(timer.AssosiatedObj == obj)
				{
					return timer.GetTimeLeft();
				}
			}
			return 0;
		}
	}
}
