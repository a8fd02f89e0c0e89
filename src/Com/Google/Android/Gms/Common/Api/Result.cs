/*
 * A result whose only requirement is to report its Status through getStatus().
 */
namespace Com.Google.Android.Gms.Common.Api {
	public interface Result
	{
		Status getStatus();
	}
}
