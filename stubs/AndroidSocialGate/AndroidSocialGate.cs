// Stand-in for Android Native (AndroidSocialGate): no Android device here, a share intent does nothing.
public static class AndroidSocialGate
{
	public static void StartShareIntent(string _caption, string _message, string _packageNamePattern)
	{
	}
}
