// Stand-in for the spreadsheet interop assembly, which is not served here. There is no COM on
// this machine and no spreadsheet program: these types only hold what they are given, with the
// members that Export.cs and DoPage1's probe call.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlWBATemplate { xlWBATWorksheet = -4167 }

    public enum XlRangeValueDataType { xlRangeValueDefault = 10 }

    public class Application
    {
        public bool Visible { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();
        public void Quit() { Workbooks.Clear(); }
    }

    public class Workbooks : List<Workbook>
    {
        /// <summary>
        /// The template is ignored, and every book gets the one sheet that the spreadsheet program
        /// gives for xlWBATWorksheet.
        /// </summary>
        public Workbook Add(object template)
        {
            var book = new Workbook();
            Add(book);
            return book;
        }
    }

    public class Workbook
    {
        public Sheets Worksheets { get; } = new Sheets();
    }

    public class Sheets
    {
        private readonly List<Worksheet> sheets = new List<Worksheet> { new Worksheet() };
        public object this[int index] => sheets[index - 1];
    }

    public class Worksheet
    {
        internal readonly Dictionary<(int, int), object> Values = new Dictionary<(int, int), object>();
        internal readonly Dictionary<int, object> ColumnFormats = new Dictionary<int, object>();
        public CellIndexer Cells => new CellIndexer(this);
    }

    public class CellIndexer
    {
        private readonly Worksheet sheet;
        internal CellIndexer(Worksheet sheet) { this.sheet = sheet; }
        public Range this[int row, int column] => new Range(sheet, row, column, 1, 1);
    }

    public class Range
    {
        private readonly Worksheet sheet;
        private readonly int row, column, rows, columns;

        internal Range(Worksheet sheet, int row, int column, int rows, int columns)
        {
            this.sheet = sheet; this.row = row; this.column = column; this.rows = rows; this.columns = columns;
        }

        public ResizeIndexer Resize => new ResizeIndexer(this);
        public Range EntireColumn => new Range(sheet, 1, column, int.MaxValue, 1);
        public ValueIndexer Value => new ValueIndexer(this);

        /// <summary>
        /// This stub stores a format for the whole column even when the range is one cell, unlike
        /// the spreadsheet program.
        /// </summary>
        public object NumberFormat
        {
            get { sheet.ColumnFormats.TryGetValue(column, out object format); return format; }
            set { sheet.ColumnFormats[column] = value; }
        }

        public class ResizeIndexer
        {
            private readonly Range range;
            internal ResizeIndexer(Range range) { this.range = range; }
            public Range this[int rows, int columns] => new Range(range.sheet, range.row, range.column, rows, columns);
        }

        public class ValueIndexer
        {
            private readonly Range range;
            internal ValueIndexer(Range range) { this.range = range; }

            public object this[XlRangeValueDataType type]
            {
                set
                {
                    // A two-dimensional array fills the block from its top-left cell; anything
                    // else is the value of the first cell.
                    if (value is object[,] values)
                    {
                        // When the array is smaller than the range, leftover cells stay unset
                        // here, while the spreadsheet program fills them with #N/A.
                        for (int r = 0; r < range.rows && r <= values.GetUpperBound(0); r++)
                            for (int c = 0; c < range.columns && c <= values.GetUpperBound(1); c++)
                                range.sheet.Values[(range.row + r, range.column + c)] = values[r, c];
                    }
                    else
                    {
                        range.sheet.Values[(range.row, range.column)] = value;
                    }
                }
            }
        }
    }
}
