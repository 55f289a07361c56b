/*
 * Mails a list of files as attachments over SMTP, using the sending settings kept by
 * MainSettingsManager. The constructor checks those settings and keeps the Sending object it
 * finds, and each Send call then builds one message for one address and opens, uses and closes its
 * own connection. CertificateValidator decides whether the server certificate is accepted during
 * that connection.
 */
using System;
using System.Collections.Generic;
using System.Net.Security;
using Limilabs.Client;
using Limilabs.Client.SMTP;
using Limilabs.Mail;
using Limilabs.Mail.Fluent;
using Limilabs.Mail.Headers;
using ProjectCommunicator.Enums;
using ProjectCommunicator.Settings;
using ProjectCommunicator.Settings.Email;


namespace ProjectCommunicator.EmailExchange
{
    public class EmailSender
    {
        private SendingSettings sendingSettings;

        /// <summary>
        /// Создает объект класса EmailSender.
        /// Для обеспечения корректной работы объекта настройки 
        /// емейл-клиента должны быть заведомо корректными
        /// </summary>
        public EmailSender()
        {
	        // Validation runs before Sending is read, so a missing EmailClient or Sending section
	        // raises MissingSettingsException instead of a null reference.
	        validateSettings();
            sendingSettings = MainSettingsManager.Settings.EmailClient.Sending;
        }

        /// <summary>
        /// Отправка файлов
        /// </summary>
        public void Send(IList<string> docs, string emailAddr)
        {
                // The message has an empty HTML body and a fixed subject, and files are attached
                // in the order of the list.
                IFluentMail m = Mail.Html(String.Empty).Subject("PlanBridge message");
                foreach (string attchPath in docs)
                {
                    m = m.AddAttachment(attchPath);
                }
                // Each message goes to exactly one address, so the caller sends once per
                // recipient.
                IMail email = m.From(new MailBox(sendingSettings.FromAddress)).
                            To(new MailBox(emailAddr)).Create(); 

                // The using block disposes the client even when connecting, logging in or sending
                // throws, and the exception still reaches the caller.
                using (Smtp smtp = new Smtp())
                {
                    // The handler is attached before Connect so that it is in place when the
                    // server presents its certificate.
                    smtp.ServerCertificateValidate += CertificateValidator.Validate;
                    smtp.Connect(sendingSettings.Server, sendingSettings.Port.Value, sendingSettings.SslEnabled.Value);
                    smtp.UseBestLogin(sendingSettings.Login, sendingSettings.Password);
                    smtp.SendMessage(email);
                    smtp.Close();
                }
        }

		/// <summary>
		/// Throws MissingSettingsException when either settings level is null, then leaves the rest
		/// of the checks to the Sending object.
		/// </summary>
		void validateSettings()
		{
			if (MainSettingsManager.Settings.EmailClient == null || MainSettingsManager.Settings.EmailClient.Sending == null)
				throw new MissingSettingsException();

			MainSettingsManager.Settings.EmailClient.Sending.Validate();
		}

        /// <summary>
        /// Исключение во время отправки почты
        /// </summary>
        public class SendEmailException : Exception
        {
            static string msg = "Ошибка при отправке почты";

            /// <summary>
            /// Невозможно отправить почту
            /// </summary>
            /// <param name="innerException">Causer</param>
            public SendEmailException(Exception innerException)
                : base(msg, innerException)
            { }
        }

		public class MissingSettingsException : Exception
		{
			static string msg = "Не заданы настройки отправки почты";

			public MissingSettingsException()
				: base(msg)
			{}
		}
    }

	class CertificateValidator
	{
		public static void Validate(Object sender, ServerCertificateValidateEventArgs e)
		{
			// The certificate is accepted only when the SSL policy check reports no errors; any
			// error marks it invalid.
			if (e.SslPolicyErrors == SslPolicyErrors.None)
			{
				e.IsValid = true;
				return;
			}
			e.IsValid = false;
		}
	}
}
