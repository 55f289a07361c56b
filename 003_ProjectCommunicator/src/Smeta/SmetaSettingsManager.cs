/*
 * Holds the one shared estimate-import settings object and saves it as XML in the settings
 * directory. Callers read it through Settings. Load replaces the object from the file or, when
 * there is no file yet, writes the current object out. LoadDefaults swaps in a fresh default
 * object without touching the file.
 */
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using ProjectCommunicator.Settings;

namespace ProjectCommunicator.Smeta
{
    internal static class SmetaSettingsManager
    {
        #region Данные

        private static SmetaSettings settings;

        #endregion

        #region Конструкторы

        /// <summary>
        /// Because the constructor creates a default object, Settings holds usable values before
        /// any Load call.
        /// </summary>
        static SmetaSettingsManager()
        {
            settings = new SmetaSettings();
        }

        #endregion Конструкторы

        #region Свойства

        public static SmetaSettings Settings
        {
            get
            {
                return settings;
            }
        }

        private static string settingsFilePath
        {
            get
            {
                return SettingsStore.SettingsDirectory + @"SmetaSettings.xml";
            }
        }
        
        #endregion Свойства

        #region Загрузка/сохранение
        /// <summary>
        /// Загружает настройки из файла.
        /// Если файл настроек не найден - записываем в него значения по умолчанию.
        /// </summary>
        public static void Load()
        {
            if (File.Exists(settingsFilePath))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SmetaSettings));

                using (FileStream stream = new FileStream(settingsFilePath, FileMode.Open))
                {
                    // Deserializing replaces the object, so any reference to the old one taken
                    // earlier from Settings keeps the old values.
                    settings = (SmetaSettings)serializer.Deserialize(stream);

                }
            }
            else
            {
                // создаем по умолчанию
                Save();
            }
        }
        public static void Save()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(SmetaSettings));

            // FileMode.Create truncates an existing file, so each save rewrites it whole.
            using (FileStream stream = new FileStream(settingsFilePath, FileMode.Create))
            {
                serializer.Serialize(stream, settings);
            }
        }
        public static void LoadDefaults()
        {
            // Only memory changes here; a later Save would overwrite the file with these defaults.
            settings = new SmetaSettings();
        }

        #endregion Загрузка/сохранение


    }
}
