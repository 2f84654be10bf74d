/*
 * Sends a text message by calling the project server's sendSMS endpoint with a GET request, then
 * passes the raw response string to the caller's callback. Init must run first so the HTTP helper
 * is set.
 */
using UnityEngine;
using System;

public class SMS : DefineClass
{
	BDFramework bdFramework;
	HttpRequest httpRequest;
	Action<string> m_Message_Callback;

	private string api_key = "YOUR_API_KEY"; 
	private string api_secret = "YOUR_API_SECRET";

	public void Init(BDFramework _bdFramework)
	{
		bdFramework = _bdFramework;
		httpRequest = _bdFramework.httpRequest;
	}

	public void SMSSend(string outgoing, string incoming, string message, System.Action<string> callback = null)
	{
		// The callback is kept in a field, so if a second send happens before the first reply
		// arrives, both replies go to the newer callback.
		m_Message_Callback = callback;

		string url = PROJECT_URL + "/user/sendSMS";
		string param = "api_key=" + api_key + "&api_secret=" + api_secret + "&from_Number=" + EncodeParam(outgoing) + "&to_Number=" + EncodeParam(incoming)
			+ "&Message=" + EncodeParam(message);

		this.httpRequest.SendData(url, param, (string result) =>
		{
			if (this.m_Message_Callback != null)
				this.m_Message_Callback(result);
		}, "GET");
	}

	private static string EncodeParam(string value)
	{
		// Null or empty values become an empty string; other values are percent-encoded, so a
		// space becomes %20.
		return string.IsNullOrEmpty(value) ? string.Empty : Uri.EscapeDataString(value);
	}
}
