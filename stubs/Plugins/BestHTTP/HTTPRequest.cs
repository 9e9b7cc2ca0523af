// Stands in for the BestHTTP plug-in's HTTPRequest: a small working replacement over
// System.Net.Http. Send() really sends the request (method, headers, raw body) on a worker thread
// and calls the callback back on the main thread, from the Update of a hidden dispatcher object.
// On a network failure the callback gets a null response and Exception holds the error.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        private static readonly HttpClient client = new HttpClient();

        private readonly Dictionary<string, List<string>> headers = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public Uri Uri { get; private set; }

        public HTTPMethods MethodType { get; private set; }

        public OnRequestFinishedDelegate Callback { get; set; }

        public byte[] RawData { get; set; }

        public HTTPRequestStates State { get; private set; }

        public HTTPResponse Response { get; private set; }

        public Exception Exception { get; private set; }

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
        }

        public void AddHeader(string name, string value)
        {
            List<string> values;
            if (!headers.TryGetValue(name, out values))
            {
                headers[name] = values = new List<string>();
            }
            values.Add(value);
        }

        public void SetHeader(string name, string value)
        {
            headers[name] = new List<string> { value };
        }

        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Queued;
            HTTPDispatcher.Ensure();
            HttpRequestMessage message = BuildMessage();
            State = HTTPRequestStates.Processing;
            Run(message).ContinueWith(t => HTTPDispatcher.Finished(this, t));
            return this;
        }

        private HttpRequestMessage BuildMessage()
        {
            HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Uri);
            if (RawData != null)
            {
                message.Content = new ByteArrayContent(RawData);
            }
            foreach (KeyValuePair<string, List<string>> header in headers)
            {
                // A header that HttpClient will not put on the request itself, such as
                // Content-Type, goes onto the body's headers instead, and is left out altogether
                // when RawData is null, while BestHTTP sends every header it was given.
                if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                {
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            return message;
        }

        private static async Task<HTTPResponse> Run(HttpRequestMessage message)
        {
            using (HttpResponseMessage answer = await client.SendAsync(message).ConfigureAwait(false))
            {
                // Only the body bytes reach the HTTPResponse; the status code and headers of the
                // answer are not passed to it, though BestHTTP's response carries both.
                return new HTTPResponse(await answer.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
            }
        }

        internal void Finish(Task<HTTPResponse> done)
        {
            if (done.IsFaulted)
            {
                Exception = done.Exception.GetBaseException();
                State = HTTPRequestStates.Error;
            }
            else
            {
                Response = done.Result;
                State = HTTPRequestStates.Finished;
            }
            if (Callback != null)
            {
                Callback(this, Response);
            }
        }
    }

    /// <summary>
    /// Hands finished requests to the main thread: worker threads queue them, Update delivers them.
    /// </summary>
    internal class HTTPDispatcher : MonoBehaviour
    {
        private static HTTPDispatcher instance;

        private static readonly ConcurrentQueue<KeyValuePair<HTTPRequest, Task<HTTPResponse>>> finished = new ConcurrentQueue<KeyValuePair<HTTPRequest, Task<HTTPResponse>>>();

        internal static void Ensure()
        {
            if (instance == null)
            {
                GameObject go = new GameObject("HTTP Update Delegator");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<HTTPDispatcher>();
            }
        }

        internal static void Finished(HTTPRequest request, Task<HTTPResponse> done)
        {
            finished.Enqueue(new KeyValuePair<HTTPRequest, Task<HTTPResponse>>(request, done));
        }

        void Update()
        {
            KeyValuePair<HTTPRequest, Task<HTTPResponse>> item;
            while (finished.TryDequeue(out item))
            {
                item.Key.Finish(item.Value);
            }
        }
    }
}
