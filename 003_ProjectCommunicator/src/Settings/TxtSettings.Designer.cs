namespace ProjectCommunicator.Settings {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TxtSettings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TxtSettings() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ProjectCommunicator.Settings.TxtSettings", typeof(TxtSettings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка! Введенный адрес отправителя E-mail не является подтвержденным адресом отправителя. Введите другой адрес в случае необходимости сформировать письма от отдельного лица или подразделения компании..
        /// </summary>
        internal static string Error_FromAddress {
            get {
                return ResourceManager.GetString("Error_FromAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}! Проверьте правильность введенного имени пользователя и пароля, попробуйте еще раз..
        /// </summary>
        internal static string Error_Login {
            get {
                return ResourceManager.GetString("Error_Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}! Проверьте правильность серверных настроек и попробуйте еще раз..
        /// </summary>
        internal static string Error_ServerName {
            get {
                return ResourceManager.GetString("Error_ServerName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка! Для корректной отправки писем о результатах создания сметы необходимо включить в список проверяемых ресурсов хотя бы на одну группу ресурсов, содержащую ресурсы, по которым ведется обработка объемов работ..
        /// </summary>
        internal static string Error_VolResGroup {
            get {
                return ResourceManager.GetString("Error_VolResGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры электронной почты в настройках системы заданы неверно. Значительная часть функциональности будет недоступна до выполнения корректной настройки параметров электронной почты..
        /// </summary>
        internal static string Exception_EmailSettingsInvalid {
            get {
                return ResourceManager.GetString("Exception_EmailSettingsInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не заполнены все обязательные поля сведений об учетной записи сервера входящей почты..
        /// </summary>
        internal static string Exception_EmptyReceivingSettings {
            get {
                return ResourceManager.GetString("Exception_EmptyReceivingSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не заполнены все обязательные поля сведений об учетной записи сервера исходящей почты..
        /// </summary>
        internal static string Exception_EmptySendingSettings {
            get {
                return ResourceManager.GetString("Exception_EmptySendingSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Произошла ошибка загрузки настроек приложения. Настройки не были загружены, сохранен резервный файл.
        ///{0}.
        /// </summary>
        internal static string Exception_SettingsLoading {
            get {
                return ResourceManager.GetString("Exception_SettingsLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Произошла ошибка сохранения настроек приложения. Настройки сохранены не полностью, настройки, считанные при следующем запуске приложения,
        ///могут содержать ошибки.
        ///{0}.
        /// </summary>
        internal static string Exception_SettingsSaving {
            get {
                return ResourceManager.GetString("Exception_SettingsSaving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет.
        /// </summary>
        internal static string NotRegistered {
            get {
                return ResourceManager.GetString("NotRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Да.
        /// </summary>
        internal static string Registered {
            get {
                return ResourceManager.GetString("Registered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регистрация не выполнена! Произошла ошибка регистрации, не удалось связаться с серверами регистрации.
        ///
        ///Если Ваше подключение к интернету не восстанавливается, повторите попытку позднее или обратитесь в службу поддержки..
        /// </summary>
        internal static string RegistrationFailureMessage {
            get {
                return ResourceManager.GetString("RegistrationFailureMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка регистрации.
        /// </summary>
        internal static string RegistrationFailureTitle {
            get {
                return ResourceManager.GetString("RegistrationFailureTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поздравляем! Регистрация выполнена успешно. Перезапустите приложение для получения всех возможностей управления проектами.
        ///Уникальный идентификатор Вашей копии приложения: {0}
        /// ................
        ///Данный идентификатор следует сообщить при возникновении проблем или вопросов..
        /// </summary>
        internal static string RegistrationSuccessMessage {
            get {
                return ResourceManager.GetString("RegistrationSuccessMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регистрация успешна.
        /// </summary>
        internal static string RegistrationSuccessTitle {
            get {
                return ResourceManager.GetString("RegistrationSuccessTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Да.
        /// </summary>
        internal static string RemoteDesktop {
            get {
                return ResourceManager.GetString("RemoteDesktop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объемы работ и вычисляемые ресурсы.
        /// </summary>
        internal static string WorkVolumeResGroup {
            get {
                return ResourceManager.GetString("WorkVolumeResGroup", resourceCulture);
            }
        }
    }
}
