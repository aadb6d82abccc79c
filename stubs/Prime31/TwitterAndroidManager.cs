// Stand-in for prime31's Android Twitter event manager (no network here): the Twitter events; a post's answer arrives on the next frame, as from the network.
#pragma warning disable 0414
using System;
using System.Collections.Generic;
using UnityEngine;

public class TwitterAndroidManager : MonoBehaviour
{
	public static event Action<string> loginDidSucceedEvent;
	public static event Action<string> loginDidFailEvent;
	public static event Action<object> requestSucceededEvent;
	public static event Action<string> requestFailedEvent;
	public static event Action twitterInitializedEvent;

	static TwitterAndroidManager s_Live;
	static readonly List<Action> s_Pending = new List<Action>();

	void Awake()
	{
		s_Live = this;
	}

	void Update()
	{
		if (s_Pending.Count == 0)
		{
			return;
		}
		Action[] due = s_Pending.ToArray();
		s_Pending.Clear();
		foreach (Action a in due)
		{
			a();
		}
	}

	internal static void AnswerRequest(object result, string error)
	{
		Action answer = delegate
		{
			if (error == null)
			{
				if (requestSucceededEvent != null)
				{
					requestSucceededEvent(result);
				}
			}
			else if (requestFailedEvent != null)
			{
				requestFailedEvent(error);
			}
		};
		if (s_Live != null && s_Live.enabled && s_Live.gameObject.active)
		{
			s_Pending.Add(answer);
		}
		else
		{
			answer();
		}
	}

	internal static void RaiseInitialized()
	{
		if (twitterInitializedEvent != null)
		{
			twitterInitializedEvent();
		}
	}

	internal static void RaiseLoginSucceeded(string username)
	{
		if (loginDidSucceedEvent != null)
		{
			loginDidSucceedEvent(username);
		}
	}

	internal static void Reset()
	{
		loginDidSucceedEvent = null;
		loginDidFailEvent = null;
		requestSucceededEvent = null;
		requestFailedEvent = null;
		twitterInitializedEvent = null;
		s_Live = null;
		s_Pending.Clear();
	}
}
