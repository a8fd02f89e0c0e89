namespace Analytics {
	/// <summary>
	/// Explicit numbers let a raw integer status be cast to this enum, so keep them unchanged. Only
	/// Recorded and LoggingDelayed keep the event.
	/// </summary>
	public enum EventRecordStatus
	{
		/**
		 * This status is returned because of some failure. A common reason for
		 * this is an unset app Id.
		 */
		Failed = 0,
		
		/**
		 * The event is successfully recorded.
		 */
		Recorded = 1,
		
		/**
		 * An event with the same name already exists, but has an excess amount
		 * of unique parameters.
		 */
		UniqueCountExceeded = 2,
		
		/**
		 * More parameters were recorded with an event than allowed.
		 */
		ParamsCountExceeded = 3,
		
		/**
		 * Too many events have been logged.
		 */
		LogCountExceeded = 4,
		
		/**
		 * Event is successfully recorded but its recording will be delayed.
		 */
		LoggingDelayed = 5
	}
}
