/*
 * Wraps one parsed line as a section-heading record: field 1 is the level (0 when empty or
 * non-numeric), field 2 the number and field 3 the name, which falls back to "Глава" when the
 * array ends before it.
 */
namespace ProjectCommunicator.Smeta.ARPS {
/// <summary>
/// Класс для записей - заголовков разделов.
/// </summary>
public class Chapter : Record {
	internal Chapter(ref string[] fields) : base(fields) {
		Type = RecordTypes.Chapter;
		Level = toShort(fields[1]);
		Number = fields[2];
		Name = Common.ReplaceForbiddenSymbols(getStringField(3, "Глава"), "_");
	}
	internal short Level { get; set; }
	internal string Number { get; set; }
	internal string Name { get; set; }

	static string[] fieldNames = { 
		"Код записи",
		"Уровень заголовка",
		"Номер раздела",
		"Наименование раздела"
	};

	protected override string[] FieldNames {
		get { return fieldNames; }
	}
}
}
