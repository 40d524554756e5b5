// A plain stand-in for the Unity engine: web requests as real HTTP through HttpClient.
// A failed request leaves the text empty and throws nothing.
using System;
using System.Net.Http;

namespace UnityEngine.Networking;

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
            // Blocks until the response arrives, unlike Unity, where the send is asynchronous.
            client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Wait();
        }
        catch (Exception)
        {
        }
    }
}
