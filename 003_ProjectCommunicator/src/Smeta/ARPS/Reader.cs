/*
 * Reads an estimate exchange file as text in code page 866, one record per line, and turns each
 * line into a typed record object. Lines are split on '#', and the first field picks the record
 * class; the rest of the parsing happens in the record constructors. Enumerating a Reader opens
 * the file afresh each time. The enumerator keeps a flag that tells each task whether it is the
 * first one since the start of the file or since the last chapter line.
 */
namespace ProjectCommunicator.Smeta.ARPS
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Text;

    public class Reader : IEnumerable
    {
        /// <summary>
        /// Field delimiter within a line; a field value that itself contains '#' would be split in
        /// two.
        /// </summary>
        private static readonly char Separator = '#';

        private static readonly string[] CoeffFieldNames = new string[] {
            "Код записи",
            "Тип поправки",
            "К чему относится поправка",
            "Действие",
            "Значение поправочного коэффициента",
            "Наименование поправочного коэффициента",
            "Обоснование поправочного коэффициента"
        };

        private static readonly string[] LimitCostFieldNames = new string[] {
                "Код записи",
                "Наименование затрат",
                "Коэффициент",
                "Сумма затрат",
                "Сумма с учетом данного вида затрат"
        };

        private static readonly string[] StandardIdFieldNames = new string[] {
                "Код записи",
                "Наименование и версия стандарта",
                "Наименование программы",
                "Версия программы"
        };

        private static readonly string[] SmetaIdFieldNames = new string[] {
                "Код записи",
                "Номер договора или объекта",
                "Наименование договора или объекта",
                "Адрес объекта",
                "Номер документа или наименование передаваемой сметы",
                "Наименование документа",
                "Наименование организации-заказчика",
                "ФИО представителя организации-заказчика",
                "Наименование организации-подрядчика",
                "ФИО представителя организации-подрядчика",
                "Наименование организации-субподрядчика",
                "ФИО представителя организации-субподрядчика",
                "ФИО составителя документа",
                "ФИО контролера документа",
                "Общая стоимость работ по передаваемому документу",
                "В каких ценах составлен документ",
                "Период за который составлен документ",
                "Код стройки",
                "Наименование стройки",
                "Основание для разработки передаваемого документа",
                "Обозначение нормативной базы"
        };

        private string filePath;

        public Reader(string filePath)
        {
            this.filePath = filePath;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The file is opened in the enumerator's constructor, so a missing or locked file
            // fails here rather than on the first MoveNext.
            return new RecordEnumerator(filePath);
        }

        public sealed class RecordEnumerator : IEnumerator, IDisposable
        {
            private string filePath;
            private StreamReader sr;
            private Record rec;
            /// <summary>
            /// False until a task has been read after the file start or the latest chapter.
            /// </summary>
            private bool firstTaskRead;
            int currentLine;
            DocumentID currentDoc;

            public RecordEnumerator(string filePath)
            {
                this.filePath = filePath;
                // Code page 866 is the DOS Cyrillic encoding used to decode the file's text.
                this.sr = new StreamReader(this.filePath, Encoding.GetEncoding(866));
            }

            object IEnumerator.Current
            {
                get
                {
                    // Null before the first MoveNext; afterwards, the record made from the last
                    // line read.
                    return rec;
                }
            }

            bool IEnumerator.MoveNext()
            {
                string line = sr.ReadLine();
                if (line == null)
                    return false;

                // An empty line gives one empty field, which fails to parse and is treated as code
                // 0.
                string[] fields = line.Split(Separator);
                int recordTypeCode = 0;
                // A non-numeric first field falls back to 0 and reaches the default branch; a
                // number outside the Int32 range raises OverflowException, which is not caught
                // here.
                try { recordTypeCode = Convert.ToInt32(fields[0]); }
                catch (FormatException) { };
                switch (recordTypeCode)
                {
                    case (int)RecordTypes.Chapter:
                        this.rec = new Chapter(ref fields);
                        // A new chapter makes the next task be reported as the first one again.
                        this.firstTaskRead = false;
                        break;
                    case (int)RecordTypes.Res:
                        this.rec = new Resource(ref fields);
                        break;
                    case (int)RecordTypes.Task:
                        // The task receives the flag as it was before this line, so a chapter
                        // followed by two tasks gives them false, then true.
                        this.rec = new Task(ref fields, firstTaskRead);
                        this.firstTaskRead = true;
                        break;
                    case (int)RecordTypes.DocID:
                        this.rec = new DocumentID(ref fields);
                        currentDoc = (DocumentID)rec;
                        break;

                    default:
                        // Unknown codes still yield a record, so the reader itself never skips a
                        // line.
                        this.rec = new Record(fields);
                        break;
                }
                this.currentLine++;
                return true;
            }

            void IEnumerator.Reset()
            {
                if (sr != null)
                    sr.Close();
                // Reopens the file so that the next MoveNext starts again at its first line.
                this.sr = new StreamReader(this.filePath, Encoding.GetEncoding(866));
            }

            /// <summary>
            /// Closes the file; foreach calls it when the enumeration ends.
            /// </summary>
            public void Dispose()
            {
                sr.Close();
            }
        }
    }
}
