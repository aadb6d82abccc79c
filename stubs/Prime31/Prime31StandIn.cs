// Stand-in hook for the host and tests (no phone here): puts the phone's services back to a fresh phone.
public static class Prime31StandIn
{
	public static void Reset()
	{
		IABAndroidManager.Reset();
		FacebookManager.Reset();
		FacebookAndroid.Reset();
		Facebook.Reset();
		TwitterAndroidManager.Reset();
		TwitterAndroid.Reset();
		EtceteraAndroidManager.Reset();
		EtceteraAndroid.Reset();
		PhoneFiles.Reset();
	}
}
