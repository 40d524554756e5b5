// A plain stand-in for the Unity engine: UI, tilemap and web request parts that the scripts use.
// Web requests are real HTTP through HttpClient; a failed one leaves text empty and throws nothing.
using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWWForm
    {
        internal Dictionary<string, string> fields = new Dictionary<string, string>();

        public void AddField(string fieldName, string value)
        {
            fields[fieldName] = value;
        }
    }

    public class WWW
    {
        public string text = "";

        public WWW(string url)
        {
            try
            {
                text = UnityWebRequest.client.GetStringAsync(UnityWebRequest.Url(url)).Result;
            }
            catch (Exception)
            {
            }
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        internal static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        private string url;
        private WWWForm form;

        internal static string Url(string url) => url.Contains("://") ? url : "http://" + url;

        public static UnityWebRequest Post(string uri, WWWForm form)
        {
            return new UnityWebRequest { url = Url(uri), form = form };
        }

        public void SendWebRequest()
        {
            try
            {
                client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Wait();
            }
            catch (Exception)
            {
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
    }
}

namespace UnityEngine.Tilemaps
{
    public class TilemapRenderer : Behaviour
    {
    }
}
