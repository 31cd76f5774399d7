using System.Collections.Generic;
using UnityEngine;
using PelbeRo;

/// <summary>
/// Entry point of the analytics library. Events are queued in the EventStore; FlushBuffer runs the
/// queue on Zalravan, which writes each event as one line of the user's data file and sends the
/// uploads that Upload queued. Calls before Init do nothing.
/// </summary>
public static class Pingflux
{
	private static string APP_KEY = "cannondefense";
	private static SessionData sessionData;
	private static EventStore eventStore;

	public static void Init(string userID)
	{
		sessionData = new SessionData(APP_KEY, Config.PLATFORM, userID, System.Guid.NewGuid().ToString());
		eventStore = new EventStore();
		if(Zalravan.instance == null)
		{
			GameObject zalravanObject = new GameObject("Zalravan");
			zalravanObject.AddComponent(typeof(Zalravan));
		}

		if(Config.LOG_ENABLED)
		{
			Debug.Log(Config.LOG_TAG + " Pingflux - init, session " + sessionData.Session);
		}
	}

	public static void Ping()
	{
		AddEvent(Function.Ping, null);
	}

	/// <summary>
	/// The flag is true on the first launch. It is written first in the event's data, followed by
	/// a copy of the attributes, since the caller clears its dictionary straight after.
	/// </summary>
	public static void UserLogin(bool newUser, Dictionary<string, string> attributes)
	{
		Dictionary<string, string> data = new Dictionary<string, string>();
		data["new_user"] = newUser ? "true" : "false";
		foreach(KeyValuePair<string, string> entry in attributes)
		{
			data[entry.Key] = entry.Value;
		}
		AddEvent(Function.UserLogin, data);
	}

	public static void UserRecord(Dictionary<string, string> attributes)
	{
		AddEvent(Function.UserRecord, new Dictionary<string, string>(attributes));
	}

	public static void Upload()
	{
		if(eventStore == null)
		{
			return;
		}
		eventStore.Upload(sessionData);
	}

	public static void FlushBuffer()
	{
		if(eventStore == null)
		{
			return;
		}
		Zalravan.instance.StartCoroutine(eventStore.Flush());
	}

	private static void AddEvent(Function eventType, Dictionary<string, string> data)
	{
		if(eventStore == null)
		{
			return;
		}
		eventStore.Add(sessionData, new EventData(eventType, data, Utils.GetTime()));
	}
}
