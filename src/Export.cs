/*
 * Opens a new visible Excel workbook through COM interop and writes a two-dimensional object array
 * into its first sheet in one range assignment. Any exception is caught and reported in a message
 * box.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;

namespace ELVELIA
{
    class Export
    {
        public static void ExportToExcel(ref Object[,] ArrayToImport)
        {
            try
            {
                int lastRow = 1;
                int lastColumn = 1;
                //Create new Excel Application and get Workbook
                var excel = (Microsoft.Office.Interop.Excel.Application) Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                if (excel == null)
                {
                    MessageBox.Show("Excel Application Not Found");
                    return;
                }

                excel.Visible = true;
                Workbook xlWorkBook = excel.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);
                var workSheet = (Worksheet) xlWorkBook.Worksheets[1];

                if (workSheet == null)
                {
                    MessageBox.Show("Worksheet Could Not Be Created");
                    return;
                }
                
                // Upper bounds assume a zero-based array: a 10 by 5 array gives 9 and 4, and
                // adding one sizes the range to 10 rows and 5 columns from A1.
                lastRow = ArrayToImport.GetUpperBound(0); //Row
                lastColumn = ArrayToImport.GetUpperBound(1); //Column

                Range range = workSheet.Cells[1, 1];
                range = range.Resize[lastRow + 1, lastColumn + 1];
                Range range2 = workSheet.Cells[1, 38];

                // Column 38 gets the text format before the values are written, so Excel keeps its
                // cells as text instead of converting them.
                range2.EntireColumn.NumberFormat = "@";

                range.Value[XlRangeValueDataType.xlRangeValueDefault] = ArrayToImport;

                Marshal.ReleaseComObject(range);
                Marshal.ReleaseComObject(range2);
                Marshal.ReleaseComObject(xlWorkBook);
                Marshal.ReleaseComObject(workSheet);

                // Excel is not told to quit: the visible, filled workbook is left open for the
                // user once the objects are released.
                Marshal.ReleaseComObject(excel);
            }
            catch
            {
                MessageBox.Show("Error Exporting - Excel Application Not Installed");
            }
        }
    }
}
