namespace ProjectCommunicator {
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
    internal class TxtGeneral {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TxtGeneral() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ProjectCommunicator.TxtGeneral", typeof(TxtGeneral).Assembly);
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
        ///   Ищет локализованную строку, похожую на Продолжить.
        /// </summary>
        internal static string Continue {
            get {
                return ResourceManager.GetString("Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подробности.
        /// </summary>
        internal static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Опасайтесь большого размера проектов! Текущий проект содержит {0} задач, а хранение более {1} задач в проекте может вызвать крайне медленную работу приложения..
        /// </summary>
        internal static string Licensing_Exception_TaskQty {
            get {
                return ResourceManager.GetString("Licensing_Exception_TaskQty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вам доступны неограниченные возможности 30-дневного пробного режима №2. Для регистрации приложения следуйте инструкции, доступной в &quot;Справка&quot;-&gt; &quot;О программе...&quot;.
        /// </summary>
        internal static string Licensing_NotRegistered {
            get {
                return ResourceManager.GetString("Licensing_NotRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данный режим предполагает отсутствие временных ограничений доступных функций приложения за исключением групповых операций с ресурсами и столбцами..
        /// </summary>
        internal static string Licensing_TrialConditions {
            get {
                return ResourceManager.GetString("Licensing_TrialConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ваш пробный период истек не убедившись в удобстве использования нашего приложения? Напишите об этом в техническую поддержку, мы предоставим Вам еще одну возможность оценить наше приложение!.
        /// </summary>
        internal static string Licensing_TrialExpired {
            get {
                return ResourceManager.GetString("Licensing_TrialExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обратите внимание! Вам доступен ограниченный режим использования PlanBridge. Для получения доступа ко всем возможностям PlanBridge необходимо пройти регистрацию. В ПРОТИВНОМ СЛУЧАЕ, ТОЧКА ЗРЕНИЯ ОБ ОТСУТСТВИИ У ВАС ФУНКЦИОНАЛА, ПОЗВОЛЯЮЩЕГО ОТСЛЕЖИВАТЬ РАСХОЖДЕНИЯ ПЛАНОВОГО И ФАКТИЧЕСКОГО ИСПОЛНЕНИЯ ПРОЕКТА.
        ///Сообщить пожелания или задать вопрос о PlanBridge можно на нашем сайте, раздел &quot;Обратная связь&quot;..
        /// </summary>
        internal static string Licensing_TrialNotification {
            get {
                return ResourceManager.GetString("Licensing_TrialNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начало синхронизации по проценту выполнения(выбранный недельный период), {0}.
        /// </summary>
        internal static string PV_Log_UpdateStart {
            get {
                return ResourceManager.GetString("PV_Log_UpdateStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В задачах ({0}) следует установить действительную дату начала работ, так как задача содержит факт по трудозатратам, при этом базовый план не определен (существует только плановая дата). Убедитесь, что при составлении календарного графика базовый план не был случайно затерт..
        /// </summary>
        internal static string PV_Log_WarningPctCompleteDecreased {
            get {
                return ResourceManager.GetString("PV_Log_WarningPctCompleteDecreased", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В проекте есть эффорт-драйв задачи, выполнение которых может происходить согласно назначению ресурса (дата завершения таких задач не может быть перенесена на раньше). В этой связи, данные задачи ({0}) будут синхронизированы в полном соответствии с назначениями..
        /// </summary>
        internal static string PV_Log_WarningUnalignedAssignments {
            get {
                return ResourceManager.GetString("PV_Log_WarningUnalignedAssignments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменено % заверешенных работ в {0} задачах за неделю..
        /// </summary>
        internal static string PV_PercentUpdateResult {
            get {
                return ResourceManager.GetString("PV_PercentUpdateResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите хотя бы одну задачу для синхронизации по проценту выполнения и повторите попытку.
        /// </summary>
        internal static string PV_TaskNotSelected {
            get {
                return ResourceManager.GetString("PV_TaskNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Техника.
        /// </summary>
        internal static string ResGroup_Machinery {
            get {
                return ResourceManager.GetString("ResGroup_Machinery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Материалы.
        /// </summary>
        internal static string ResGroup_Material {
            get {
                return ResourceManager.GetString("ResGroup_Material", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Оплата труда трудящихся.
        /// </summary>
        internal static string ResGroup_Salary {
            get {
                return ResourceManager.GetString("ResGroup_Salary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PB_DUPLICATE_CODE: Код {0} совпадает с кодами {1}.
        /// </summary>
        internal static string RM_DuplicateCodes {
            get {
                return ResourceManager.GetString("RM_DuplicateCodes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PB_DUPLICATE_NAME: Имя ({0}) ресурса &quot;{1}&quot; не уникально..
        /// </summary>
        internal static string RM_DuplicateNames {
            get {
                return ResourceManager.GetString("RM_DuplicateNames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PB_DUPLICATE_CODE: Код {0} совпадает с кодом ресурса &quot;{1}&quot;..
        /// </summary>
        internal static string RM_Exception_DuplicateCode {
            get {
                return ResourceManager.GetString("RM_Exception_DuplicateCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PB_DUPLICATE_NAME: Имя ({0}) ресурса &quot;{1}&quot; не уникально..
        /// </summary>
        internal static string RM_Exception_DuplicateName {
            get {
                return ResourceManager.GetString("RM_Exception_DuplicateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PB_EMPTY_CODE: Код не задан..
        /// </summary>
        internal static string RM_Exception_EmptyCode {
            get {
                return ResourceManager.GetString("RM_Exception_EmptyCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В качестве кодов ресурсов должны быть заданы уникальные значения.
        /// </summary>
        internal static string RM_UniqueCodesRequired {
            get {
                return ResourceManager.GetString("RM_UniqueCodesRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка! PlanBridge не может подключиться к выбранному Microsoft Project Server. 
        ///Проверьте корректность URL сервера и убедитесь, что Project Server активен, попробуйте еще раз..
        /// </summary>
        internal static string UnableToConnectProjectServer {
            get {
                return ResourceManager.GetString("UnableToConnectProjectServer", resourceCulture);
            }
        }
    }
}
