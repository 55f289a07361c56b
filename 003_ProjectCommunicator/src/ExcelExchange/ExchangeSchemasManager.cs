/*
 * Keeps the exchange schemas in one static list shared by all callers, and stores that list as an
 * XML array in the settings directory. LoadSchemas must run first. When no file exists, it adds
 * and saves the built-in schemas, then replaces the list with the file's contents. Add, replace
 * and delete change only the list in memory until SaveSchemas writes it out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using ProjectCommunicator.ExcelExchange.Schema;
using ProjectCommunicator.Settings;

namespace ProjectCommunicator.ExcelExchange
{
    public class ExchangeSchemasManager
    {
        static List<ExchangeSchema> schemas = new List<ExchangeSchema>();

        public static List<ExchangeSchema> Schemas { get { return ExchangeSchemasManager.schemas; } }

        public static string SchemasFilePath
        {
            // SettingsDirectory is joined to the name with no separator added, so it must already
            // end in one.
            get { return SettingsStore.SettingsDirectory + "ExchangeSchemas.xml"; }
        }

        public static void LoadSchemas()
        {
            try
            {

                if (!File.Exists(ExchangeSchemasManager.SchemasFilePath))
                {
                    // Built-ins are appended to the list in memory and written out; the list is
                    // then replaced by reading that file back below.
                    foreach (var schema in BuiltInSchemas.List)
                        ExchangeSchemasManager.AddSchema(schema);

                    ExchangeSchemasManager.SaveSchemas();
                }


                var deserializer = new XmlSerializer(typeof(ExchangeSchema[]));
                using (var stream = new FileStream(ExchangeSchemasManager.SchemasFilePath, FileMode.Open))
                {
                    var loaded = (ExchangeSchema[])deserializer.Deserialize(stream);
                    ExchangeSchemasManager.schemas = loaded.ToList();
                    // Fix loaded schemas' Guids
                    var seenGuids = new HashSet<System.Guid>();
                    // Duplicate Guids are resolved in list order: the first schema keeps its Guid
                    // and later ones get new ones, e.g. A, A, B becomes A, C, B. The change stays
                    // unsaved until SaveSchemas.
                    foreach (var sch in ExchangeSchemasManager.schemas)
                    {
                        if (seenGuids.Contains(sch.Guid))
                        {
                            sch.Guid = System.Guid.NewGuid();
                        }
                        seenGuids.Add(sch.Guid);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether in file access or in deserialization, is wrapped in
                // SettingsLoadingException.
                throw new SettingsLoadingException(ex, TxtExcel.SSWriter_SchemaFileLoadEx);
            }
        }


        public static void SaveSchemas()
        {
            var serializer = new XmlSerializer(typeof(ExchangeSchema[]));
            using (var stream = new FileStream(ExchangeSchemasManager.SchemasFilePath, FileMode.Create))
            {
                serializer.Serialize(stream, ExchangeSchemasManager.schemas.ToArray());
            }
        }

        public static void AddSchema(ExchangeSchema schema)
        {
            ExchangeSchemasManager.schemas.Add(schema);
        }

        public static void ReplaceSchema(Guid key, ExchangeSchema schema)
        {
            // The key must match a listed schema, or oldSchema is null and reading its Guid
            // throws. The replacement keeps the old Guid and moves to the end of the list.
            var oldSchema = ExchangeSchemasManager.schemas.FirstOrDefault(s => s.Guid == key);
            schema.Guid = oldSchema.Guid;
            ExchangeSchemasManager.schemas.Remove(oldSchema);
            ExchangeSchemasManager.schemas.Add(schema);
        }

        public static void DeleteSchema(ExchangeSchema schema)
        {
            ExchangeSchemasManager.schemas.Remove(schema);
        }

        public static ExchangeSchema CloneSchema(ExchangeSchema schema)
        {
            // An XML round trip makes a deep copy of the serialized members. The clone gets a new
            // Guid and is not added to the list.
            using (var stream = new MemoryStream())
            {
                var serializer = new XmlSerializer(typeof(ExchangeSchema));
                serializer.Serialize(stream, schema);
                stream.Seek(0, SeekOrigin.Begin);
                var deserializer = new XmlSerializer(typeof(ExchangeSchema));
                var clone = (ExchangeSchema)deserializer.Deserialize(stream);
                clone.Guid = System.Guid.NewGuid();
                return clone;
            }
        }
    }
}
