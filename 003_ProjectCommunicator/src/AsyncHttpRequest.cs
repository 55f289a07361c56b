using System;
using System.Text;
using System.Net;
using System.IO;

namespace ProjectCommunicator
{
    /// <summary>
    /// Интерфейс методов для асинхронных запросов GET и POST
    /// </summary>
    internal class AsyncHttpRequest
    {
        /// <summary>
        /// Runs once before the first request and sets process-wide networking defaults, not just
        /// for this class.
        /// </summary>
        static AsyncHttpRequest()
        {
            // Note: connection limit affects many things, so think carefully before changing it for any 
            // HttpWebRequest instance. To increase parallelism, you can start additional single-threaded
            // application domains and distribute requests among the domains.
            ServicePointManager.Expect100Continue = false;
            ServicePointManager.DefaultConnectionLimit = 5;
            WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
        }

        /// <summary>
        /// Отправка POST-запроса
        /// </summary>
        /// <param name="url">URL webmethod</param>
        /// <param name="postData">Данные в формате параметр=значение&параметр=значение</param>
        public static void Post(string url, string postData)
        {
            // All errors are swallowed; the caller gets no sign of success or failure.
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.AllowAutoRedirect = true;
                request.Method = "POST";
                request.UserAgent = "PlanBridge";

                // The agent setting for proxy authentication.
                if (request.Proxy != null)
                {
                    request.Proxy.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
                }

                // ASCII is enough because the body is already URL-encoded; any non-ASCII char
                // would become '?'.
                ASCIIEncoding encoding = new ASCIIEncoding();
                byte[] byteArray = encoding.GetBytes(postData);
                request.ContentLength = byteArray.Length;
                request.ContentType = "application/x-www-form-urlencoded";

                // The response is only closed, which frees the connection so the limit of 5 is not
                // exhausted.
                doWithResponse(request, byteArray, (response) => response.Close());
            }
            catch
            {

            }
        }

        private static void doWithResponse(HttpWebRequest request, byte[] data, Action<HttpWebResponse> responseAction)
        {
            // The request stream write is blocking, so the whole body runs on a thread-pool
            // thread.
            Action wrapperAction = () =>
            {
                try
                {
                    using (Stream dataStream = request.GetRequestStream())
                        dataStream.Write(data, 0, data.Length);

                    request.BeginGetResponse(new AsyncCallback((iar) =>
                    {
                        try
                        {
                            var response = (HttpWebResponse)((HttpWebRequest)iar.AsyncState).EndGetResponse(iar);
                            responseAction(response);
                        }
                        catch (WebException ex)
                        {
                            // An error status brings its response inside the exception; it is
                            // closed too, to free the connection.
                            if (ex.Response != null)
                                ex.Response.Close();
                        }
                        catch
                        {

                        }
                    }), request);
                }
                catch
                {

                }
            };

            // Хак, чтобы не блокировать UI thread.
            wrapperAction.BeginInvoke(new AsyncCallback((iar) =>
                {
                    // EndInvoke is called to complete the delegate call and release its resources;
                    // exceptions are already caught inside.
                    Action a = (Action)iar.AsyncState;
                    a.EndInvoke(iar);
                }), wrapperAction);
        }
    }
}
