// Stand-in for the Google Play services class Com.Google.Android.Gms.Common.Api.Status (not its
// code): the type that src/Com/Google/Android/Gms/Common/Api/Result.getStatus returns; nothing
// calls into it, so it is empty.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}
}
