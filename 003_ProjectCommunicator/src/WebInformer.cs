/*
 * Usage events (start, ribbon click, error) are sent to a statistics service. Each event is a
 * small object that sendJson serialises to JSON. The JSON goes out with the installation's system
 * id as a URL-encoded form body, through AsyncHttpRequest.Post. The request runs in the background
 * and any failure is discarded, so reporting never shows up in the UI.
 */
using System;
using System.Linq;
using System.Text;
using ProjectCommunicator.Licensing;
using System.Web;
using System.Web.Script.Serialization;

namespace ProjectCommunicator
{
    /// <summary>
    /// Сообщает статистике использования функций о запуске приложения, необходимости получить список обновлений, загрузить обновление и тд.
    /// </summary>
    public class WebInformer
    {
        private const string serviceUrl = "http://events.example/api/event/";

        public static void ReportRibbon(string buttonId)
        {
            var ev = new RibbonEvent()
            {
                ButtonId = buttonId,
            };

            sendJson("ribbon", ev);
        }

        internal static void ReportStart()
        {
            var ev = new StartEvent()
            {
                MSPVersion = PBApp.MSPApp.Version,
                PBVersion = PBApp.Version,
                CultureId = PBApp.CultureId,

                RemoteDesktop = RegistrationManager.Instance.RemoteDesktop,
                AppRegistered = RegistrationManager.Instance.AppRegistered,
            };

            sendJson("start", ev);
        }

        /// <summary>
        /// Property names become JSON keys, so renaming a property changes the payload the service
        /// receives.
        /// </summary>
        private class StartEvent
        {
            public string MSPVersion { get; set; }
            public string PBVersion { get; set; }
            public int CultureId { get; set; }
            public bool RemoteDesktop { get; set; }
            public bool AppRegistered { get; set; }
        }

        private class RibbonEvent
        {
            public string ButtonId { get; set; }
        }

        internal static void ReportError(string message)
        {
            // The whole report is guarded, so a failure while reading versions or registration
            // state cannot raise a new error from error reporting.
            try
            {
                var ev = new ErrorEvent()
                {
                    MSPVersion = PBApp.MSPApp.Version,
                    PBVersion = PBApp.Version,
                    CultureId = PBApp.CultureId,

                    RemoteDesktop = RegistrationManager.Instance.RemoteDesktop,
                    AppRegistered = RegistrationManager.Instance.AppRegistered,

                    Message = message,
                };

                sendJson("error", ev);
            }
            catch 
            {
                // Без обработки
            }
        }

        /// <summary>
        /// Inheriting from StartEvent makes an error payload carry the same environment fields as a
        /// start event, plus Message.
        /// </summary>
        private class ErrorEvent : StartEvent 
        {
            public string Message { get; set; }
        }

        private static void sendJson(string webMethod, object eventInfo)
        {
            var serializer = new JavaScriptSerializer();
            string data = string.Empty;
            
            try
            {
                // If serialisation throws, data stays empty and an empty data field is still sent.
                data = serializer.Serialize(eventInfo);
            }
            catch
            {
                // We may miss this information but the app shouldn't crash due to a change in data format.
            }

            var sb = new StringBuilder();

            // Base64 can contain '+', '/' and '=', so URL-encoding keeps the id intact when the
            // form body is decoded.
            sb.Append("instId=" + HttpUtility.UrlEncode(Convert.ToBase64String(RegistrationManager.Instance.SystemId)) + "&");
            sb.Append("data=" + HttpUtility.UrlEncode(data));

            AsyncHttpRequest.Post(serviceUrl + webMethod, sb.ToString());
        }
    }
}
