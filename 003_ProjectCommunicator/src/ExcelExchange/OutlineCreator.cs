using System.Collections.Generic;

using ProjectCommunicator.ExcelExchange.Document;

namespace ProjectCommunicator.ExcelExchange
{
    /// <summary>
    /// Marks outline levels in task names for the workbook and turns them back into levels: each
    /// level below the first indents the name by OutlineSymbol repeated SymbolsPerLevel times.
    /// </summary>
    public class OutlineCreator
    {
        public const char OutlineSymbol = ' ';
        public const int SymbolsPerLevel = 3;

        public class TaskOutlineInfo
        {
            public TaskInfo Task { get; set; }
            public int OutlineSymbolsCount { get; set; }
        }

        public static string AddOutlineSymbols(string name, short outlineLevel)
        {
            return new string(OutlineSymbol, outlineLevel > 1 ? (outlineLevel - 1) * SymbolsPerLevel : 0) + name;
        }

        /// <summary>
        /// Strips the leading outline symbols from the name and returns how many there were.
        /// </summary>
        public static int RemoveOutineSymbols(ref string name)
        {
            string trimmed = name.TrimStart(OutlineSymbol);
            int count = name.Length - trimmed.Length;
            name = trimmed;
            return count;
        }

        /// <summary>
        /// Sets the levels from the indents: a task indented deeper than the one above is its
        /// child, and one indented as deep as an earlier task is that task's sibling. The first
        /// task is on level 1.
        /// </summary>
        public static void SetOutline(List<TaskOutlineInfo> tasks)
        {
            var indents = new Stack<int>();
            foreach (var toi in tasks)
            {
                while (indents.Count > 0 && indents.Peek() >= toi.OutlineSymbolsCount)
                    indents.Pop();
                toi.Task.OutlineLevel = (short)(indents.Count + 1);
                indents.Push(toi.OutlineSymbolsCount);
            }
        }
    }
}
