/*
 * Fetches device facts (OS version, phone number, bundle version, language code, screen size)
 * through one Android Java object. Each Get method stores the caller's callback, resets the shared
 * state, then calls the matching Java method. The matching _Callback method takes the answer
 * string, sets result and isDone, and calls the stored callback once, with true when the answer is
 * non-empty. WaitForRequest lets a coroutine wait for that answer or for a timeout.
 */
using UnityEngine;
using System;
using System.Collections;

public class BDCommon : MonoBehaviour {
	Action<bool> m_DeviceCallback;
	Action<bool> m_BundleCallback;
	Action<bool> m_LangCallback;
	Action<bool> m_VersionCallback;
	Action<bool> m_PhoneCallback;

	string m_GameObjectName = string.Empty;
	
	private bool m_DebugMode = false;

	[NonSerialized]
	public string result = string.Empty;
	
	/// <summary>
	/// Created when the component is created; every request goes through it, and each call checks
	/// it for null first.
	/// </summary>
	private AndroidJavaObject jo = new AndroidJavaObject("com.zensanex.BDAndroidCommon.BDAndroidCommon");

	private bool isWorking = false;
	private bool isDone = false;

	private long m_RequestStartTime;
	private int timeOut = 5000;

	/// <summary>
	/// Polls once per frame until a callback sets isDone, or until more than timeOut ms have passed
	/// since Reset. For example, a start of 1000 and a TickCount of 6001 give 5001 &gt; 5000, so it
	/// stops with result still empty. A timeOut of zero or less turns the limit off.
	/// </summary>
	IEnumerator WaitForRequest()
	{
		while (!isDone)
		{
			if(Environment.TickCount - m_RequestStartTime > timeOut && timeOut > 0)
			{
				Debug.Log("BDCommon : TIMEOUT +" + timeOut);
				break;
			}
			yield return null;
		}
	}

	// 데이터 초기화
	public void Reset()
	{
		// Must run before each native call; otherwise WaitForRequest would treat the previous
		// answer as finished.
		result = string.Empty;
		isWorking = true;
		isDone = false;
		m_RequestStartTime = Environment.TickCount;
	}

	public void SetDebugMode(bool debugMode)
	{
		m_DebugMode = debugMode;

		// This also turns on JNI helper logging for the whole app, not only for this object.
		AndroidJNIHelper.debug = debugMode;

		if(jo != null)
		{
			jo.Call("setDebugMode", debugMode);
		}
	}

	public void SetGameObjectName(string gameObjectName)
	{
		m_GameObjectName = gameObjectName;

		if(jo != null)
		{
			jo.Call("setGameObjectName", gameObjectName);
		}
	}

	/// <summary>
	/// Sets the shared state just like the specific callbacks, but never invokes any stored
	/// callback.
	/// </summary>
	public void Default_Callback(string _result)
	{
		isDone = true;
		result = _result;
	}

	public void GetOSVersion(Action<bool> callback = null)
	{
		m_VersionCallback = callback;

		// All requests share result and isDone, so starting another request before the first
		// answers overwrites them.
		Reset ();
		
		DefineClass.Log("GetOSVersion()");

		if(jo != null)
		{
			jo.Call("getOSVersion");
		}
	}

	public void GetOSVersion_Callback(string _result)
	{
		DefineClass.Log("GetOSVersion_Callback: " + _result);
		isDone = true;
		result = _result;

		if(m_VersionCallback != null)
		{
			// Only an empty string counts as failure; a null answer is not equal to string.Empty
			// and reports true.
			if(result != string.Empty)
			{
				m_VersionCallback(true);
			}
			else
			{
				m_VersionCallback(false);
			}

			// Cleared so a repeated answer reaches the caller only once; a later request installs
			// a new callback.
			m_VersionCallback = null;
		}
	}

	public void GetPhoneNumber(Action<bool> callback = null)
	{
		m_PhoneCallback = callback;

		Reset ();
		
		DefineClass.Log("GetPhoneNumber()");

		if(jo != null)
		{
			jo.Call("getPhoneNumber");
		}
	}
	
	public void GetPhoneNumber_Callback(string _result)
	{
		DefineClass.Log("GetPhoneNumber_Callback: " + _result);
		isDone = true;
		result = _result;

		// Same pattern as the other callbacks: success means a non-empty answer, and the callback
		// is cleared after use.
		if(m_PhoneCallback != null)
		{
			if(result != string.Empty)
			{
				m_PhoneCallback(true);
			}
			else
			{
				m_PhoneCallback(false);
			}
			
			m_PhoneCallback = null;
		}
	}

	public void GetBundleVersion(Action<bool> callback = null)
	{
		m_BundleCallback = callback;

		Reset ();

		if(jo != null)
		{
			jo.Call("getBundleVersion");
		}
	}

	public void GetBundleVersion_Callback(string _result)
	{
		DefineClass.Log("GetBundleVersion_Callback: " + _result);
		isDone = true;
		result = _result;

		if(m_BundleCallback != null)
		{
			if(result != string.Empty)
			{
				m_BundleCallback(true);
			}
			else
			{
				m_BundleCallback(false);
			}

			m_BundleCallback = null;
		}
	}

	public void GetLanguageCode(Action<bool> callback = null)
	{
		m_LangCallback = callback;

		Reset ();

		if(jo != null)
		{
			jo.Call("getLanguageCode");
		}
	}

	public void GetLanguageCode_Callback(string _result)
	{
		DefineClass.Log("GetLanguageCode_Callback: " + _result);
		isDone = true;
		result = _result;

		if(m_LangCallback != null)
		{
			if(result != string.Empty)
			{
				m_LangCallback(true);
			}
			else
			{
				m_LangCallback(false);
			}

			m_LangCallback = null;
		}
	}

	public void GetDeviceScreenSize(Action<bool> callback = null)
	{
		m_DeviceCallback = callback;

		Reset ();

		if(jo != null)
		{
			jo.Call("getDeviceScreenSize");
		}
	}

	public void GetDeviceScreenSize_Callback(string _result)
	{
		DefineClass.Log("GetDeviceScreenSize_Callback: " + _result);
		isDone = true;
		result = _result;

		if(m_DeviceCallback != null)
		{
			if(result != string.Empty)
			{
				m_DeviceCallback(true);
			}
			else
			{
				m_DeviceCallback(false);
			}

			m_DeviceCallback = null;
		}
	}
}
