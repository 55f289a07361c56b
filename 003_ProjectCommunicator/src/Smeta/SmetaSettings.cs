namespace ProjectCommunicator.Smeta
{
    using System.Xml.Serialization;

    using ProjectCommunicator.Settings;

    /// <summary>
    /// Настройки импорта сметы.
    /// </summary>
    [XmlRootAttribute(IsNullable = false)]
    public class SmetaSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SmetaSettings"/> class.
        /// Конструктор.
        /// </summary>
        public SmetaSettings()
        {
            this.OptimizeMeasure = true;
            this.AssignWorkVolResource = true;
            this.FillWorkVolFields = true;
            // Default field ids for MS Project task fields, stored as the raw integer ids the
            // combos compare against.
            this.WorkVolumeCF = 188743768;
            this.WorkMeasureCF = 188743734;
            // Reads the main settings, so those must be available before these settings are
            // created or deserialized.
            this.WorkVolResGroup = MainSettingsManager.Settings.WorkVolumeResGroup;
            // Zero means no field is chosen for the task code.
            this.TaskCodeCF = 0;
        }

        /// <summary>
        /// Gets or sets a value indicating whether OptimizeMeasure.
        /// Проверка единиц измерения ресурсов.
        /// </summary>
        public bool OptimizeMeasure { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether FillWorkVolFields.
        /// Вписывать физический объем в поля задачи.
        /// </summary>
        public bool FillWorkVolFields { get; set; }

        /// <summary>
        /// Gets or sets the WorkVolumeCF.
        /// Поле объема работы.
        /// </summary>
        public int WorkVolumeCF { get; set; }

        /// <summary>
        /// Gets or sets the WorkMeasureCF.
        /// Поле единицы измерения объема работы.
        /// </summary>
        public int WorkMeasureCF { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether AssignWorkVolResource.
        /// Назначать фактические объемы ресурсом.
        /// </summary>
        public bool AssignWorkVolResource { get; set; }

        /// <summary>
        /// Gets or sets the WorkVolResGroup.
        /// Группа к которой относится ресурс фактического объема.
        /// </summary>
        public string WorkVolResGroup { get; set; }

        /// <summary>
        /// Gets or sets the TaskCodeCF.
        /// Поле для записи кода задачи.
        /// </summary>
        public int TaskCodeCF { get; set; }
    }
}
