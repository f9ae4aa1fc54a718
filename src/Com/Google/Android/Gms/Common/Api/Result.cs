/*
 * Declares the contract every API result follows: it reports a status.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
		Com.Google.Android.Gms.Common.Api.Status getStatus();
	}
}
