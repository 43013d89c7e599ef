/*
 * Callback contract: receives a finished Result through onResult.
 */
using Com.Google.Android.Gms.Common.Api;
namespace Com.Google.Android.Gms.Common.Api
{
	public interface ResultCallback<R>
		where R : global::Com.Google.Android.Gms.Common.Api.Result
	{
		void onResult (R arg_Result_1);
	}
}
