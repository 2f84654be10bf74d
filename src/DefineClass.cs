/*
 * Base MonoBehaviour inherited by BDFramework and HttpRequest. It carries static app settings
 * (server addresses, reference screen size, bundle version, key and IV strings, the debug flag)
 * and a toolbox of helpers. The helpers cover number formatting, MD5 hex digests, list shuffling,
 * transform search and parenting, character-class checks, and file, directory and image utilities.
 * Apart from Shuffle, the helpers are static and need no instance. File and image helpers work
 * synchronously, and the image loaders spin until their WWW request finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;
using System.Security.Cryptography;

public class DefineClass : MonoBehaviour {

    [NonSerializedAttribute]
    public bool USE_2D_UI = true;

	/// <summary>
	/// BDFramework passes the inverse of this flag to HttpRequest.SetEncrypt, so requests are
	/// encrypted when it is false.
	/// </summary>
	[NonSerializedAttribute]
	public static bool debugMode;

	// 서버 URL
	[NonSerializedAttribute]
	public static string SERVER_URL = "http://live.server.example/";

	// 프로젝트 URL
	[NonSerializedAttribute]
	public static string PROJECT_URL = "http://live.project.example/bridge";

	// 소켓 URL
	[NonSerializedAttribute]
	public static string SOCKET_URL = "http://dev.server.example:15001";

	// 프로덕트 명
	[NonSerializedAttribute]
	public static string PRODUCT_NAME = "begins";

	// 기준 스크린 너비 (가장 큰 사이즈 기본)
	[NonSerializedAttribute]
	public static float SCREEN_WIDTH = 720;

	// 기준 스크린 높이 (가장 큰 사이즈 기본)
	[NonSerializedAttribute]
	public static float SCREEN_HEIGHT = 1280;

	public const string TAG = "GARTELIX : ";
	/// <summary>
	/// HttpRequest passes this value and MCRYPT_IV to its encryptor for every encrypted request.
	/// </summary>
	public static string MCRYPT_KEY = "YOUR_MCRYPT_KEY";
	public static string MCRYPT_IV = "YOUR_MCRYPT_IV";

	// 번들 버전
	[NonSerializedAttribute]
	public static int BUNDLE_VERSION = 37;

	/// <summary>
	/// The body is empty, so every Log call in the derived classes produces no output.
	/// </summary>
	public static void Log(string message)
	{
	}

	// 3자리 인덱스로 표기
	public static string Comma3Format (string num) {
		// If TryParse fails, tempNum stays 0. So "abc" and values outside int range give "0",
		// while "1234567" gives "1,234,567". The group separator follows the current culture.
		int tempNum = 0;
		int.TryParse (num, out tempNum);
		return string.Format("{0:n0}", tempNum);
	}

	public static string Comma3Format (int num) {
		return string.Format("{0:n0}", num);
	}

	public static string Comma3Format (float num) {
		// Floors before formatting, so 1234.9 gives "1,234" and -0.5 gives "-1".
		return string.Format("{0:n0}", Mathf.Floor(num));
	}

	public static int RemoveCommaFormat (string num) {
		// Strips every non-digit, including minus signs and decimal points. "1,234" becomes 1234,
		// "-5" becomes 5 and "1.5" becomes 15. If no digits remain, or the number exceeds int
		// range, int.Parse throws.
		int returnValue = int.Parse(Regex.Replace(num, @"\D", string.Empty));
		return returnValue;
	}

	/// <summary>
	/// Hashes the UTF-8 bytes of the input. Each of the 16 MD5 bytes becomes two lowercase hex
	/// characters, giving 32 characters.
	/// </summary>
	public static string MD5Hash(string strToEncrypt) {
		UTF8Encoding ue = new UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);
		
		// hash bytes
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);
		
		// Convert the hash bytes to a string (base 16)
		string hashString = "";
		
		for (int i = 0; i < hashBytes.Length; i++)
		{
			// Convert.ToString(b, 16) gives "a" for 10, and PadLeft turns that into "0a".
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		
		return hashString.PadLeft(32, '0');
	}

	/// <summary>
	/// Writes to the Unity console only. The callback is accepted but never invoked.
	/// </summary>
	public static void ShowError (string message, Action<string> callback = null) {
		Debug.Log ("ShowError : " + message);
	}

	public static void ShowDebug (string message, Action<string> callback = null) {

	}

	/// <summary>
	/// Fisher–Yates shuffle. n walks down from Count-1 to 1, and each step swaps element n with a
	/// random index from 0 to n inclusive. Lists of zero or one element are left unchanged.
	/// </summary>
	public void Shuffle<T>(IList<T> list)
    {
        System.Random rng = new System.Random();
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

	/// <summary>
	/// Setting Transform.parent keeps the world pose, so the local position, rotation and scale are
	/// reset afterwards. That places the child exactly at the parent's origin with unit scale.
	/// </summary>
	public static void ParentChildObj (GameObject parent, GameObject child) {
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		child.transform.localScale = Vector3.one;
		child.transform.localRotation = Quaternion.Euler(0, 0, 0);
	}

	public static Transform[] FindChildsOfName (Transform parent, string name) {
		Transform[] returnChilds;
		// GetComponentsInChildren includes the parent itself and, by default, only active objects.
		// So the parent can be in the result if its own name matches.
		Transform[] findChilds = parent.GetComponentsInChildren<Transform>();
		List<Transform> findChildList = new List<Transform>();
		for (int i = 0; i < findChilds.Length; i++) {
			if (findChilds [i].name == name) {
				findChildList.Add (findChilds [i]);
			}
		}
		returnChilds = new Transform[findChildList.Count];
		for (int i2 = 0; i2 < returnChilds.Length; i2++) {
			returnChilds [i2] = findChildList [i2];
		}
		return returnChilds;
	}

	/// <summary>
	/// Depth-first search. It first tries a direct child through Find, then recurses into each
	/// child in index order. The parent's own name is never tested, and null comes back when
	/// nothing matches.
	/// </summary>
	public static Transform FindChildOfName (Transform parent, string name) {
		Transform findChild = parent.Find (name);
		if (findChild != null)
			return findChild;
		for (int i = 0; i < parent.childCount; i++) {
			findChild = FindChildOfName (parent.GetChild (i), name);
			if (findChild != null)
				return findChild;
		}
		return findChild;
	}

	// 유니코드 판단하기
	public static bool checkUnicodeString(string str, string type = "eng") {
		char[] valueCharArray = str.ToCharArray();
		bool isTrue = true;
		string kind = string.Empty;
		for (int i = 0; i < valueCharArray.Length; i++) {
			int test = System.Convert.ToInt32(valueCharArray[i]);
			if (test > 127) {
				kind = "kr";
			} else if (test > 47 && test < 58) {
				kind = "num";
			} else if ((test > 64 && test < 91) || (test > 96 && test < 123)) {
				kind = "eng";
			} else {
				kind = "spe";
			}
			if (type == "eng") {
				if (kind == "kr" || kind == "spe") {
					isTrue = false;
					break;
				}
			} else if (type == "kr") {
				if (kind == "eng" || kind == "spe") {
					isTrue = false;
					break;
				}
			} else if (type == "num") {
				if (kind == "eng" || kind == "kr" || kind == "spe") {
					isTrue = false;
					break;
				}
			}
		}
		return isTrue;
	}

	// 파일 리스트들 받기
	public static string[] FileList(string filePath) {
		// Returns full paths of files directly in this folder, not in subfolders. Throws if the
		// folder is missing.
		return Directory.GetFiles(filePath);
	}
	// 디렉토리 리스트들 받기
	public static DirectoryInfo[] DirectoryList(string filePath) {
		DirectoryInfo di = new DirectoryInfo(filePath);
		// Walks all nested subdirectories. The folder itself is not included.
		DirectoryInfo[] subDir = di.GetDirectories("*", SearchOption.AllDirectories);
		return subDir;
	}

	// 해당 파일이 있는지 유무
	public static bool CheckFile(string filePath) {
		if (!File.Exists(filePath)) {
			return false;
		} else {
			return true;
		}
	}
	
	// 해당 디렉토리가 있는유무
	public static bool CheckDirectory(string filePath) {
		DirectoryInfo dicInfo = new DirectoryInfo(filePath);
		if(!dicInfo.Exists)
		{
			return false;
		}
		return true;
	}
	// 해당 디렉토리 만들기
	public static void MakeDirectory(string filePath) {
		// Does nothing when a file already occupies the path. DirectoryInfo.Create also makes any
		// missing parent folders.
		if (!File.Exists(filePath)) {
			DirectoryInfo dicInfo = new DirectoryInfo(filePath);
			if (!dicInfo.Exists)
			{
				dicInfo.Create();
			}
		}
	}
	// 라인에 문자열이 포함되어 있는지 확인
	public static bool LineSeach (string line, string str) {
		// IndexOf(string) compares culture-sensitively. An empty str returns true, because its
		// index is 0.
		if (line.IndexOf(str) != -1) {
			return true;
		} else {
			return false;
		}
	}
	// 파일 삭제하기
	public static void FileDelete(string filePath) {
		if (File.Exists(filePath)) {
			File.Delete(filePath);
		}
	}
	// 디렉토리 삭제하기
	public static void DirectoryDelete(string filePath) {
		DirectoryInfo dicInfo = new DirectoryInfo(filePath);
		if(dicInfo.Exists)
		{
			var dicInfos = dicInfo.GetFiles("*.*", SearchOption.AllDirectories);
			foreach (var info in dicInfos)
			{
				// ReadOnly Attributes 로 설정된 파일은
				// 지워지지 않기 때문에 속성을 초기화 시켜줌
				info.Attributes = FileAttributes.Normal;
			}
			Directory.Delete(filePath, true);
		}
	}
	// 디렉토리의 이름을 변경
	public static void DirectoryNameChage (string oripath, string Cpath) {
		// Does nothing when oripath does not exist. MoveTo throws if Cpath already exists.
		DirectoryInfo dicInfo = new DirectoryInfo(oripath);
		if (dicInfo.Exists) {
			dicInfo.MoveTo (Cpath);
			dicInfo = new DirectoryInfo (Cpath);
		}
		
	}
	
	/// <summary>
	/// path and filename are joined with no separator, so path must end with one. EncodeToPNG needs
	/// a readable texture. FileMode.CreateNew throws if the file already exists.
	/// </summary>
	public static void DirectorySaveImage (string path, string filename, Texture2D image) {
		int width = image.width;
		int height = image.height;
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		tex = image;
		tex.Apply ();
		byte[] pngData = tex.EncodeToPNG ();
		FileStream stream = new FileStream (path + filename, FileMode.CreateNew, FileAccess.Write);
		BinaryWriter bw = new BinaryWriter(stream);
		bw.Write (pngData);
		bw.Close();
		stream.Close();
	}
	// 파일 이미지를 불렀을때
	public static Texture LoadImage (string path) {
		Texture returnImage = null;
		WWW www = new WWW("file://" + path);
		string[] tempStr = path.Split ('/');
		// The texture name is the last path segment up to its first dot. For example,
		// "/a/icon.big.png" gives "icon".
		string[] tempStr2 = tempStr [tempStr.Length - 1].Split ('.');
		// Spins without yielding until the request finishes, blocking the calling thread.
		// LoadImageWidth and LoadImageHeight below do the same before returning one dimension.
		while (true)
		{
			if (www.isDone) {
				returnImage = www.texture;
				returnImage.name = tempStr2 [0];
				break;
			}
		}
		return returnImage;
	}
	// 이미지 가로 크기 
	public static int LoadImageWidth (string path) {
		Texture returnImage = null;
		WWW www = new WWW("file://" + path);
		string[] tempStr = path.Split ('/');
		string[] tempStr2 = tempStr [tempStr.Length - 1].Split ('.');
		while (true)
		{
			if (www.isDone) {
				returnImage = www.texture;
				returnImage.name = tempStr2 [0];
				break;
			}
		}
		return returnImage.width;
	}
	// 이미지 세로 크기
	public static int LoadImageHeight (string path) {
		Texture returnImage = null;
		WWW www = new WWW("file://" + path);
		string[] tempStr = path.Split ('/');
		string[] tempStr2 = tempStr [tempStr.Length - 1].Split ('.');
		while (true)
		{
			if (www.isDone) {
				returnImage = www.texture;
				returnImage.name = tempStr2 [0];
				break;
			}
		}
		return returnImage.height;
	}

	// Dictionary<string, List<string>> 사용
	// 딕셔너리에 데이터 넣기
	public static void AddDicString(ref Dictionary<string, List<string>> data, string key, string value) {
		List<string> tempList = new List<string> ();
		tempList.Add (value);
		// Stores a one-element copy of tempList, so clearing tempList afterwards leaves the stored
		// list intact. Dictionary.Add throws if the key already exists, so this only creates new
		// keys.
		data.Add (key, new List<string> (tempList));
		tempList.Clear ();
	}
	// Dictionary<String, List<Texuture>> 사용
	// 딕셔너리에 데이터 넣기
	public static void AddDicTexuture(ref Dictionary<string, List<Texture>> data, string key, Texture value) {
		List<Texture> tempList = new List<Texture> ();
		tempList.Add (value);
		// Same pattern as AddDicString, for textures: a copied single-item list, and it throws on
		// a duplicate key.
		data.Add (key, new List<Texture> (tempList));
		tempList.Clear ();
	}

	// 파일 만들기
	public static void MakeFile(string filePath) {
		// 파일목록에 현재 파일이 없을 경우
		if(!File.Exists(filePath))
		{
			// 파일을 만듬.
			FileStream file = new FileStream(filePath, FileMode.CreateNew);
			file.Close();
		}
	}
	// 파일안에 내용 넣기
	public static void AddText(string filePath, string writerline) {
		if (File.Exists (filePath)) {
			// Appends the text exactly as given, with no newline added. Nothing happens when the
			// file is missing.
			System.IO.File.AppendAllText(filePath, writerline);
		}
	}
	// 파일에서 특정 문자를 변경
	public static void ReplaceInFile (string filePath, string searchText, string replaceText) {
		if(File.Exists(filePath)) {
			StreamReader reader = new StreamReader(filePath);
			string content = reader.ReadToEnd();
			reader.Close();
			
			// searchText is a regular expression, so "." matches any character. replaceText may
			// use $1-style group references.
			content = Regex.Replace(content, searchText, replaceText);
			
			StreamWriter writer = new StreamWriter(filePath);
			writer.Write(content);
			writer.Close();
		}
	}

	public static string LoadTextFile (string filePath) {

		// Resolves inside the persistent data folder with ".txt" appended, and returns an empty
		// string if that file is missing.
		string loadUrl = Application.persistentDataPath + "/" + filePath + ".txt";

		if (!File.Exists (loadUrl)) {
			return string.Empty;
		}

		string ResultData = string.Empty;
		string TempString = string.Empty;
		StreamReader SR = new StreamReader (loadUrl);
		if (SR != null) {
			TempString = SR.ReadLine ();
			// Lines are joined with "\n" only between lines. So "a\r\nb\n" comes back as "a\nb",
			// with CRLF normalised and the trailing newline dropped.
			while (TempString != null) {
				ResultData += TempString;
				TempString = SR.ReadLine ();
				if (TempString != null) {
					ResultData += "\n";
				}
			}
			SR.Close ();
		}
		return ResultData;
	}

	public static string LoadXmlFile (string filePath) {

		// Same reading logic as LoadTextFile, but with the ".xml" extension.
		string loadUrl = Application.persistentDataPath + "/" + filePath + ".xml";

		if (!File.Exists (loadUrl)) {
			return string.Empty;
		}

		string ResultData = string.Empty;
		string TempString = string.Empty;
		StreamReader SR = new StreamReader (loadUrl);
		if (SR != null) {
			TempString = SR.ReadLine ();
			while (TempString != null) {
				ResultData += TempString;
				TempString = SR.ReadLine ();
				if (TempString != null) {
					ResultData += "\n";
				}
			}
			SR.Close ();
		}
		return ResultData;
	}
}
