// Thin replacement for BestHTTP: an HTTPRequest hands on to System.Net.Http and calls back on the game's loop
// (the next frame after the answer comes), with a null response when the request failed.
using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Post }
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPResponse
    {
        public int StatusCode { get; protected set; }
        internal HTTPResponse(int code) { StatusCode = code; }
    }

    public class HTTPRequest
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        readonly Uri uri; readonly HTTPMethods method; readonly OnRequestFinishedDelegate callback;
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        public byte[] RawData { get; set; }
        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback) { this.uri = uri; method = methodType; this.callback = callback; }
        public void SetHeader(string name, string value) => headers[name] = value;

        public HTTPRequest Send()
        {
            var msg = new HttpRequestMessage(method == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, uri);
            if (RawData != null)
            {
                msg.Content = new ByteArrayContent(RawData);
                if (headers.TryGetValue("Content-Type", out var ct)) msg.Content.Headers.TryAddWithoutValidation("Content-Type", ct);
            }
            foreach (var h in headers) if (h.Key != "Content-Type") msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
            client.SendAsync(msg).ContinueWith(t =>
            {
                HTTPResponse res = null;
                if (t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                    res = new HTTPResponse((int)t.Result.StatusCode);
                EngineHost.Post(() => callback?.Invoke(this, res));
            });
            return this;
        }
    }
}
