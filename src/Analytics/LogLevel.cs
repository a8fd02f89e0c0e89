/*
 * Logging verbosity levels, valued from None at 0 up to All at 3.
 */
namespace Analytics
{
	public enum LogLevel
	{
		None = 0,
		CriticalOnly = 1,
		Debug = 2,
		All = 3
	}
}
