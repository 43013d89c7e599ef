namespace Com.Google.Android.Gms.Common.Api
{
}
