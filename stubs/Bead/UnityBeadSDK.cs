// Stand-in for the Bead (AdGeneration 480) SDK: no ad is ever shown.
public class UnityBeadSDK
{
	public void initializeBead480AD(string _appId)
	{
	}

	public void show480AD()
	{
		System.Console.WriteLine("[Bead] show480AD: no ad");
	}
}
