/*
 * Contract for a result: any implementer reports its Status.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
		Status getStatus ();
	}
}
