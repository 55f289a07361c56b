namespace ProjectCommunicator.Settings {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Xml;
	using System.Xml.Serialization;

	using ProjectCommunicator.Properties;

	/// <summary>Настройки приложения.</summary>
	[XmlRoot(IsNullable = false)]
	public class MainSettings {
		/// <summary>Настройки приложения. Конструктор по умолчанию.</summary>
		public MainSettings() {
			// Starts from the group name held in the resource strings, so a settings file without
			// this element keeps that default after deserialization.
			this.WorkVolumeResGroup = TxtSettings.WorkVolumeResGroup;
			this.DocReturnLimit = 0;
			// EmailClient is not created here, so it stays null until InitSample or
			// deserialization sets it; loadSettings dereferences it without a check.
			this.ProjectOnline = new ProjectOnlineSettings();
		}

		/// <summary>Настройки электронной почты.</summary>
		[XmlElement(IsNullable = true)]
		public EmailClientSettings EmailClient { get; set; }
		
		/// <summary>Имя группы ресурсов, ответственной за выгрузку объема работ.</summary>
		public string WorkVolumeResGroup { get; set; }
		
		/// <summary>Максимальный срок возврата документов после отправки.</summary>
		[XmlElement(IsNullable = false)]
		public int DocReturnLimit { get; set; }
		
		/// <summary>Настройки доступа к MS Project Online.</summary>
		[XmlElement(IsNullable = true)]
		public ProjectOnlineSettings ProjectOnline { get; set; }

		/// <summary>Создать и заполнить тестовые настройки.</summary>
		/// <param name="settings">Настройки приложения.</param>
		public static void InitSample(MainSettings settings) {
			// Replaces any existing EmailClient; both Sending and Receiving are filled so that
			// they pass their own Validate checks. SendingEnabled and ReceivingEnabled stay false.
			settings.EmailClient = new EmailClientSettings {
				Receiving = new ReceivingSettings {
					Login = "test@testmail.com",
					Password = "test",
					Port = 110,
					Protocol = "pop3",
					Server = "pop.testmail.com",
					SslEnabled = false
				},
				Sending = new SendingSettings {
					FromAddress = "test@testmail.com",
					Login = "test@testmail.com",
					Password = "test",
					Port = 25,
					Protocol = "smtp",
					Server = "smtp.testmail.com",
					SslEnabled = false
				}
			};
		}
	}

	/// <summary>Настройки доступа к электронной почте.</summary>
	public class EmailClientSettings {
		/// <summary>Флаг, разрешающий отправку почты.</summary>
		public bool SendingEnabled { get; set; }
		
		/// <summary>Параметры исходящего сервера.</summary>
		[XmlElement(IsNullable = true)]
		public SendingSettings Sending { get; set; }
		
		/// <summary>Флаг, разрешающий получение почты.</summary>
		public bool ReceivingEnabled { get; set; }
		
		/// <summary>Параметры входящего сервера.</summary>
		[XmlElement(IsNullable = true)]
		public ReceivingSettings Receiving { get; set; }

		/// <summary>Провести валидацию настроек отправки почты.</summary>
		public void ValidateSending() {
			// An enabled direction with no server block is an error; a disabled direction with no
			// block is accepted silently.
			if (this.SendingEnabled && this.Sending == null) {
				throw new MissingSettingsException(TxtSettings.Exception_EmptySendingSettings);
			}
			// A present block is validated even when sending is disabled, so a half-filled block
			// still fails loading.
			if (this.Sending != null) {
				this.Sending.Validate();
			}
		}

		/// <summary>Провести валидацию настроек получения почты.</summary>
		public void ValidateReceiving() {
			// Same rule as ValidateSending: a missing block is fatal only when receiving is
			// enabled.
			if (this.ReceivingEnabled && this.Receiving == null) {
				throw new MissingSettingsException(TxtSettings.Exception_EmptyReceivingSettings);
			}
			if (this.Receiving != null) {
				this.Receiving.Validate();
			}
		}

		/// <summary>Исключения об отсутствии настроек электронной почты.</summary>
		internal class MissingSettingsException : Exception {
			/// <summary>Исключения об отсутствии настроек электронной почты.</summary>
			/// <param name="msg">Сообщение об ошибке.</param>
			public MissingSettingsException(string msg) : base(msg) { }
		}
	}

	/// <summary>Настройки доступа к почтовому серверу.</summary>
	[XmlInclude(typeof(ReceivingSettings))]
	[XmlInclude(typeof(SendingSettings))]
	public abstract class EmailOperationSettings {
		/// <summary>Протокол, по которому осуществляется получение/отправка почтового сообщения.</summary>
		[XmlElement(IsNullable = true)]
		public string Protocol { get; set; }

		/// <summary>Имя учетной записи почты.</summary>
		[XmlElement(IsNullable = true)]
		public string Login{ get; set; }

		/// <summary>Пароль к учетной записи почты.</summary>
		[XmlElement(IsNullable = true)]
		public string Password { get; set; }

		/// <summary>Адрес почтового сервера.</summary>
		[XmlElement(IsNullable = true)]
		public string Server { get; set; }

		/// <summary>Порт почтового сервера.</summary>
		public int Port { get; set; }
		
		/// <summary>Включена ли шифрованная связь по протоколу SSL или нет.</summary>
		public bool SslEnabled { get; set; }


		/// <summary>Провести валидацию.</summary>
		/// <exception cref="InvalidSettingsException">Если данные не валидны.</exception>
		public virtual void Validate() {
			// Collects every bad parameter first, so a single exception names all of them rather
			// than only the first.
			var settings = this.getInvalidSettings();
			if (settings.Count > 0) {
				throw new InvalidSettingsException(settings);
			}
		}

		/// <summary>Возвращает список параметров, содержащих недопустимые значения.</summary>
		/// <returns>Список параметров с ошибочными значениями.</returns>
		protected virtual List<string> getInvalidSettings() {
			// Protocol is not checked here; each subclass checks it against its own expected
			// value. Port 0 counts as unset, while negative ports are not rejected.
			var result = new List<string>();
			if (string.IsNullOrEmpty(this.Login)) {
				result.Add("Login");
			}
			if (string.IsNullOrEmpty(this.Password)) {
				result.Add("Password");
			}
			if (string.IsNullOrEmpty(this.Server)) {
				result.Add("Server");
			}
			if (this.Port == 0) {
				result.Add("Port");
			}
			return result;
		}
	}

	/// <summary>Настройки получения почты.</summary>
	public class ReceivingSettings : EmailOperationSettings {
		#region Методы

		/// <summary>Возвращает список параметров, содержащих недопустимые значения.</summary>
		/// <returns>Список параметров с ошибочными значениями.</returns>
		protected override List<string> getInvalidSettings() {
			var result = base.getInvalidSettings();
			// Case-insensitive, so "POP3" passes; a null Protocol fails.
			if (!string.Equals(this.Protocol, "pop3", StringComparison.InvariantCultureIgnoreCase)) {
				result.Add("Protocol");
			}
			return result;
		}

		#endregion
	}

	/// <summary>Настройки отправки почты.</summary>
	public class SendingSettings : EmailOperationSettings {
		#region Свойства

		/// <summary>Адрес отправителя.</summary>
		[XmlElement(IsNullable = true)]
		public string FromAddress { get; set; }

		#endregion

		/// <summary>Возвращает список параметров, содержащих недопустимые значения.</summary>
		/// <returns>Список параметров с ошибочными значениями.</returns>
		protected override List<string> getInvalidSettings() {
			var result = base.getInvalidSettings();
			// Case-insensitive, so "SMTP" passes; a null Protocol fails.
			if (!string.Equals(this.Protocol, "smtp", StringComparison.InvariantCultureIgnoreCase)) {
				result.Add("Protocol");
			}
			if (string.IsNullOrEmpty(this.FromAddress)) {
				result.Add("FromAddress");
			}
			return result;
		}
	}

	/// <summary>Исключение об ошибочных параметрах почтового клиента.</summary>
	public class InvalidSettingsException : Exception {
		#region Конструкторы

		/// <summary>Исключение об ошибочных параметрах почтового клиента.</summary>
		/// <param name="settings">Список параметров с ошибочными значениями.</param>
		public InvalidSettingsException(IEnumerable<string> settings) : base(getErrorMessage(settings)) {}

		#endregion

		#region Методы

		/// <summary>Сформировать сообщение об ошибке.</summary>
		/// <param name="settings">Список параметров с ошибочными значениями.</param>
		/// <returns>Сообщение об ошибке.</returns>
		static string getErrorMessage(IEnumerable<string> settings) {
			// Builds a comma-joined list without spaces, for example "Login,Port"; a null or empty
			// list leaves only the resource prefix.
			var result = string.Empty;
			if (settings != null) {
				foreach (var item in settings) {
					result += result.Length > 0 ? "," : string.Empty;
					result += item;
				}
			}
			return TxtSettings.Exception_EmailSettingsInvalid + result;
		}

		#endregion
	}

	/// <summary>
	/// Always created by the MainSettings constructor, so it is non-null unless the XML explicitly
	/// marks it nil.
	/// </summary>
	public class ProjectOnlineSettings {
		public bool Enabled { get; set; }
		public string Username { get; set; }
		public string Password { get; set; }
	}

	/// <summary>Хранилище настроек.</summary>
	public static class SettingsStore {
		#region Свойства

		/// <summary>Каталог настроек.</summary>
		public static string SettingsDirectory {
			get {
				// Computed lazily on first access and cached for the process; the empty string
				// marks "not yet computed".
				if (settingsDirectory == String.Empty) {
					settingsDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
						"\\PlanBridge\\";
					if (!Directory.Exists(settingsDirectory)) {
						// The trailing separator is trimmed before creating the folder; the cached
						// value keeps it, so callers can append file names directly.
						Directory.CreateDirectory(settingsDirectory.TrimEnd(Path.DirectorySeparatorChar));
					}
				}
				return settingsDirectory;
			}
		}

		/// <summary>Каталог документов, полученных по электронной почте.</summary>
		public static string EmailDocumentsDirectory { get { return SettingsDirectory + @"EmailDocuments\"; } }

		#endregion

		#region Внутренние переменные

		/// <summary>Каталог настроек.</summary>
		static string settingsDirectory = String.Empty;

		#endregion
	}

	/// <summary>Считает и хранит настройки приложения.</summary>
	public static class MainSettingsManager {
		#region Конструкторы

		/// <summary>Ctor.</summary>
		static MainSettingsManager() {
			// Defaults are set first so that Settings is never null, even when loading throws.
			Settings = new MainSettings();
			try {
				loadSettings();
				LoadedOk = true;
			} catch (Exception e) when (e is SettingsLoadingException || e is SettingsSavingException) {
				// A failure to write the first run's sample file (SaveSettings) is reported the
				// same way, so it doesn't escape the static constructor.
				PBApp.HandleCommonException(e);
				LoadedOk = false;
			}
		}

		#endregion

		#region Свойства

		/// <summary>Настройки.</summary>
		public static MainSettings Settings { get; private set; }

		/// <summary>Настройки загружены успешно или нет.</summary>
		public static bool LoadedOk { get; private set; }

		/// <summary>Файл-хранилище настроек.</summary>
		static string settingsFilePath { get { return SettingsStore.SettingsDirectory + @"MainSettings.xml"; } }

		#endregion

		#region Методы

		/// <summary>Сохранить настройки.</summary>
		/// <exception cref="SettingsSavingException">Если настройки сохранить не удалось.</exception>
		public static void SaveSettings() {
			var serializer = new XmlSerializer(typeof(MainSettings));
			try {
				// FileMode.Create truncates any existing file, so a failure mid-write can leave a
				// partial file.
				using (var file = new FileStream(settingsFilePath, System.IO.FileMode.Create)) {
					serializer.Serialize(file, Settings);
				}
			} catch (Exception e) {
				// Файл поврежден, не читается, а в нем описаны настройки
				// подключения к почтовому клиенту, его невозможно будет
				// починить из самой программы, будет необходимо это делать
				// вручную. Создаем пользовательское исключение, чтобы об
				// этом сообщить приложению
				throw new SettingsSavingException(e, TxtSettings.Exception_SettingsSaving);
			}
		}

		/// <summary>Сохранить настройки пользовательского интерфейса.</summary>
		public static void SaveUISettings() {
			ProjectCommunicator.Properties.Settings.Default.Save();
		}

		/// <summary>Загрузить настройки.</summary>
		/// <exception cref="SettingsLoadingException">Если настройки загрузить не удалось.</exception>
		static void loadSettings() {
			if (File.Exists(settingsFilePath)) {
				var serializer = new XmlSerializer(typeof(MainSettings));
				try {
					// Validation runs inside the try, so a null EmailClient or invalid mail
					// settings are reported as a loading failure too.
					using (var file = new FileStream(settingsFilePath, System.IO.FileMode.Open)) {
						Settings = (MainSettings)serializer.Deserialize(file);
						Settings.EmailClient.ValidateSending();
						Settings.EmailClient.ValidateReceiving();
					}
				} catch (Exception e) {
					// Файл поврежден, не читается, а в нем описаны настройки
					// подключения к почтовому клиенту, его невозможно будет
					// починить из самой программы, будет необходимо это делать
					// вручную. Создаем пользовательское исключение, чтобы об
					// этом сообщить приложению
					throw new SettingsLoadingException(e, TxtSettings.Exception_SettingsLoading);
				}
			} else {
				// First run: sample mail settings are written out so the user has a file to edit.
				MainSettings.InitSample(Settings);
				SaveSettings();
			}
		}

		#endregion
	}

	#region Исключения

	/// <summary>Исключения, связанные с загрузкой настроек.</summary>
	[Serializable]
	public class SettingsLoadingException : Exception {
		/// <summary>Исключение загрузки настроек.</summary>
		/// <param name="innerException">Исключение.</param>
		/// <param name="message">Сообщение.</param>
		public SettingsLoadingException(Exception innerException, string message) : base(message, innerException) { }
	}

	/// <summary>Исключение, связанное с сохранением настроек.</summary>
	[Serializable]
	public class SettingsSavingException : Exception {
		/// <summary>Исключение сохранения настроек.</summary>
		/// <param name="innerException">Исключение.</param>
		/// <param name="message">Сообщение.</param>
		public SettingsSavingException(Exception innerException, string message) : base(message, innerException) { }
	}

	#endregion
}
