// Stand-in for prime31's Facebook event manager (no network here): the Facebook events the scripts listen to.
#pragma warning disable 0414
using System;
using UnityEngine;

public class FacebookManager : MonoBehaviour
{
	public static event Action loginSucceededEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action loggedOutEvent;
	public static event Action<DateTime> accessTokenExtendedEvent;
	public static event Action sessionInvalidatedEvent;
	public static event Action dialogCompletedEvent;
	public static event Action<string> dialogCompletedWithUrlEvent;
	public static event Action dialogDidNotCompleteEvent;
	public static event Action<string> dialogFailedEvent;
	public static event Action<object> customRequestReceivedEvent;
	public static event Action<string> customRequestFailedEvent;

	internal static void RaiseLoginSucceeded()
	{
		if (loginSucceededEvent != null)
		{
			loginSucceededEvent();
		}
	}

	internal static void Reset()
	{
		loginSucceededEvent = null;
		loginFailedEvent = null;
		loggedOutEvent = null;
		accessTokenExtendedEvent = null;
		sessionInvalidatedEvent = null;
		dialogCompletedEvent = null;
		dialogCompletedWithUrlEvent = null;
		dialogDidNotCompleteEvent = null;
		dialogFailedEvent = null;
		customRequestReceivedEvent = null;
		customRequestFailedEvent = null;
	}
}
