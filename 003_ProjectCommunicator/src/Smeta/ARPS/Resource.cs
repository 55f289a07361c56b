/*
 * Builds resource records in one of two ways. The first reads a parsed field array: code at 1,
 * unit at 2, name at 3, then the type id, rate and three prices at 4–8. The second takes a Task
 * line and always treats it as a material. TypeName and MSPResType turn the type id into a group
 * label and a Project resource type, and AssignmentManager.AddAssignment uses both when it creates
 * the resource and its assignment.
 */
namespace ProjectCommunicator.Smeta.ARPS {
using System;

/// <summary>
/// Запись создания и обновления ресурса в документе АРПС.
/// Создает новый ресурс, если он не существует.
/// </summary>
public class Resource : Record {
	/// <summary>
	/// Name is set before Code because adjustCode derives a missing code from the name. The numeric
	/// columns are read only when the type id column exists. Otherwise the prices and the rate stay
	/// 0 and TypeId keeps its default, Salary.
	/// </summary>
	internal Resource(ref string[] fields) : base(fields) {
		Type = RecordTypes.Res;
		FromTask = false;
		Name = Common.ReplaceForbiddenSymbols(getStringField(3, "_Без имени_"), "_");
		Code = adjustCode(getStringField(1, "БЕЗ_КОДА"), Name);
		Measure = getStringField(2, "");
		if (fields.Length > 4) {
			TypeId = (TypeIds)toInteger(fields[4]);
			// Math.Abs turns a negative rate into a positive one, e.g. -2.5 becomes 2.5.
			RatePerVolume = Math.Abs(getDoubleField(5));
			NormPrice = getDoubleField(6);
			FactPrice = getDoubleField(7);
			RegionalPrice = getDoubleField(8);
		}
	}

	/// <summary>
	/// The rate is the task's volume per unit of workVolume. For example, WorkVolume 12 with
	/// workVolume 4 gives 3. When workVolume is 0 or less, the rate stays 0, and AddAssignment then
	/// logs a zero-rate warning and adds nothing.
	/// </summary>
	internal Resource(Task taskFields, double workVolume = 1) : base(taskFields.Fields) {
		Type = RecordTypes.Res;
		FromTask = true;
		Code = taskFields.Code;
		Name = taskFields.Name;
		Measure = taskFields.Measure;
		TypeId = TypeIds.Material;
		NormPrice = taskFields.MaterialCost;
		if (workVolume > 0) {
			RatePerVolume = taskFields.WorkVolume / workVolume;
		}
	}

	/// <summary>
	/// Идентификатор типа ресурсу.
	/// </summary>
	public enum TypeIds {
		/// <summary> оплата труда рабочих </summary>
		Salary = 0,
		/// <summary> эксплуатация машин механизмов </summary>
		Machinery = 1,
		/// <summary> материалы </summary>
		Material = 2
	}
	static string[] fieldNames = { 
		"Код записи",
		"Код ресурса",
		"Единица измерения",
		"Наименование ресурса",
		"Признак типа ресурса",
		"Норма расхода ресурса на единицу объема работ",
		"Цена единицы ресурса нормативная",
		"Цена единицы ресурса фактическая",
		"Цена единицы ресурса местная"
	};

	/// <summary>
	/// One slot per type id; any other id reaches the "Ресурс" fallback.
	/// </summary>
	static string[] resTypeNames = new string[3];
	/// <summary>
	/// The shared array is refilled from TxtGeneral on every read, in TypeIds order, so indexes 0,
	/// 1 and 2 match Salary, Machinery and Material.
	/// </summary>
	internal static string[] TypeNames {
		get {
			resTypeNames[0] = ProjectCommunicator.TxtGeneral.ResGroup_Salary;
			resTypeNames[1] = ProjectCommunicator.TxtGeneral.ResGroup_Machinery;
			resTypeNames[2] = ProjectCommunicator.TxtGeneral.ResGroup_Material;
			return resTypeNames;
		}
	}

	internal string Code { get; set; }
	internal string Name { get; set; }
	internal string Measure { get; set; }
	internal TypeIds TypeId { get; set; }

	/// <summary>
	/// Only Material maps to a material resource; Salary, Machinery and any other id give a work
	/// resource.
	/// </summary>
	internal Microsoft.Office.Interop.MSProject.PjResourceTypes MSPResType {
		get {
			if( TypeId == TypeIds.Material ) {
				return Microsoft.Office.Interop.MSProject.PjResourceTypes.pjResourceTypeMaterial;
			}
			return Microsoft.Office.Interop.MSProject.PjResourceTypes.pjResourceTypeWork;
		}
	}

	internal double NormPrice { get; set; }
	internal double RatePerVolume { get; set; }
	internal double FactPrice { get; set; }
	internal double RegionalPrice { get; set; }
	internal bool FromTask { get; set; }

	/// <summary>
	/// An id outside 0–2, such as 5 cast from the text, makes the index throw, and the catch
	/// returns "Ресурс".
	/// </summary>
	internal string TypeName {
		get {
			try {
				return TypeNames[(int)TypeId];
			} catch (IndexOutOfRangeException) {
				return "Ресурс";
			}
		}
	}
	#region Overrides
	protected override string[] FieldNames {
		get { return fieldNames; }
	}
	public override string ToString() {
		return String.Format("ARPS.Resource: Code: {0}" + '\t' + " Name: {1}",
			Code, Name);
	}
	#endregion
}
}
