/*
 * Supplies two ready-made exchange schemas: a planning schema that exchanges task Duration and
 * Cost fields, and an execution schema that exchanges per-day assignment values across the whole
 * project. The List property combines them.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.MSProject;

namespace ProjectCommunicator.ExcelExchange
{
    using Schema;
    internal class BuiltInSchemas
    {
        public static List<ExchangeSchema> List
        {
            get
            {
                // Each get builds new schema objects, so a caller that changes one does not affect
                // later reads.
                return new List<ExchangeSchema> { getPlanningSchema(), getExecutionSchema()};
            }
        }

        private static ExchangeSchema getPlanningSchema()
        {
            // The planning schema carries only task-level fields and leaves AssignmentsData unset.
            return new ExchangeSchema(TxtExcel.BS_Planning_Title)
            {
                Description = TxtExcel.BS_Planning_Description,
                Fields = new FieldSettings[] 
                { 
                    new FieldSettings(TxtExcel.Duration, PjField.pjTaskDuration, false, false), 
                    new FieldSettings(TxtExcel.Cost, PjField.pjTaskCost, false, false)
                }
            };
        }

        private static ExchangeSchema getExecutionSchema()
        {
            // The execution schema has no task fields; it sets up daily timescaled assignment data
            // over the entire project duration, with Work as reported data and ActualWork as
            // requested data, and no deviation shown.
            return new ExchangeSchema(TxtExcel.BS_Execution_Title)
            {
                Description = TxtExcel.BS_Execution_Description,
                AssignmentsData = new AssignmentsDataSettings
                {
                    TimescaledData = new TimescaledDataSettings 
                    { 
                        Dimension = TimescaledPeriodDimensions.Day, 
                        Duration = new EntireProjectDuration(),
                        ResourceData = new AssnTSDSettings 
                        { 
                            ReportedData = new ReportedData { Type = ReportedTimescaledDataTypes.Work }, 
                            RequestedData = new RequestedData { Type = RequestedTimescaledDataTypes.ActualWork },
                            ShowDeviation = false
                        }                    
                    },

                    SearchCondition = null
                }
            };
        }

    }
}
