// Stand-in for the AdColony SDK: no zone ever becomes available, so no video reward is given.
using System;

public static class AdColony
{
	public static Action<bool, string> OnAdAvailabilityChange;
	public static Action<bool, string, int> OnV4VCResult;

	/// <summary>
	/// Does nothing here, so neither callback ever fires, unlike the real SDK.
	/// </summary>
	public static void Configure(string _appVersion, string _appId, string[] _zoneIds)
	{
	}
}
