namespace ProjectCommunicator.Smeta {
using System;
using System.Collections.Generic;

using MSProject = Microsoft.Office.Interop.MSProject;

using Smeta.ARPS;

class AssignmentManager {
	#region Диагностика

	OperationLog log;

	#endregion
	ResourceManager rm;

	internal AssignmentManager(ResourceManager rm, OperationLog logger = null) {
		if( logger == null ) {
			this.log = new OperationLog();
		} else {
			this.log = logger;
		}
		this.rm = rm;
	}

	static readonly HashSet<string> ReservedMaterialLabelsRu = new HashSet<string> { "м", "ч", "дн", "н", "мес", "г" };

	/// <summary>
	/// The order matters: the unit is renamed from "м" to "метр" before the reserved-name check, so
	/// "м" never gets a dot. A leading digit gets "x", for example "1000 шт" becomes "x1000 шт".
	/// The result is cut to 32 characters last, after everything that could lengthen it.
	/// </summary>
	internal static string AdjustMaterialLabel(string measure) {
		if( measure.Length > 0 ) {
			if( measure == "м" ) {
				// по умолчанию метр называется "ед", а не "м"
				measure = "метр";
			}
			// ] и [ в MSP являются запрещенными
			measure = measure.Replace('[', '(').Replace(']', ')');
			// нельзя использовать цифру первым символом в названии ед.изм.
			var d = 0.0;
			if( Double.TryParse(measure[0].ToString(), out d) ) {
				measure = "x" + measure;
			}
			// названия ед.изм. "ч" и "дн" являются запрещенными
			foreach( var s in ReservedMaterialLabelsRu ) {
				if( measure == s ) {
					measure = measure + '.';
					break;
				}
			}
			// в качестве разделителей разделов нельзя использовать
			// разделительный знак, а у меня разделителем является ';'
			measure = measure.Replace( MSPCulture.Instance.ListSeparator, "_" );
			// Под единицу измерения materialLabel отводится всего 32
			// символа, беру чуть меньше. Если длина будет большой, то
			// возникнет исключение и дальнейшая работа будет не возможной
			measure = Common.LeadingSubstring(measure, 32);
		}
		return measure;
	}
	
	internal void HandleAddAssignmentException(MSProject.Task task, MSProject.Resource res, Exception assnEx) {
		log.TraceEvent(SmetaEvents.ErrorAssignment, res.Name, res.ID.ToString(), task.Name,
			task.ID.ToString(), assnEx.ToString());
	}

	internal bool AssignmentUnitsValid(MSProject.Assignment assn, double units) {
		// Caps are 60,000,000 for material units and 1,000,000,000 for work; larger values are
		// logged and not written.
		if( units > Convert.ToInt64(assn.ResourceType == MSProject.PjResourceTypes.pjResourceTypeMaterial ? 60000000 : 1000000000) ) {
			log.TraceEvent(SmetaEvents.ErrorAssignmentUnits, units, assn.ResourceName, assn.TaskName);
			return false;
		}
		return true;
	}

	internal void SetAssignmentVolume(MSProject.Assignment assn, double volume) {
		if( AssignmentUnitsValid(assn, volume) ) {
			assn.Units = volume;
		}
	}

	internal void SetAssignmentWork(MSProject.Assignment assn, double work) {
		// Work is written in minutes, so 2.5 hours becomes 150.
		var units = 60.0 * work;
		if( AssignmentUnitsValid(assn, units ) ) {
			assn.Work = units;
		}
	}

	internal MSProject.Resource AddResource(string resCode, string resName, MSProject.PjResourceTypes type, double standardRate, string group = "",
		string measure = "")
	{
		MSProject.Resource res = null;
		// поскольку ресурсы могут добавляться из внешних сметных
		// документов, то необходим поиск по всему проекту
		res = rm.FindResource(resCode);
		if( res == null ) {
			// если ресурс не найден, то он создается
			res = rm.AddResource(resCode, resName, type);
			// The existing-resource branch does not update the rate, group or unit; only newly
			// created resources get them.
			resCode = res.Code;
			res.StandardRate = standardRate;
			res.Group = group;
			// установка названия единицы измерения для материалов
			if( res.Type == MSProject.PjResourceTypes.pjResourceTypeMaterial ) {
				measure = AssignmentManager.AdjustMaterialLabel(measure);
				try {
					res.MaterialLabel = measure;
				} catch( Exception ) {
				}
			}
		}
		return res;
	}

	internal void AddAssignment(MSProject.Task task, double prodVol, Smeta.ARPS.Resource resInfo) {
		// для оптимизации
		MSProject.Task LastTask = null;
		// The cache is rebuilt on every call, because LastTask is local and always null here.
		var taskAssigns = new Dictionary<int, MSProject.Assignment>();
		if( !Object.ReferenceEquals(LastTask, task) ) {
			// область видимости - задача, поэтому для каждой
			// новой задачи список есть необходимость
			// очищать, чтобы не тратить время на поиск ресурсов
			LastTask = task;
			taskAssigns.Clear();
			if( task != null ) {
				foreach( MSProject.Assignment a in task.Assignments ) {
					taskAssigns.Add(a.ResourceUniqueID, a);
				}
			}
		}
		MSProject.Assignment existAssn = null, assn = null;
		var assignVolume = resInfo.RatePerVolume * prodVol;

		// A zero or negative volume is logged and skipped before any resource is created.
		if( assignVolume == 0 ) {
			log.TraceEvent(SmetaEvents.WarningZeroRPV, resInfo.Name, task.Name);
			return;
		}
		if( assignVolume < 0 ) {
			log.TraceEvent(SmetaEvents.WarningNegativeRPV, resInfo.Name, task.Name);
			return;
		}

		var res = AddResource(resInfo.Code, resInfo.Name, resInfo.MSPResType, resInfo.NormPrice, resInfo.TypeName, resInfo.Measure);
		if( res != null ) {
			if( taskAssigns.ContainsKey(res.UniqueID) ) {
				// назначение ресурса с таким кодом уже имеется в задаче
				existAssn = taskAssigns[res.UniqueID];
				// A duplicate work resource is not added together; only material volumes are
				// summed.
				if( res.Type == MSProject.PjResourceTypes.pjResourceTypeWork ) {
					log.TraceEvent(SmetaEvents.WarningResExists, resInfo.Name, res.Code, task.Name);
					return;
				}
				assignVolume = assignVolume + (double)existAssn.Units;
				// A near-zero total (from 0 down to -0.01) removes the assignment. A total below
				// that is passed on to SetAssignmentVolume.
				if( assignVolume <= 0 && assignVolume > -0.01 ) {
					// если обеспечение ресурса нулевое, значит назначение
					// ресурса нужно удалить
					taskAssigns.Remove(res.UniqueID);
					existAssn.Delete();
					return;
				}
				// назначение ресурса будет скорректировано потом
				SetAssignmentVolume(existAssn, assignVolume);
			} else {
				// назначения ресурса не существует и его нужно создать
				// добавление трудового ресурса к задаче
				if( res.Type == MSProject.PjResourceTypes.pjResourceTypeWork ) {
					try {
						assn = task.Assignments.Add(task.ID, res.ID);
					} catch( Exception assnEx ) {
						HandleAddAssignmentException(task, res, assnEx);
						return;
					}
					// имеется доступность -> значит имеются сменность
					// к нескольким рабочим сменам в сутки
					foreach( MSProject.Availability av in res.Availabilities ) {
						// When a shift period covers the task start, units scale with volume, for
						// example 100% availability and 352 hours gives 2 units.
						if( (DateTime)av.AvailableFrom <= (DateTime)task.Start &&
							(DateTime)av.AvailableTo >= (DateTime)task.Start ) {
								var unit = av.AvailableUnit / 100;
								// 1 рабочая смена - 176 часов (в месяц)
								if( assignVolume > SmetaImporter.MaxDuration ) {
									// распределяем объем на нужное количество смен
									unit = unit * assignVolume / SmetaImporter.MaxDuration;
								}
								assn.Units = unit;
						}
					}
					SetAssignmentWork(assn, assignVolume);
				} else {
					// добавление количественного ресурса к задаче
					try {
						assn = task.Assignments.Add(task.ID, res.ID);
					} catch( Exception assnEx ) {
						HandleAddAssignmentException(task, res, assnEx);
						return;
					}
					SetAssignmentVolume(assn, assignVolume);
				}
				// если нужно будет переназначить количество,
				// то назначение можно будет найти в этом списке
				if( assn != null ) {
					taskAssigns.Add(res.UniqueID, assn);
				}
			}
		}
	}
}
}
