using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using ProjectCommunicator.Settings;
using ProjectCommunicator.ExchangeSchema;

namespace ProjectCommunicator
{
	/// <summary>
	/// Хранит и предоставляет доступ к схемам обмена данными.
	/// </summary>
	public class ExchangeSchemasManager
	{
		/// <summary>
		/// Возвращает ссылку на массив схем обмена данными.
		/// </summary>
		public static ExchangeSchema.ExchangeSchema[] Schemas
		{
			get { return schemas; }
		}

		/// <summary>
		/// Возвращает путь к файлу схем обмена данными.
		/// </summary>
		public static string SchemasFilePath
		{
			get { return SettingsStore.SettingsDirectory + "ExchangeSchemas.xml"; }
		}

		/// <summary>
		/// Загружает схемы обмена данными из файла.
		/// </summary>
		public static void LoadSchemas()
		{
			try
			{
				// On first run the built-in schemas are appended and written out. The file is then
				// read back, so the loaded array always comes from the file.
				if (File.Exists(SchemasFilePath) == false)
				{
					// Записать встроенные схемы в файл схем
					foreach (ExchangeSchema.ExchangeSchema schema in BuiltInSchemas.List)
						AddSchema(schema);

					SaveSchemas();
				}

				XmlSerializer serializer = new XmlSerializer(typeof(ExchangeSchema.ExchangeSchema[]));
				using (FileStream stream = new FileStream(SchemasFilePath, FileMode.Open))
				{
					schemas = (ExchangeSchema.ExchangeSchema[])serializer.Deserialize(stream);
				}
			}
			catch (Exception ex)
			{
				// Any failure, whether I/O or XML, is reported as a settings loading error, with
				// the cause kept as the inner exception.
				throw new SettingsLoadingException(ex, "Не удалось прочитать файл с настройками схем");
			}
		}

		/// <summary>
		/// Сохраняет схемы обмена данными.
		/// </summary>
		public static void SaveSchemas()
		{
			XmlSerializer serializer = new XmlSerializer(typeof(ExchangeSchema.ExchangeSchema[]));
			// FileMode.Create truncates an existing file, so the whole array is rewritten each
			// time.
			using (FileStream stream = new FileStream(SchemasFilePath, FileMode.Create))
			{
				serializer.Serialize(stream, schemas);
			}
		}

		/// <summary>
		/// Добавляет схему обмена данными в конец списка.
		/// </summary>
		/// <param name="schema">Схема обмена данными.</param>
		public static void AddSchema(ExchangeSchema.ExchangeSchema schema)
		{
			// Arrays are replaced, not resized. Anyone holding an earlier Schemas reference keeps
			// the old array.
			ExchangeSchema.ExchangeSchema[] tmp = schemas;
			schemas = new ExchangeSchema.ExchangeSchema[schemas.Length + 1];
			int i = 0;
			for (; i < tmp.Length; i++)
				schemas[i] = tmp[i];

			schemas[i] = schema;
		}

		/// <summary>
		/// Заменяет схему обмена данными.
		/// </summary>
		/// <param name="key">Идентификатор схемы обмена данными.</param>
		/// <param name="schema">Новое определение схемы обмена данными.</param>
		public static void ReplaceSchema(int key, ExchangeSchema.ExchangeSchema schema)
		{
			// The key is the array index of the schema.
			schemas[key] = schema;
		}

		/// <summary>
		/// Удаляет схему обмена данными.
		/// </summary>
		/// <param name="key">Идентификатор схемы обмена данными.</param>
		public static void DeleteSchema(int key)
		{
			// The key is the array index to drop. The remaining schemas keep their order, shifted
			// down by one.
			ExchangeSchema.ExchangeSchema[] tmp = schemas;
			schemas = new ExchangeSchema.ExchangeSchema[schemas.Length - 1];
			for (int i = 0, j = 0; i < tmp.Length; i++)
				if (i != key)
				{
					schemas[j] = tmp[i];
					j++;
				}
		}

		/// <summary>
		/// Создает копию указанной схемы.
		/// </summary>
		/// <param name="schema">Схема обмена данными.</param>
		public static ExchangeSchema.ExchangeSchema CloneSchema(ExchangeSchema.ExchangeSchema schema)
		{
			// This is a deep copy made by an XML round-trip, so only members that XmlSerializer
			// writes are carried over.
			using (MemoryStream stream = new MemoryStream())
			{
				XmlSerializer serializer = new XmlSerializer(typeof(ExchangeSchema.ExchangeSchema));
				serializer.Serialize(stream, schema);
				// The stream must be rewound, or Deserialize would start reading at the end.
				stream.Seek(0, SeekOrigin.Begin);
				return (ExchangeSchema.ExchangeSchema)serializer.Deserialize(stream);
			}
		}

		private static ExchangeSchema.ExchangeSchema[] schemas = new ExchangeSchema.ExchangeSchema[0];
	}

	/// <summary>
	/// Предоставляет доступ к коллекции схем обмена данными.
	/// </summary>
	public class SchemasCollection : System.Collections.IEnumerable
	{
		/// <summary>
		/// Возвращает или задает схемы обмена данными.
		/// </summary>
		public ExchangeSchema.ExchangeSchema[] Schemas
		{
			get { return schemas; }
			set { schemas = value; }
		}

		/// <summary>
		/// XmlSerializer needs a public Add(object) on IEnumerable types. Anything that isn't an
		/// ExchangeSchema throws InvalidCastException here.
		/// </summary>
		public void Add(object schema)
		{
			ExchangeSchema.ExchangeSchema[] tmp = schemas;
			schemas = new ExchangeSchema.ExchangeSchema[schemas.Length + 1];
			int i = 0;
			for (; i < tmp.Length; i++)
				schemas[i] = tmp[i];

			schemas[i] = (ExchangeSchema.ExchangeSchema)schema;
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return schemas.GetEnumerator();
		}

		private ExchangeSchema.ExchangeSchema[] schemas = new ExchangeSchema.ExchangeSchema[0];
	}
}
