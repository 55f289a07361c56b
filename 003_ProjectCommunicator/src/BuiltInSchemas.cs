/*
 * Builds the two exchange schemas that come with the program and offers them through the static
 * List property. One is a planning schema that carries two task fields and no assignment data. The
 * other is an execution schema that carries only daily timescaled assignment data for the whole
 * project.
 */
using System.Collections.Generic;
using ProjectCommunicator.ExchangeSchema;
using ms = Microsoft.Office.Interop.MSProject;

namespace ProjectCommunicator
{
	class BuiltInSchemas
	{
		public static List<ExchangeSchema.ExchangeSchema> List
		{
			// Each read calls both builders again, so every caller gets a new list of new schema
			// objects and can change them without affecting other callers.
			get
			{
				return new List<ExchangeSchema.ExchangeSchema>
				          	{
				          		getPlanningSchema(),
				          		getExecutionSchema()
				          	};
			}
		}

		/// <summary>
		/// The planning schema sets Fields to the task duration and cost fields and leaves
		/// AssignmentsData unset, so it carries no assignment data.
		/// </summary>
		static ExchangeSchema.ExchangeSchema getPlanningSchema()
		{
			return new ExchangeSchema.ExchangeSchema("Планирование")
			{
				Description = @"Поля задач: длительность, затраты. Без назначений.",
				Fields =
					new[]
						{
							new FieldSettings("Длительность", ms.PjField.pjTaskDuration, false,false),
							new FieldSettings("Затраты", ms.PjField.pjTaskCost, false, false)
						}
			};
		}

		/// <summary>
		/// The execution schema sets AssignmentsData and leaves Fields unset, so it carries no task
		/// fields.
		/// </summary>
		static ExchangeSchema.ExchangeSchema getExecutionSchema()
		{
			return new ExchangeSchema.ExchangeSchema("Выполнение")
			       	{
						 Description = @"Повременные данные по всем ресурсам: трудозатраты, фактические трудозатраты. Без полей задач.",
			       		AssignmentsData = new AssignmentsDataSettings()
			       		                  	{
			       		                  		TimescaledData = new TimescaledDataSettings
			       		                  		                 	{
			       		                  		                 		Dimension = TimescaledPeriodDimensions.Day,
			       		                  		                 		Duration = new EntireProjectDuration(),
			       		                  		                 		ResourceData = new AssnTSDSettings
			       		                  		                 		               	{
			       		                  		                 		               		ReportedData = new ReportedData
			       		                  		                 		               		               	{
			       		                  		                 		               		               		Type = ReportedTimescaledDataTypes.Work
			       		                  		                 		               		               	},
			       		                  		                 		               		RequestedData = new RequestedData
			       		                  		                 		               		                	{
			       		                  		                 		               		                		Type = RequestedTimescaledDataTypes.ActualWork
			       		                  		                 		               		                	},
			       		                  		                 		               		ShowDeviation = false
			       		                  		                 		               	}
			       		                  		                 	},
									SearchCondition = null
			       		                  	}
			       	};
		}
	}
}
