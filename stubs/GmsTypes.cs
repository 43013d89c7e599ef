// Stand-in for the Google Play services types that the bindings in src/Com name: just the types.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}

	public class GoogleApiClient
	{
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public interface Stats_LoadPlayerStatsResultObject : global::Com.Google.Android.Gms.Common.Api.Result
	{
	}
}
