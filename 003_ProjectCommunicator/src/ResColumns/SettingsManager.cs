/*
 * Keeps the single in-memory ResColumnsSettings instance used by the column dialogs and by
 * Processor, and persists it as XML in the shared settings directory. Until Load replaces it,
 * Settings returns a freshly constructed instance.
 */
using System.IO;
using System.Xml.Serialization;
using ProjectCommunicator.Settings;

namespace ProjectCommunicator.ResColumns
{
    public static class SettingsManager
    {
        private static ResColumnsSettings settings;

        static SettingsManager()
        {
            settings = new ResColumnsSettings();
        }

        internal static ResColumnsSettings Settings
        {
            get { return settings; }
        }

        private static string settingsFilePath
        {
            get { return global::ProjectCommunicator.Settings.SettingsStore.SettingsDirectory + "ResColumnsSettings.xml"; }
        }

        /// <summary>
        /// An existing file replaces the instance wholesale, and any read or parse failure is
        /// rethrown as SettingsLoadingException. Without a file, defaults are applied to the
        /// current instance and written out at once, so the next start finds a file.
        /// </summary>
        public static void Load()
        {
            if (File.Exists(settingsFilePath))
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ResColumnsSettings));
                    using (FileStream fs = new FileStream(settingsFilePath, FileMode.Open))
                    {
                        settings = (ResColumnsSettings)serializer.Deserialize(fs);
                    }
                }
                catch (System.Exception ex)
                {
                    throw new SettingsLoadingException(ex, TxtResColumns.Exception_SettingsLoading);
                }
            }
            else
            {
                settings.InitDefaults();
                Save();
            }
        }

        /// <summary>
        /// Calls InitTest on the current instance; nothing is saved here.
        /// </summary>
        public static void LoadTestColumns()
        {
            settings.InitTest();
        }

        public static void Save()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ResColumnsSettings));
                // FileMode.Create truncates an existing file, so each save rewrites the whole
                // file; any failure is wrapped in SettingsSavingException.
                using (FileStream fs = new FileStream(settingsFilePath, FileMode.Create))
                {
                    serializer.Serialize(fs, settings);
                }
            }
            catch (System.Exception ex)
            {
                throw new SettingsSavingException(ex, TxtResColumns.Exception_SettingsSaving);
            }
        }
    }
}
