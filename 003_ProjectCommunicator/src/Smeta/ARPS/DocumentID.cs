namespace ProjectCommunicator.Smeta.ARPS {
/// <summary>
/// Запись идентификации документа АРПС.
/// Однозначно определяет тип документа, его источник и назначение.
/// </summary>
internal class DocumentID : Record {
	internal DocumentID(ref string[] fields) : base(fields) {
		// Field 4 is read directly, so a record with fewer than five fields throws.
		DocNo = Common.ReplaceForbiddenSymbols(fields[4], "_");
	}
	internal string DocNo { get; set; }
}
}
