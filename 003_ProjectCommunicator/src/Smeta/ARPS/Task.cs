/*
 * Reads one estimate line item from a field array into named cost and labour figures. It takes the
 * name from 4, the code from 2 (derived from the name when empty) and the unit from 3. The base
 * costs and labour come from 6–14, their corrected counterparts from 16–24, and the work volume
 * from 26. Missing or empty numeric fields become 0. IsResource decides whether the line should be
 * handled as a resource instead of as a task.
 */
namespace ProjectCommunicator.Smeta.ARPS {
	using System;

	/// <summary>
	/// Запись создания и обновления задачи в документе АРПС.
	/// </summary>
	public class Task : Record {
		/// <summary>
		/// Set by the caller; while false, IsResource returns false whatever the figures are.
		/// </summary>
		private bool canBeResource;

		internal Task(ref string[] fields, bool canBeResource) : base(fields) {
			this.canBeResource = canBeResource;
			Type = RecordTypes.Task;
			Name = Common.ReplaceForbiddenSymbols(getStringField(4, "_Без имени_"), "_");
			Code = adjustCode(getStringField(2, "БЕЗ_КОДА"), Name);
			Measure = getStringField(3, "");
			BasicSalary = getDoubleField(6);
			MachMechExplCost = getDoubleField(7);
			MachinistSalary = getDoubleField(8);
			MaterialCost = getDoubleField(9);
			MaterialTransport = getDoubleField(11);
			BasicSalaryWCorr = getDoubleField(16);
			MachMechExplCostWCorr = getDoubleField(17);
			MachinistSalaryWCorr = getDoubleField(18);
			MaterialCostWCorr = getDoubleField(19);
			MaterialTransportWCorr = getDoubleField(21);
			WorkerWork = getDoubleField(13);
			MachinistWork = getDoubleField(14);
			WorkerWorkWCorr = getDoubleField(23);
			MachinistWorkWCorr = getDoubleField(24);
			WorkVolume = getDoubleField(26);
		}

		public string Name { get; set; }
		internal string Code { get; set; }
		internal string Measure { get; set; }
		internal double BasicSalary { get; set; }
		internal double MachMechExplCost { get; set; }
		internal double MachinistSalary { get; set; }
		internal double MaterialCost { get; set; }
		internal double MaterialTransport { get; set; }
		internal double WorkerWork { get; set; }
		internal double MachinistWork { get; set; }
		internal double BasicSalaryWCorr { get; set; }
		internal double MachMechExplCostWCorr { get; set; }
		internal double MachinistSalaryWCorr { get; set; }
		internal double MaterialCostWCorr { get; set; }
		internal double MaterialTransportWCorr { get; set; }
		internal double WorkerWorkWCorr { get; set; }
		internal double MachinistWorkWCorr { get; set; }
		internal double WorkVolume { get; set; }

		/// <summary>
		/// Exposes the protected base array internally, so that Resource's Task constructor can
		/// pass it to its own base. It is the same array instance, not a copy.
		/// </summary>
		internal string[] Fields {
			get { return base.Fields; }
		}


		/// <summary>
		/// Thirty labels, index-aligned with the field array so that ToLogString can name each
		/// column; for example, index 26 is the work volume.
		/// </summary>
		static string[] fieldNames = { 
			"Код записи",
			"Номер строки в документе",
			"Код позиции",
			"Единица измерения",
			"Наименование позиции",
			"Прямые затраты",
			"Основная заработная плата",
			"Стоимость эксплуатации машин и механизмов",
			"Заработная плата машинистов",
			"Стоимость материалов",
			"Возврат материалов",
			"Транспорт материалов",
			"Шефмонтаж",
			"Трудозатраты основных рабочих",
			"Трудозатраты машинистов",
			"Прямые затраты с поправкой",
			"Основная заработная плата с поправкой",
			"Стоимость эксплуатации машин и механизмов с поправкой",
			"Заработная плата машинистов с поправкой",
			"Стоимость материалов с поправкой",
			"Возврат материалов с поправкой",
			"Транспорт материалов с поправкой",
			"Шефмонтаж с поправкой",
			"Трудозатраты основных рабочих с поправкой",
			"Трудозатраты машинистов с поправкой",
			"Определитель АВС",
			"Объем работ",
			"Признак подчиненности" ,
			"Номер позиции по смете",
			"Номер сметы"
		};
		protected override string[] FieldNames {
			get { return fieldNames; }
		}

		/// <summary>
		/// этим методом можно получать строковое представление класса
		/// Task, особенно хорошо при отладке
		/// </summary>
		public override string ToString() {
			return String.Format("ARPS.Task: Code: {0}" + '\t' + " Name: {1}",
				Code, Name);
		}

		/// <summary>
		/// A line qualifies only when all four labour figures, base and corrected, are zero and at
		/// least one material or machine cost is non-zero. For example, all labour 0 with
		/// MaterialCost 150 gives true. WorkerWork 2 gives false, and a line of all zeros also
		/// gives false.
		/// </summary>
		internal bool IsResource() {
			// особый случай: работа без н/ч и материалов может являться
			// ресурсом
			if( !canBeResource ) {
				return false;
			}
			return WorkerWork == 0 &&
				MachinistWork == 0 &&
				WorkerWorkWCorr == 0 &&
				MachinistWorkWCorr == 0 &&
				(MaterialCost != 0 || MaterialCostWCorr != 0 ||
				 MachMechExplCost != 0 || MachMechExplCostWCorr != 0);
		}
	}
}
