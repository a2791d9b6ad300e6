// Stand-in for Excel automation (Microsoft.Office.Interop.Excel): Excel is a host program that
// can't run here. It keeps the cells that PJMTool writes, and SaveAs writes them as text, one row
// a line, cells separated by tabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }

    /// <summary>
    /// Stands in for a named indexed property, such as Range[cell1, cell2].
    /// </summary>
    public class Indexer<T>
    {
        private readonly Func<object, object, T> read;
        private readonly Action<object, object, T> write;

        public Indexer(Func<object, object, T> read, Action<object, object, T> write)
        {
            this.read = read;
            this.write = write;
        }

        public T this[object first, object second]
        {
            get { return read(first, second); }
            set { write(first, second, value); }
        }
    }

    public class Application
    {
        public string DecimalSeparator;
        public Workbooks Workbooks;
        public Workbook ActiveWorkbook;

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        /// <summary>
        /// Quit does nothing here, whereas Excel's Quit ends the Excel application.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        private readonly Application application;

        public Workbooks(Application application)
        {
            this.application = application;
        }

        public Workbook Add(object template)
        {
            application.ActiveWorkbook = new Workbook();
            return application.ActiveWorkbook;
        }
    }

    public class Workbook
    {
        public object ActiveSheet = new Worksheet();

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            // Only Filename is used; FileFormat and the other arguments are ignored, where Excel
            // would save in the format asked for.
            File.WriteAllText(Filename.ToString(), ((Worksheet)ActiveSheet).ToText());
        }

        /// <summary>
        /// Close does nothing here, whereas Excel's Close closes the workbook.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }

    public class Worksheet
    {
        private readonly SortedDictionary<int, SortedDictionary<int, object>> rows = new SortedDictionary<int, SortedDictionary<int, object>>();
        public readonly Indexer<Range> Range;
        public readonly Indexer<object> Cells;

        public Worksheet()
        {
            // cell2 is ignored, so Range gives the one cell at cell1, where Excel's Range[cell1,
            // cell2] spans both corners; Cells can only be set and stores the value itself, where
            // Excel's Cells[row, column] gives a Range.
            Range = new Indexer<Range>((cell1, cell2) => At(cell1.ToString()), null);
            Cells = new Indexer<object>(null, (row, column, value) => Set((int)row, (int)column, value));
        }

        /// <summary>
        /// The one cell at an address such as "B3".
        /// </summary>
        private Range At(string address)
        {
            int column = 0;
            int i = 0;
            for (; i < address.Length && char.IsLetter(address[i]); i++)
            {
                column = column * 26 + char.ToUpperInvariant(address[i]) - 'A' + 1;
            }
            return new Range(this, int.Parse(address.Substring(i)), column, 1, 1);
        }

        internal object Get(int row, int column)
        {
            SortedDictionary<int, object> cells;
            object value = null;
            if (rows.TryGetValue(row, out cells))
            {
                cells.TryGetValue(column, out value);
            }
            return value;
        }

        internal void Set(int row, int column, object value)
        {
            if (!rows.ContainsKey(row))
            {
                rows[row] = new SortedDictionary<int, object>();
            }
            rows[row][column] = value;
        }

        internal string ToText()
        {
            int lastColumn = 0;
            int lastRow = 0;
            foreach (KeyValuePair<int, SortedDictionary<int, object>> row in rows)
            {
                lastRow = row.Key;
                foreach (int column in row.Value.Keys)
                {
                    lastColumn = Math.Max(lastColumn, column);
                }
            }
            StringBuilder text = new StringBuilder();
            for (int row = 1; row <= lastRow; row++)
            {
                string[] cells = new string[lastColumn];
                for (int column = 1; column <= lastColumn; column++)
                {
                    cells[column - 1] = Convert.ToString(Get(row, column));
                }
                text.AppendLine(string.Join("\t", cells));
            }
            return text.ToString();
        }
    }

    public class Font
    {
        public bool Bold;
    }

    public class Range
    {
        private readonly Worksheet sheet;
        private readonly int row;
        private readonly int column;
        private readonly int rowCount;
        private readonly int columnCount;
        public readonly Font Font = new Font();
        public readonly Indexer<Range> Resize;

        public Range(Worksheet sheet, int row, int column, int rowCount, int columnCount)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
            this.rowCount = rowCount;
            this.columnCount = columnCount;
            Resize = new Indexer<Range>((rows, columns) => new Range(sheet, row, column, (int)rows, (int)columns), null);
        }

        /// <summary>
        /// Columns and EntireColumn give this same range, where Excel gives its columns or whole
        /// columns.
        /// </summary>
        public Range Columns
        {
            get { return this; }
        }

        public Range EntireColumn
        {
            get { return this; }
        }

        /// <summary>
        /// A value fills every cell of the range; an array fills the cells row by row.
        /// </summary>
        public object Value
        {
            set
            {
                Array values = value as Array;
                for (int i = 0; i < rowCount * columnCount; i++)
                {
                    object cell = values == null ? value : (i < values.Length ? values.GetValue(i) : null);
                    sheet.Set(row + i / columnCount, column + i % columnCount, cell);
                }
            }
        }

        /// <summary>
        /// The text file has no column widths, so there is nothing to fit.
        /// </summary>
        public object AutoFit()
        {
            return true;
        }
    }
}
