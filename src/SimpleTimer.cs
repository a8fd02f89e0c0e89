using UnityEngine;
using System;

/// <summary>
/// Countdown that only advances when its owner calls Update each frame.
/// </summary>
public class SimpleTimer
{
	/// <summary>
	/// This enumeration gives the current state of the timer.
	/// </summary>
	public enum TimerState
	{
		Running,
		Paused,
		Finished,
		Stopped
	}
	
	private float _timeToWait;
	/// <summary>
	/// A new timer stays Stopped and does not count until StartTimer is called.
	/// </summary>
	private TimerState	_timerState = TimerState.Stopped;
	private UnityEngine.Object _assosiatedObj;
	
	/// <summary>
	/// SimpleTimer constructor
	/// Default state is set to Stopped
	/// </summary>
	/// <param name="secs">
	/// A <see cref="System.Single"/>
	/// </param>
	public SimpleTimer (float secs)
	{
		_timeToWait = secs;
	}
	
	// constructor with overloading
	public SimpleTimer(float secs, UnityEngine.Object obj)
	{
		_timeToWait = secs;
		_assosiatedObj = obj;
	}
	
	/// <summary>
	/// Gets the assosiated object.
	/// </summary>
	/// <value>
	/// The assosiated object.
	/// </value>
	public UnityEngine.Object AssosiatedObj
	{
		get
		{
			return _assosiatedObj;
		}
	}
	
	/// <summary>
	/// Starts the timer.
	/// </summary>
	public void StartTimer()
	{
		_timerState = TimerState.Running;
	}
	
	/// <summary>
	/// Updates the timer.
	/// </summary>
	public void Update ()
	{
		// Only a Running timer counts down, so Paused keeps its remaining time.
		if (_timerState == TimerState.Running)
		{
			_timeToWait -= Time.deltaTime;
			
			// Overshoot is kept. With 0.1 left and a 0.3 frame, the remaining time becomes -0.2.
			if (_timeToWait <= 0)
			{
				_timerState = TimerState.Finished;
			}
		}
	}
	
	/// <summary>
	/// Stops the timer.
	/// </summary>
	public void StopTimer()
	{
		// Clearing the time means a later StartTimer finishes on the very next Update.
		_timeToWait = 0;
		_timerState = TimerState.Stopped;
	}
	
	/// <summary>
	/// Pauses the timer.
	/// </summary>
	/// <param name='val'>
	/// Value should be true for pause the timer, false to resume the timer
	/// </param>
	public void PauseTimer (bool val)
	{
		// Passing false sets Running even from Stopped or Finished, which restarts counting.
		_timerState = val ? TimerState.Paused : TimerState.Running;
	}
	
	/// <summary>
	/// Gets the time left.
	/// </summary>
	/// <returns>
	/// The remaining time.
	/// </returns>
	public float GetTimeLeft()
	{
		if (_timerState != TimerState.Stopped && _timerState != TimerState.Finished)
		{
			return _timeToWait;
		}
		return 0;
	}
	
	/// <summary>
	/// Gets the state of the timer.
	/// </summary>
	/// <returns>
	/// The timer state.
	/// </returns>
	public TimerState GetTimerState()
	{
		return _timerState;
	}
	
	/// <summary>
	/// Determines whether this instance is finished.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is finished; otherwise, <c>false</c>.
	/// </returns>
	public bool IsFinished()
	{
		return _timerState == TimerState.Finished;
	}
	
	/// <summary>
	/// Determines whether this instance is stopped.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is stopped; otherwise, <c>false</c>.
	/// </returns>
	public bool IsStopped()
	{
		return _timerState == TimerState.Stopped;
	}
}
