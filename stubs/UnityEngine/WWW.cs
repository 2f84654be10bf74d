// Stands in for UnityEngine.WWW/WWWForm (a real HTTP request, done at once in the constructor; file:// URLs read the file)
// and AssetBundle (a bundle of blank assets).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public partial class WWW : IDisposable
    {
        byte[] data = new byte[0];

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        /// <summary>GET, or POST of postData with the given headers.</summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            // The whole request runs and finishes inside the constructor, so isDone is already
            // true when it returns; Unity's WWW starts the download in the background and sets
            // isDone only later.
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                    data = File.ReadAllBytes(new Uri(url).LocalPath);
                else
                    Fetch(postData, headers);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            isDone = true;
        }

        void Fetch(byte[] postData, Dictionary<string, string> headers)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = request.ReadWriteTimeout = 10000;
            if (request.RequestUri.IsLoopback) request.Proxy = null;
            if (headers != null)
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) request.ContentType = h.Value;
                    else request.Headers[h.Key] = h.Value;
                }
            if (postData != null)
            {
                request.Method = "POST";
                if (request.ContentType == null) request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = postData.Length;
                using (Stream s = request.GetRequestStream()) s.Write(postData, 0, postData.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e)
            {
                response = e.Response as HttpWebResponse;
                if (response == null) throw;
            }
            using (response)
            {
                using (Stream s = response.GetResponseStream())
                using (MemoryStream m = new MemoryStream())
                {
                    s.CopyTo(m);
                    data = m.ToArray();
                }
                int status = (int)response.StatusCode;
                if (status < 200 || status > 299) error = status + " " + response.StatusDescription;
            }
        }

        public string url { get; private set; }
        public bool isDone { get; private set; }
        /// <summary>Null on success; the failure or the HTTP status otherwise.</summary>
        public string error { get; private set; }
        public byte[] bytes { get { return data; } }
        public string text { get { return Encoding.UTF8.GetString(data); } }
        /// <summary>
        /// Always 1 here, since the request has finished by the time the object exists; Unity's
        /// progress rises as the data arrives.
        /// </summary>
        public float progress { get { return 1f; } }

        /// <summary>The downloaded data kept as an 8x8 texture (nothing is decoded).</summary>
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(8, 8);
                t.LoadImage(data);
                return t;
            }
        }

        /// <summary>
        /// Returns an empty clip named after the URL's file name, whereas Unity decodes the
        /// downloaded audio data into the clip.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD) { return new AudioClip { name = Path.GetFileNameWithoutExtension(url) }; }

        public AssetBundle assetBundle { get { return error == null ? new AssetBundle() : null; } }

        public void Dispose() { }

        /// <summary>Percent-encodes as UTF-8; a space becomes '+'.</summary>
        public static string EscapeURL(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if (c == ' ') sb.Append('+');
                else if (c < 128 && (char.IsLetterOrDigit(c) || c == '-' || c == '_' || c == '.' || c == '~')) sb.Append(c);
                else sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }
    }

    /// <summary>Form fields sent url-encoded.</summary>
    public partial class WWWForm
    {
        readonly StringBuilder body = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (body.Length > 0) body.Append('&');
            body.Append(WWW.EscapeURL(fieldName)).Append('=').Append(WWW.EscapeURL(value ?? ""));
        }

        public byte[] data { get { return Encoding.UTF8.GetBytes(body.ToString()); } }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
    }

    public partial class AssetBundle : Object
    {
        /// <summary>A blank asset of that type, named after the asset path's last part.</summary>
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            // Returns a blank asset of type T at once, unlike Unity, which loads the named asset
            // from the bundle's data. For example, "ui/icons/star" gives a blank asset named
            // "star".
            return new AssetBundleRequest { asset = Resources.Blank(typeof(T), name.Substring(name.LastIndexOf('/') + 1)), isDone = true, progress = 1f };
        }

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public partial class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
