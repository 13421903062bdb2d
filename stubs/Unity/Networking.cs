// Stand-in for UnityEngine.Networking: UnityWebRequest makes a real HTTP request (a GET may carry a JSON
// body). The request completes inside SendWebRequest; the coroutine resumes on the next frame.
using System;
using System.Net.Http;
using System.Net.Security;
using System.Text;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        private static readonly HttpClient client = new HttpClient(new SocketsHttpHandler
        {
            SslOptions = new SslClientAuthenticationOptions { RemoteCertificateValidationCallback = ValidateCertificate }
        }) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        [ThreadStatic] private static CertificateHandler pendingHandler;

        private readonly string method, uri;

        public int timeout { get; set; }
        public CertificateHandler certificateHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public string error { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        public bool isNetworkError => result == Result.ConnectionError;
        private string contentType;

        private UnityWebRequest(string url, string method)
        {
            this.uri = url;
            this.method = method;
        }

        /// <summary>
        /// No download handler is set, so the response body is dropped, unlike Unity's Get, which
        /// attaches a DownloadHandlerBuffer.
        /// </summary>
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET");

        public static UnityWebRequest Post(string uri, string postData) => new UnityWebRequest(uri, "POST")
        {
            uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? "")),
            downloadHandler = new DownloadHandlerBuffer()
        };

        public void SetRequestHeader(string name, string value)
        {
            // Only Content-Type is kept; other headers are not sent, unlike Unity.
            if (string.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = value;
        }

        /// <summary>
        /// Blocks until the response arrives, unlike Unity, where the request runs asynchronously.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var request = new HttpRequestMessage(new HttpMethod(method), uri);
            if (uploadHandler != null)
            {
                request.Content = new ByteArrayContent(uploadHandler.data);
                if (contentType != null) request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
            }
            try
            {
                pendingHandler = certificateHandler;
                // A timeout of 0 means 100 seconds here, while in Unity 0 means no timeout.
                using (var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : 100)))
                using (var response = client.Send(request, cts.Token))
                {
                    byte[] body = response.Content.ReadAsByteArrayAsync().Result;
                    if (downloadHandler != null) downloadHandler.data = body;
                    if ((int)response.StatusCode >= 400)
                    {
                        result = Result.ProtocolError;
                        error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                    else
                    {
                        result = Result.Success;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                result = Result.ConnectionError;
                error = "Request timeout";
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = (e.InnerException ?? e).Message;
            }
            finally
            {
                pendingHandler = null;
            }
            return new UnityWebRequestAsyncOperation();
        }

        private static bool ValidateCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
            System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors errors)
        {
            CertificateHandler handler = pendingHandler;
            if (handler == null) return errors == SslPolicyErrors.None;
            return certificate != null && handler.Validate(certificate.GetRawCertData());
        }

        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class CertificateHandler
    {
        internal bool Validate(byte[] certificateData) => ValidateCertificate(certificateData);

        protected virtual bool ValidateCertificate(byte[] certificateData) => false;
    }

    public class UploadHandler
    {
        internal byte[] data;
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data ?? new byte[0]; }
    }

    public class DownloadHandler
    {
        internal byte[] data = new byte[0];

        public string text => Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerBuffer : DownloadHandler { }
}
