namespace ProjectCommunicator.ResColumns {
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
    internal class TxtResColumns {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TxtResColumns() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ProjectCommunicator.ResColumns.TxtResColumns", typeof(TxtResColumns).Assembly);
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
        ///   Ищет локализованную строку, похожую на Не найден проект MS Project. Создайте новый проект или откройте существующий..
        /// </summary>
        internal static string AddToTable_NoProject {
            get {
                return ResourceManager.GetString("AddToTable_NoProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активное представление должно быть представлением задач и должна быть включена таблица задач..
        /// </summary>
        internal static string AddToTable_NoTaskTable {
            get {
                return ResourceManager.GetString("AddToTable_NoTaskTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перенос назначения в столбец.
        /// </summary>
        internal static string AssignmentToColumn {
            get {
                return ResourceManager.GetString("AssignmentToColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перенос столбца в назначение.
        /// </summary>
        internal static string ColumnToAssignment {
            get {
                return ResourceManager.GetString("ColumnToAssignment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фактические затраты.
        /// </summary>
        internal static string DataType_ActualCost {
            get {
                return ResourceManager.GetString("DataType_ActualCost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фактическая трудозатраты.
        /// </summary>
        internal static string DataType_ActualWork {
            get {
                return ResourceManager.GetString("DataType_ActualWork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Базовые затраты.
        /// </summary>
        internal static string DataType_BaselineCost {
            get {
                return ResourceManager.GetString("DataType_BaselineCost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Базовая трудозатраты.
        /// </summary>
        internal static string DataType_BaselineWork {
            get {
                return ResourceManager.GetString("DataType_BaselineWork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Затраты.
        /// </summary>
        internal static string DataType_Cost {
            get {
                return ResourceManager.GetString("DataType_Cost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Метка материала.
        /// </summary>
        internal static string DataType_MaterialLabel {
            get {
                return ResourceManager.GetString("DataType_MaterialLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на % завершенный.
        /// </summary>
        internal static string DataType_PctWorkComplete {
            get {
                return ResourceManager.GetString("DataType_PctWorkComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трудозатраты.
        /// </summary>
        internal static string DataType_Work {
            get {
                return ResourceManager.GetString("DataType_Work", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трудозатраты до даты состояния.
        /// </summary>
        internal static string DataType_WorkUntilStatusDate {
            get {
                return ResourceManager.GetString("DataType_WorkUntilStatusDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Столбец 1.
        /// </summary>
        internal static string DefaultColumnTitle1 {
            get {
                return ResourceManager.GetString("DefaultColumnTitle1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Столбец 2.
        /// </summary>
        internal static string DefaultColumnTitle2 {
            get {
                return ResourceManager.GetString("DefaultColumnTitle2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Столбец 3.
        /// </summary>
        internal static string DefaultColumnTitle3 {
            get {
                return ResourceManager.GetString("DefaultColumnTitle3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить выбранные столбцы?.
        /// </summary>
        internal static string Delete_ColumnPrompt {
            get {
                return ResourceManager.GetString("Delete_ColumnPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление столбцов.
        /// </summary>
        internal static string Delete_ColumnTitle {
            get {
                return ResourceManager.GetString("Delete_ColumnTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код.
        /// </summary>
        internal static string Edit_CodeTitle {
            get {
                return ResourceManager.GetString("Edit_CodeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите тип данных.
        /// </summary>
        internal static string Edit_DataTypeNotSelected {
            get {
                return ResourceManager.GetString("Edit_DataTypeNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбранное направление синхронизации не поддерживается для данного типа данных..
        /// </summary>
        internal static string Edit_DirectionIncompatibleDataType {
            get {
                return ResourceManager.GetString("Edit_DirectionIncompatibleDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Результат выбранной операции приведет к наличию в проекте нескольких столбцов-ссылок на один и тот же объект назначения.
        ///Воспользуйтесь существующим столбцом или выберите другой назначение, ресурс или задачу..
        /// </summary>
        internal static string Edit_DuplicateColumn {
            get {
                return ResourceManager.GetString("Edit_DuplicateColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка! В текущем проекте отсутствует ресурс, совпадающий с введенным кодом..
        /// </summary>
        internal static string Edit_EnterResource {
            get {
                return ResourceManager.GetString("Edit_EnterResource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите поле для синхронизации.
        /// </summary>
        internal static string Edit_FieldNotSelected {
            get {
                return ResourceManager.GetString("Edit_FieldNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Столбец.
        /// </summary>
        internal static string Edit_GroupTitle {
            get {
                return ResourceManager.GetString("Edit_GroupTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите способ определения ресурса, назначения которой будут синхронизироваться.
        /// </summary>
        internal static string Edit_IdModeNotSelected {
            get {
                return ResourceManager.GetString("Edit_IdModeNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При выборе метода Плановый-Факт в качестве вида данных столбца допускается только направление &quot;Информационный (только чтение)&quot;..
        /// </summary>
        internal static string Edit_PlannedActualWorkSimultaneous {
            get {
                return ResourceManager.GetString("Edit_PlannedActualWorkSimultaneous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите направление синхронизации назначения.
        /// </summary>
        internal static string Edit_SelectDirection {
            get {
                return ResourceManager.GetString("Edit_SelectDirection", resourceCulture);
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
        ///   Ищет локализованную строку, похожую на В столбце &quot;{0}&quot; содержится ссылка на несуществующую группу ресурсов..
        /// </summary>
        internal static string Log_ErrorDuplicateGroup {
            get {
                return ResourceManager.GetString("Log_ErrorDuplicateGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начало синхронизации со столбцами, {0}.
        /// </summary>
        internal static string Log_UpdateStart {
            get {
                return ResourceManager.GetString("Log_UpdateStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение столбца &quot;{0}&quot; не равно 0. Значение столбца обнулено так как в качестве объекта назначения выбрана больше чем 1 задача.
        /// </summary>
        internal static string Log_WarningColumnNonzero {
            get {
                return ResourceManager.GetString("Log_WarningColumnNonzero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В столбце &quot;WorkLabel&quot; (Файл -&gt; Параметры -&gt; Дополнительно -&gt; Заголовки полей/Связанные слова) содержится значение, вызывающее ошибку работы приложения. WorkLabel будет использоваться значение по умолчанию &quot;{0}&quot;.
        /// </summary>
        internal static string Log_WarningWorkLabel {
            get {
                return ResourceManager.GetString("Log_WarningWorkLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение столбца &quot;{0}&quot; не может быть частью списка задач. Значение столбца будет записано 0..
        /// </summary>
        internal static string Log_WarningZeroCol {
            get {
                return ResourceManager.GetString("Log_WarningZeroCol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден ресурсный файл (*.mpp). Создайте новый проект или откройте существующий..
        /// </summary>
        internal static string ResManager_CreationFailed {
            get {
                return ResourceManager.GetString("ResManager_CreationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PB_Столбец.
        /// </summary>
        internal static string ResNameTemplate {
            get {
                return ResourceManager.GetString("ResNameTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработка столбцов: обработано столбцов {0}, назначений {1}..
        /// </summary>
        internal static string UpdateResult {
            get {
                return ResourceManager.GetString("UpdateResult", resourceCulture);
            }
        }
    }
}
