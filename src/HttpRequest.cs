/*
 * Sends HTTP requests through WWW coroutines. The string overload of _SendData optionally appends
 * user_id and e_id and can encrypt the whole query into one q parameter. WaitForRequest stores the
 * response text in result, parses JSON bodies into resultCode and resultData, and then invokes
 * each queued callback whose key contains the response URL. Callbacks and their keys are kept in
 * two parallel ArrayLists. The last request's arguments are saved so Retry and the network-error
 * popup can resend it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class HttpRequest : DefineClass {
	
	[NonSerializedAttribute]
    public int timeOut = 50000;
	[NonSerializedAttribute]
	public int loadingWaitTime = 1200; // ms
	/// <summary>
	/// Cleared by the string overload of _SendData and set at the end of WaitForRequest, after
	/// callbacks have run.
	/// </summary>
	[NonSerializedAttribute]
	public bool isDone = false;
	[NonSerializedAttribute]
	public bool isError = false;
	[NonSerializedAttribute]
	public string result = string.Empty;
	[NonSerializedAttribute]
	public string lastUrl = string.Empty;
	/// <summary>
	/// Holds the URL and query before encryption, including any appended credentials.
	/// </summary>
	[NonSerializedAttribute]
	public string lastOriginUrl = string.Empty;

	private int MAX_RETRY_COUNT;
	private int m_RequestStartTime = 0;
	private string userId = string.Empty;
	private string eId = string.Empty;
	private bool isEncrypt = false;
	private GameObject imgLoading;

	/// <summary>
	/// Written by the string overload of _SendData so that Retry can replay the same call.
	/// </summary>
	private string prevUrl = string.Empty;
	private string prevParam = string.Empty;
	private Action<string> prevCallback = null;
	private bool prevIsEncrypt = false;
	private string prevMethod = string.Empty;

	private int retryCount = 0;
	private bool isBackgroundMode = false;

	//HTTP Return 은 항상 JSON 이다
	private JSONNode emptyData = new JSONClass ();
	[NonSerializedAttribute]
	public string resultCode = string.Empty; //success, fail
	[NonSerializedAttribute]
	public JSONNode resultData = new JSONClass();

	/// <summary>
	/// Parallel lists: keyList[i] is the URL key for the callback at callbackList[i]. Entries are
	/// added when a request starts and removed when a matching response arrives.
	/// </summary>
	ArrayList keyList = new ArrayList();
    ArrayList callbackList = new ArrayList();

	MCrypt mcrypt = new MCrypt ();

	/// <summary>
	/// When enabled, WaitForRequest leaves imgLoading in place instead of destroying it.
	/// </summary>
	public void SetBackgroundMode(bool isEnabled) {
		isBackgroundMode = isEnabled;
	}

	public void SetEncrypt(bool isEncrypt) {
		this.isEncrypt = isEncrypt;
	}

	/// <summary>
	/// An empty argument means the stored result is parsed. If parsing yields null, resultCode
	/// becomes "fail" and resultData becomes a text node. Otherwise both fields come from the
	/// "result_code" and "result_data" keys.
	/// </summary>
	public void ParseResult (string jsonResult = "") {
		if (jsonResult == string.Empty) {
			jsonResult = result;
		}
		JSONNode jsonParser = JSON.Parse (jsonResult);
		if (jsonParser == null) {
			resultCode = "fail";
			resultData = "result is null";
			Log ("[ERROR] HttpRequest::ParseResult() : result is null!");
			return;
		}
		resultCode = jsonParser["result_code"].Value;

        resultData = jsonParser["result_data"];
	}

    /// <summary>
    /// Same parsing, but it writes into the caller's variables instead of this object's fields.
    /// </summary>
    public void ParseResult (ref string resultCode, ref JSONNode resultData, string jsonResult = "") {
        if (jsonResult == string.Empty) {
            jsonResult = result;
        }
        
        JSONNode jsonParser = JSON.Parse (jsonResult);
        if (jsonParser == null) {
            resultCode = "fail";
            resultData = "result is null";
            Log ("[ERROR] HttpRequest::ParseResult() : result is null!");
            return;
        }
        resultCode = jsonParser["result_code"].Value;

        resultData = jsonParser["result_data"];
	}

	/// <summary>
	/// Integer variant: the code is read with AsInt, and -1 marks an unparseable body. result_data
	/// is stored through the node's implicit string conversion.
	/// </summary>
	public void ParseResult (ref int resultCode, ref string resultData, string jsonResult = "") {
	    if (jsonResult == string.Empty) {
	        jsonResult = result;
	    }

	    JSONNode jsonParser = JSON.Parse (jsonResult);
	    if (jsonParser == null) {
	        resultCode = -1;
	        resultData = "result is null";
	        Log ("[ERROR] HttpRequest::ParseResult() : result is null!");
	        return;
	    }

	    resultCode = jsonParser["result_code"].AsInt;
		
	    resultData = jsonParser["result_data"];
	}


	
	/// <summary>
	/// _SendData appends these only when both are non-empty.
	/// </summary>
	public void SetUserId(string _userId, string _eId) {
		userId = _userId; eId = _eId;
	}

	// 마지막에 보낸 것을 다시 보냄
	public IEnumerator Retry() {
		// Replays through the string overload, so method and callback are reused as well.
		yield return StartCoroutine(_SendData(prevUrl, prevParam, prevCallback, prevMethod));
	}

	/// <summary>
	/// Returns immediately. Results arrive only through the callback or through the isDone, result
	/// and resultCode fields.
	/// </summary>
	public void SendData(string url, string param = "", Action<string> callback = null, string method = "GET") {
		StartCoroutine(_SendData(url, param, callback, method));
	}

	/// <summary>
	/// Posts the given fields directly, ignoring method, and keys the callback by the bare url. It
	/// does not reset result or isDone.
	/// </summary>
	public IEnumerator _SendData (string url, Dictionary<string, string> param = null, Action<string> callback = null, string method = "POST") {
		Log("HttpRequest(POST): " + url + "?" + param);
		if (callback != null) {
			callbackList.Add(callback);
			keyList.Add (url);
		}
		yield return StartCoroutine (POST (url, param));
	}

	/// <summary>
	/// The callback is not registered, so only the fields reflect the response. post must be
	/// non-null, because HEADERPOST iterates it.
	/// </summary>
	public IEnumerator _SendData (string url, Dictionary<string, string> headers = null, Dictionary<string, string> post = null, Action<string> callback = null, string method = "HEADER") {
		Log("HttpRequest(HEADERPOST): " + url + "?" + headers);
		yield return StartCoroutine (HEADERPOST (url, headers, post));
	}

	public IEnumerator _SendData (string url, string param = "", Action<string> callback = null, string method = "GET") {
		resultCode = "fail";
		resultData = emptyData;
		isDone = false; result = string.Empty;

		string encParam = string.Empty;
		// Example: param "a=1" with ids "u" and "e" becomes "a=1&user_id=u&e_id=e". The ids are
		// URL-escaped only when unencrypted, because the encrypted path escapes the whole
		// ciphertext afterwards.
		if (userId != string.Empty && eId != string.Empty) {
			if (param != string.Empty) {
				param += "&";
			}
			if (!isEncrypt) {
				param += "user_id=" + WWW.EscapeURL(userId) + "&e_id=" + WWW.EscapeURL(eId);
			} else {
				param += "user_id=" + userId + "&e_id=" + eId;
			}
		}
			
		prevUrl = url; prevParam = param; prevCallback = callback; prevIsEncrypt = isEncrypt; prevMethod = method;
		lastOriginUrl = url + "?" + param;

		// The whole param string is passed to mcrypt.EncryptAES256 with the static key and IV,
		// then URL-escaped and sent as "q=...".
		if (isEncrypt) {
			encParam = mcrypt.EncryptAES256(DefineClass.MCRYPT_KEY, DefineClass.MCRYPT_IV, param);
			encParam = WWW.EscapeURL(encParam);
			param = "q=" + encParam;
		}

		m_RequestStartTime = Environment.TickCount;

		isError = false;
		if (callback != null) {
			callbackList.Add(callback);
			keyList.Add (url + "?" + param);
		}

		if (method == "POST") {
			// The form carries a single field, q, holding encParam.
			Dictionary <string, string> paramData = new Dictionary<string, string>();
			paramData.Add("q", encParam);
			ShowDebug("HttpRequest(POST): " + url + "?" + param);
			yield return StartCoroutine (POST (url, paramData));
		} else {
			ShowDebug("HttpRequest(GET): " + url + "?" + param);
			yield return StartCoroutine (GET (url + "?" + param));
		}

		// retryCount carries across nested Retry calls and is reset to 0 when this outermost call
		// finishes.
		if (isError && retryCount < MAX_RETRY_COUNT) {
			retryCount ++;
			Log("HttpRequest(RETRY): " + url + "?" + param);
			yield return StartCoroutine (Retry ());
		}

        if (isError) {
            Log("HttpRequest isError: "+isError);
            // The popup's OK handler runs Retry, and its cancel handler quits the application.
            yield return StartCoroutine (ShowNetworkError ());
        }
        
		retryCount = 0;
	}

	private IEnumerator GET (string url) {
		WWW www = new WWW (url);
        yield return StartCoroutine (WaitForRequest (www));
	}
	
	private IEnumerator POST (string url, Dictionary<string, string> post) {
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<String, String> post_arg in post)
		{
			form.AddField(post_arg.Key, post_arg.Value);
		}
		WWW www = new WWW (url, form);
        yield return StartCoroutine (WaitForRequest (www));
	}

	private IEnumerator HEADERPOST (string url, Dictionary<string, string> headers, Dictionary<string, string> post) {
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<String, String> post_arg in post)
		{
			form.AddField(post_arg.Key, post_arg.Value);
		}
		// The form's encoded bytes are sent as the body, together with the caller's headers.
		WWW www = new WWW (url, form.data, headers);
		yield return StartCoroutine (WaitForRequest (www));
	}

	private IEnumerator WaitForRequest (WWW www) {
		// Yields once per frame until the request completes, then waits for the end of the frame
		// before reading the response.
		while (!www.isDone) {
			yield return null;
		}
		yield return www;

        if (imgLoading != null && !isBackgroundMode) {
            Destroy(imgLoading);
            imgLoading = null;
        }

		yield return new WaitForEndOfFrame ();

		if (www.error == null)
		{
            result = www.text;
			Log("HttpRequest(SUCCESS): " + result);
		} else
		{
			// On error, result keeps its prior value, which is empty for string-overload requests.
			isError = true;
			Log("HttpRequest(ERROR): " + www.error + "\n" + www.text + "\n" + www.url);
		}
		// Only bodies that start with {" are parsed as JSON. For example, a body beginning with
		// "[" or with whitespace leaves resultCode and resultData untouched.
		if (result != string.Empty && result.Substring(0, 2) == "{\"") {
			ParseResult();
		}

		if (keyList.Count > 0) {
			for (int i = 0; i < keyList.Count; i ++) {
				// Every callback whose key contains this URL receives result and is removed from
				// both lists.
				if(keyList[i].ToString().Contains(www.url)) {
					Action<string> callback = (Action<string>) callbackList[i];
					callback(result);
					callbackList.RemoveAt(i);
					keyList.RemoveAt(i);
				}
			}
		}

        // Set after callbacks have run, and the WWW is disposed afterwards.
        isDone = true;
        www.Dispose ();
	}

    IEnumerator ShowNetworkError () {

        Singleton<SceneManager>.Instance.currentScene.AlterPopup ("네트워크 연결 실패", 2, delegate(string ok_result){
            StartCoroutine (Retry ());
        }, delegate(string cancel_result){
           UnityEngine.Application.Quit ();
        });

        yield break;
    }


}
