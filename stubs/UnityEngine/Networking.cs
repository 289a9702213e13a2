// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest and UnityEngine.WWWForm: real HTTP GET
// and form POST requests. A coroutine that yields SendWebRequest() resumes at a later frame, once
// the reply is in; the stand-in waits for it there (up to the timeout), so simulated time can't
// outrun a reply from this machine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class AsyncOperation : YieldInstruction, IEnumerator
    {
        internal Task task;
        private bool waited;

        public bool isDone { get { return task.IsCompleted; } }

        // The player loop resumes the coroutine when this ends: not in the frame of the send.
        public bool MoveNext()
        {
            if (!waited) { waited = true; return true; }
            task.Wait(TimeSpan.FromSeconds(Networking.UnityWebRequest.TimeoutSeconds + 1));
            return false;
        }

        public object Current { get { return null; } }
        public void Reset() { }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text { get { return data == null ? null : Encoding.UTF8.GetString(data); } }
    }

    public class UnityWebRequest : IDisposable
    {
        internal const int TimeoutSeconds = 10;
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(TimeoutSeconds) };

        private readonly HttpRequestMessage message;

        public string url { get; private set; }
        public DownloadHandler downloadHandler { get; private set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }

        private UnityWebRequest(HttpMethod method, string uri)
        {
            url = uri;
            message = new HttpRequestMessage(method, uri);
            downloadHandler = new DownloadHandler();
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(HttpMethod.Get, uri); }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            UnityWebRequest request = new UnityWebRequest(HttpMethod.Post, uri);
            request.message.Content = new FormUrlEncodedContent(formData.fields);
            return request;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            return new UnityWebRequestAsyncOperation { task = Run() };
        }

        private async Task Run()
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(message).ConfigureAwait(false))
                {
                    responseCode = (long)response.StatusCode;
                    downloadHandler.data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (isHttpError) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }

        public void Dispose() { message.Dispose(); }
    }
}
