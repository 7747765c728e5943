// Stand-in for the BestHTTP asset: a request sent through HttpClient that blocks in Send, then calls back.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace BestHTTP
{
    public enum HTTPMethods
    {
        Get,
        Post
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        private static readonly HttpClient Client = new HttpClient();

        private readonly Uri _uri;
        private readonly HTTPMethods _method;
        private readonly OnRequestFinishedDelegate _callback;
        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();

        public byte[] RawData;
        public Exception Exception { get; private set; }

        public HTTPRequest(Uri uri, HTTPMethods method, OnRequestFinishedDelegate callback)
        {
            _uri = uri;
            _method = method;
            _callback = callback;
        }

        public void SetHeader(string name, string value)
        {
            _headers[name] = value;
        }

        /// <summary>The callback gets a null response when the request could not be completed.</summary>
        public void Send()
        {
            HTTPResponse response = null;
            try
            {
                var message = new HttpRequestMessage(_method == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, _uri);
                message.Content = new ByteArrayContent(RawData ?? new byte[0]);
                foreach (var header in _headers)
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                // Blocks, and calls back before Send returns, unlike BestHTTP, whose Send returns
                // at once and calls back later.
                var reply = Client.Send(message);
                response = new HTTPResponse(reply.IsSuccessStatusCode, reply.Content.ReadAsStringAsync().Result);
            }
            catch (Exception exception)
            {
                Exception = exception;
            }
            _callback(this, response);
        }
    }

    public class HTTPResponse
    {
        public HTTPResponse(bool isSuccess, string dataAsText)
        {
            IsSuccess = isSuccess;
            DataAsText = dataAsText;
        }

        public bool IsSuccess { get; private set; }
        public string DataAsText { get; private set; }
    }
}
