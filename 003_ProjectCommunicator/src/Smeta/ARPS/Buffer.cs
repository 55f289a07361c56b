/*
 * Loads every record produced by a Reader into an in-memory list and, while doing so, rewrites
 * resource and task codes and names so each distinct item ends up with its own code and name. A
 * DataTable index keyed on the original code, name, type and price remembers the adjusted values
 * already handed out. A later resource that matches an entry, ignoring case and within one percent
 * of its price, reuses those values. A new item whose code or name is already taken receives a
 * "~NN" suffix. Resources embedded in tasks are converted using the work volume of the latest
 * plain task read before them, and enumeration yields the adjusted records followed by a single
 * null.
 */
namespace ProjectCommunicator.Smeta.ARPS
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public class Buffer : IEnumerable
    {
        /// <summary>
        /// Relative price tolerance: a stored price matches when its absolute value lies strictly
        /// between 99% and 101% of the incoming one, e.g. 99.5 matches 100 but 101 does not.
        /// </summary>
        private const double precision = 0.01;
        /// <summary>
        /// Upper bound for the suffix counter; once the counter passes it, loading aborts with one
        /// of the duplicate exceptions below.
        /// </summary>
        private const byte maxDuplicates = 99;
        /// <summary>
        /// The type under which tasks are registered in the index; no resource has it.
        /// </summary>
        private const Resource.TypeIds taskTypeId = (Resource.TypeIds)(-1);

        private DocumentID docId;
        /// <summary>
        /// Maps original code, name, type and price to the adjusted values already assigned; filled
        /// by the two adjust methods during construction and read by ResourceExists.
        /// </summary>
        private DataTable resIndex;
        /// <summary>
        /// Records in file order after adjustment, without those whose Type is None; a resource
        /// built from a task stands in place of that task.
        /// </summary>
        private List<Record> records;

        public Buffer(Reader reader)
        {

            // resource index for code and name homogenization
            resIndex = new DataTable("ResourceIndex");
            DataColumn c1 = new DataColumn("Code", typeof(string));
            resIndex.Columns.Add(c1);
            DataColumn c2 = new DataColumn("Name", typeof(string));
            resIndex.Columns.Add(c2);
            DataColumn c3 = new DataColumn("TypeId", typeof(Resource.TypeIds));
            resIndex.Columns.Add(c3);
            DataColumn c4 = new DataColumn("NormPrice", typeof(double));
            resIndex.Columns.Add(c4);
            DataColumn c5 = new DataColumn("AdjustedRes", typeof(ResProperties));
            resIndex.Columns.Add(c5);
            // The key is made of the original values only; the adjust methods add a row only after
            // finding no matching one.
            resIndex.PrimaryKey = new DataColumn[] { c1, c2, c3, c4 };

            // loading records
            this.records = new List<Record>();
            // Work volume of the most recent task that is not itself a resource; it stays 0 if a
            // resource task comes before any such task.
            double taskWorkVol = 0;
            foreach (Record r in reader)
            {
                if (r.Type == RecordTypes.None)
                    continue;
                else if (r is DocumentID)
                    docId = (DocumentID)r;
                else if (r is Task)
                {
                    Task t = (Task)r;
                    // A task line that represents a resource is replaced by a Resource built from
                    // it with the preceding task's volume, and the task itself is not kept.
                    if (t.IsResource())
                    {
                        Resource newRes = new Resource(t, taskWorkVol);
                        adjustResCodeName(newRes);
                        records.Add(newRes);
                        continue;
                    }
                    else
                    {
                        // Remembered for the resource tasks that follow, until the next plain task
                        // replaces it.
                        taskWorkVol = t.WorkVolume;
                        adjustTaskCodeName(t);
                    }
                }
                else if (r is Resource)
                {
                    adjustResCodeName((Resource)r);
                }
                // DocumentID records, adjusted tasks and resources, and every other record type
                // reach the list here.
                records.Add(r);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Appends one null after the last record, so a foreach over the buffer sees a null
            // item at the end and must allow for it.
            return records.Concat(new Record[] { null }).GetEnumerator();
        }

        /// <summary>
        /// Compares the adjusted code, name, type and price exactly, with case-sensitive strings
        /// and no price tolerance, so it tells whether these values were handed out, not whether an
        /// original record carried them.
        /// </summary>
        public bool ResourceExists(string code, string name, Resource.TypeIds typeId, double normPrice)
        {
            var rows = from r in resIndex.AsEnumerable()
                        where ((ResProperties)r["AdjustedRes"]).Code == code &&
                        ((ResProperties)r["AdjustedRes"]).Name == name &&
                        ((ResProperties)r["AdjustedRes"]).TypeId == typeId &&
                        ((ResProperties)r["AdjustedRes"]).NormPrice == normPrice
                        select r;
            return (rows.FirstOrDefault() != null);
        }

        /// <summary>
        /// Adjusted values kept in the AdjustedRes column; being a struct, each row holds its own
        /// copy.
        /// </summary>
        private struct ResProperties
        {
            public string Code;
            public string Name;
            public Resource.TypeIds TypeId;
            public double NormPrice;
        }

        /// <summary>
        /// Rewrites the resource's code and name, and possibly its price, from the index,
        /// registering the resource first when no entry matches.
        /// </summary>
        private void adjustResCodeName(Resource resFields)
        {
            // проверяем наличие материала в индексе
            double absPrice = Math.Abs(resFields.NormPrice);
            // A row matches on code and name ignoring case, on exact type, and on price within the
            // tolerance; a row stored with price 0 matches any price. For an incoming -50 the
            // absolute value 50 is used, so rows priced 49.8 or -50.2 both match.
            var rows = from r in resIndex.AsEnumerable()
                       where resFields.Code.Equals((string)r["Code"], StringComparison.InvariantCultureIgnoreCase) &&
                        resFields.Name.Equals((string)r["Name"], StringComparison.InvariantCultureIgnoreCase) &&
                        (Resource.TypeIds)r["TypeId"] == resFields.TypeId &&
                        ((Math.Abs((double)r["NormPrice"]) > absPrice * (1 - precision) &&
                            Math.Abs((double)r["NormPrice"]) < absPrice * (1 + precision)) ||
                            (double)r["NormPrice"] == 0)
                       select r;

            ResProperties resAdjusted;
            if (rows.FirstOrDefault() == null)
            {
                string uniqueCode = resFields.Code;
                byte codeCounter = 1;
                // Tries the original code, then Code~01, Code~02 and so on, until no row with the
                // same original code (compared case-sensitively) holds the candidate as its
                // adjusted code; the exception comes once the counter passes maxDuplicates.
                while (resIndex.AsEnumerable().FirstOrDefault(r => (string)r["Code"] == resFields.Code && ((ResProperties)r["AdjustedRes"]).Code == uniqueCode) != null)
                {
                    uniqueCode = resFields.Code + "~" + codeCounter.ToString("00");
                    codeCounter++;
                    if (codeCounter > maxDuplicates)
                        throw new TooManyDuplicateCodesException(maxDuplicates.ToString());
                }
                string uniqueName = resFields.Name;
                byte nameCounter = 1;
                // Names are made unique by the same scheme but independently of codes, so a
                // resource may keep its code yet get a suffixed name, or the reverse.
                while (resIndex.AsEnumerable().FirstOrDefault(r => (string)r["Name"] == resFields.Name && ((ResProperties)r["AdjustedRes"]).Name == uniqueName) != null)
                {
                    uniqueName = resFields.Name + "~" + nameCounter.ToString("00");
                    nameCounter++;
                    if (nameCounter > maxDuplicates)
                        throw new TooManyDuplicateNamesException(maxDuplicates.ToString());
                }
                resAdjusted = new ResProperties
                {
                    Code = uniqueCode,
                    Name = uniqueName,
                    TypeId = resFields.TypeId,
                    NormPrice = resFields.NormPrice
                };
                // The original values go in as the lookup key beside the adjusted ones, so later
                // records with the same originals find this row.
                resIndex.Rows.Add(new object[] { resFields.Code, resFields.Name, resFields.TypeId, resFields.NormPrice, resAdjusted });
            }
            else
            {
                // скорректированное значение ресурса берем из индекса
                resAdjusted = (ResProperties)rows.First()["AdjustedRes"];
                // A matched resource takes the entry's stored price: an incoming 100.5 becomes 100
                // when the entry holds 100, and becomes 0 when the matched entry's price is 0.
                resFields.NormPrice = resAdjusted.NormPrice;
            }
            // Both branches end with the resource carrying the adjusted code and name.
            resFields.Code = resAdjusted.Code;
            resFields.Name = resAdjusted.Name;
        }

        /// <summary>
        /// Registers tasks in the same index with a type of their own and price zero, so a resource
        /// sharing a task's code or name gets a suffix instead of clashing or taking its price.
        /// </summary>
        private void adjustTaskCodeName(Task taskFields)
        {
            // Tasks match only rows with taskTypeId and price 0, so a task never reuses a
            // resource's adjusted values, while two tasks with equal code and name, ignoring case,
            // share one result.
            var rows = from r in resIndex.AsEnumerable()
                       where taskFields.Code.Equals((string)r["Code"], StringComparison.InvariantCultureIgnoreCase) &&
                        taskFields.Name.Equals((string)r["Name"], StringComparison.InvariantCultureIgnoreCase) &&
                        (Resource.TypeIds)r["TypeId"] == taskTypeId &&
                        (double)r["NormPrice"] == 0
                       select r;
            ResProperties resAdjusted;
            if (rows.FirstOrDefault() == null)
            {
                string uniqueCode = taskFields.Code;
                byte codeCounter = 1;
                // The check covers every row with the same original code, resources included:
                // after a resource with code X was registered, a task with code X finds X taken
                // and becomes X~01.
                while (resIndex.AsEnumerable().FirstOrDefault(r => (string)r["Code"] == taskFields.Code && ((ResProperties)r["AdjustedRes"]).Code == uniqueCode) != null)
                {
                    uniqueCode = taskFields.Code + "~" + codeCounter.ToString("00");
                    codeCounter++;
                    if (codeCounter > maxDuplicates)
                        throw new TooManyDuplicateCodesException(maxDuplicates.ToString());
                }
                string uniqueName = taskFields.Name;
                byte nameCounter = 1;
                while (resIndex.AsEnumerable().FirstOrDefault(r => (string)r["Name"] == taskFields.Name && ((ResProperties)r["AdjustedRes"]).Name == uniqueName) != null)
                {
                    uniqueName = taskFields.Name + "~" + nameCounter.ToString("00");
                    nameCounter++;
                    if (nameCounter > maxDuplicates)
                        throw new TooManyDuplicateNamesException(maxDuplicates.ToString());
                }
                resAdjusted = new ResProperties
                {
                    Code = uniqueCode,
                    Name = uniqueName,
                    TypeId = taskTypeId,
                    NormPrice = 0
                };

                resIndex.Rows.Add(new object[] { taskFields.Code, taskFields.Name, taskTypeId, 0, resAdjusted });
            }
            else
                // скорректированное значение ресурса берем из индекса
                resAdjusted = (ResProperties)rows.First()["AdjustedRes"];

            taskFields.Code = resAdjusted.Code;
            taskFields.Name = resAdjusted.Name;
        }

        /// <summary>
        /// The message carries only the limit, 99.
        /// </summary>
        internal class TooManyDuplicateCodesException : Exception
        {
            public TooManyDuplicateCodesException(String msg)
                : base(msg) { }
        }

        internal class TooManyDuplicateNamesException : Exception
        {
            public TooManyDuplicateNamesException(String msg)
                : base(msg) { }
        }
    }


}
