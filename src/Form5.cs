/*
 * Lets the user pick a printer from the list passed in, a date range, a log type and an output,
 * then builds and outputs a simple usage report. On OK, the click handler chooses a file prefix
 * and a table schema for the chosen type. A background task then fetches a printer state file and
 * one log file per month through Routines, parses each comma-separated line by position into typed
 * DataTable columns, and deletes the local copies. A continuation on the UI thread re-enables the
 * controls and, unless the task failed, passes the table, dates and printer details to
 * SimpleReport.GenerateReport. The text goes either to a print job paged by the PrintPage handler
 * or into a new Notepad window through the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;

namespace ELVELIA
{
    public partial class Form5 : Form
    {
        // List of files not present
        private readonly List<string> filesNotFound = new List<string>();

        // List of printer information
        private readonly List<string> printerDetails = new List<string>();

        /// <summary>
        /// Kept for the form's lifetime so the PrintPage handler can be attached once per OK click
        /// and reused across reports.
        /// </summary>
        private readonly PrintDocument reportPrintDocument = new PrintDocument();
        /// <summary>
        /// Start of each monthly log file name, set from the chosen log type; for printing it also
        /// carries the colour type.
        /// </summary>
        private string logFilePrefix;
        /// <summary>
        /// Report text still waiting to be printed; the PrintPage handler cuts off what each page
        /// drew, so it is empty once printing ends.
        /// </summary>
        private string reportToPrint;
        private string reportDocumentContents;
        /// <summary>
        /// Set only for the printer type codes listed in the OK handler; any other code leaves the
        /// previous value, or null on the first click.
        /// </summary>
        private string colorType;
        /// <summary>
        /// 0 = print log, 1 = scan log, 2 = meter log, copied from the checked radio button's Tag;
        /// it picks the parsing branch and is passed to the report generator.
        /// </summary>
        private int reportType;

        /************************************************************************\
         Constructor
        \************************************************************************/
        public Form5(ComboBox.ObjectCollection printerInfos)
        {
            // The designer creates OK disabled, so it stays unusable unless a printer entry exists
            // below.
            InitializeComponent();

            // Set form options
            startDatePicker.Value = endDatePicker.Value.AddMonths(-1);

            // Populate printer details combobox
            foreach (object item in printerInfos)
                comboBoxPrinterInfos.Items.Add(item);

            // With an empty printer list nothing is selected and OK stays disabled, because the
            // click handler splits the combo text and needs an entry.
            if (comboBoxPrinterInfos.Items.Count > 0)
            {
                comboBoxPrinterInfos.SelectedIndex = 0;
                buttonOK.Enabled = true;
            }
        }


        /// <summary>
        /// Column order must match the field order in a print log line, because the parser fills
        /// row cells by position: field 0 goes to ID, field 9 to ORIGINAL SIZE X, and so on up to
        /// PRESETNAME at index 36.
        /// </summary>
        internal static List<DataColumn> GetPrintColumnHeaders()
        {
            // New DataColumn objects are made on every call because a column can belong to only
            // one DataTable, and each OK click builds a new table.
            var printColumnHeaders = new List<DataColumn>
            {
                new DataColumn("ID", typeof (string)),
                new DataColumn("PAGE NUMBER", typeof (int)),
                new DataColumn("TOTAL PAGES", typeof (int)),
                new DataColumn("SET NUMBER", typeof (int)),
                new DataColumn("TOTAL SETS", typeof (int)),
                new DataColumn("USER", typeof (string)),
                new DataColumn("PROJECT", typeof (string)),
                new DataColumn("DEPARTMENT", typeof (string)),
                new DataColumn("FILENAME", typeof (string)),
                new DataColumn("ORIGINAL SIZE X", typeof (double)),
                new DataColumn("ORIGINAL SIZE Y", typeof (double)),
                new DataColumn("ORIGINAL DPI", typeof (double)),
                new DataColumn("SIZE X", typeof(int)),
                new DataColumn("SIZE Y", typeof (int)),
                new DataColumn("DPI", typeof (int)),
                new DataColumn("SQ FOOTAGE", typeof (double)),
                new DataColumn("MEDIA NAME", typeof (string)),
                new DataColumn("MEDIA TYPE", typeof (int)),
                new DataColumn("MEDIA SUBTYPE", typeof (int)),
                new DataColumn("ROLL SIZE", typeof (double)),
                new DataColumn("PAGE SIZE", typeof (string)),
                new DataColumn("DATE STARTED", typeof (DateTime)),
                new DataColumn("DATE ENDED", typeof (DateTime)),
                new DataColumn("CYAN COVERAGE", typeof (double)),
                new DataColumn("MAGENTA COVERAGE", typeof (double)),
                new DataColumn("YELLOW COVERAGE", typeof (double)),
                new DataColumn("BLACK COVERAGE", typeof (double)),
                new DataColumn("TOTAL COVERAGE", typeof (double)),
                new DataColumn("ROTATION", typeof (int)),
                new DataColumn("FOLD", typeof (int)),
                new DataColumn("COPY/PRINT", typeof (string)),
                new DataColumn("GRAPHICS MODE", typeof (string)),
                new DataColumn("QUALITY MODE", typeof (string)),
                new DataColumn("UNITS", typeof (string)),
                new DataColumn("MONO/COLOR", typeof (string)),
                new DataColumn("JOBSOURCE", typeof (string)),
                new DataColumn("PRESETNAME", typeof (string))
            };

            return printColumnHeaders;
        }


        /// <summary>
        /// Positional schema for scan logs, 21 columns; the parser treats index 13 (FILESIZE), 14
        /// (AREA), 15 (DATE) and 16 (TIME) specially.
        /// </summary>
        internal static List<DataColumn> GetScanColumnHeaders()
        {
            var scanColumnHeaders = new List<DataColumn>
            {
                new DataColumn("FILENAME", typeof (string)),
                new DataColumn("PAGECOUNT", typeof (long)),
                new DataColumn("MODE", typeof (int)),
                new DataColumn("RESERVED1", typeof (string)),
                new DataColumn("RESERVED2", typeof (string)),
                new DataColumn("RESERVED3", typeof (string)),
                new DataColumn("USER", typeof (string)),
                new DataColumn("PROJECT", typeof (string)),
                new DataColumn("DEPARTMENT", typeof (string)),
                new DataColumn("DESTINATION", typeof (int)),
                new DataColumn("RESERVED4", typeof (string)),
                new DataColumn("RESERVED5", typeof (string)),
                new DataColumn("RESERVED6", typeof (string)),
                new DataColumn("FILESIZE", typeof (long)),
                new DataColumn("AREA", typeof (double)),
                new DataColumn("DATE", typeof (DateTime)),
                new DataColumn("TIME", typeof (DateTime)),
                new DataColumn("RESERVED7", typeof (string)),
                new DataColumn("RESERVED8", typeof (string)),
                new DataColumn("RESERVED9", typeof (string)),
                new DataColumn("UNITS", typeof (string))
            };

            return scanColumnHeaders;
        }


        /// <summary>
        /// Positional schema for meter logs; the parser stops after these six fields and ignores
        /// any further fields on the line.
        /// </summary>
        private List<DataColumn> GetMeterColumnHeaders()
        {
            var meterColumnHeaders = new List<DataColumn>
            {
                new DataColumn("DATETIME", typeof (DateTime)),
                new DataColumn("METERA", typeof (long)),
                new DataColumn("METERAUNIT", typeof (string)),
                new DataColumn("METERB", typeof (long)),
                new DataColumn("METERBUNIT", typeof (string)),
                new DataColumn("TOTALRUN", typeof (long))
            };

            return meterColumnHeaders;
        }


        /************************************************************************\
         OK button click event
        \************************************************************************/
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The combo entry is read as "<type> - <address>": the text after the first '-' is the
            // address and the text before it is the type code.
            var printerIP = comboBoxPrinterInfos.Text.Split('-')[1].Trim();
            var type = comboBoxPrinterInfos.Text.Split('-')[0].Trim();

            // Dispose of old report if existant
            reportToPrint = string.Empty;
            reportDocumentContents = string.Empty;

            // The list is reused across clicks, so old state lines are removed before the new ones
            // are added.
            printerDetails.Clear();

            var logFileDataTable = new DataTable();

            // Show progress bar
            progressPictureBox.Visible = true;
            // Inputs stay disabled while the background task reads them and fills shared fields;
            // the continuation turns them all back on.
            labelRetrieving.Visible = true;
            buttonOK.Enabled = false;
            buttonCancel.Enabled = false;
            groupBoxLogType.Enabled = false;
            groupBoxOutput.Enabled = false;
            startDatePicker.Enabled = false;
            endDatePicker.Enabled = false;
            comboBoxPrinterInfos.Enabled = false;

            // Determine color or mono
            switch (type)
            {
                // Maps the printer type code to the word used in print log file names, e.g. "800"
                // gives the prefix "ColorLog-" and "7170K" gives "MonoLog-".
                case "600": colorType = "Color"; break;
                case "800": colorType = "Color"; break;
                case "940": colorType = "Color"; break;
                case "770K": colorType = "Mono"; break;
                case "7170K": colorType = "Mono"; break;
                case "7570K": colorType = "Mono"; break;
                case "7770K": colorType = "Mono"; break;
                case "7970K": colorType = "Mono"; break;
                case "DDP480": colorType = "Color"; break;
                case "EST480": colorType = "Color"; break;
            }

            // Determine report type
            var boxReportType =
                int.Parse(groupBoxLogType.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked).Tag.ToString());

            // The Tag of the checked Type radio button decides the log family: 0 Printing, 1
            // Scanning, 2 Meter, each with its own prefix and column set.
            switch (boxReportType)
            {
                case 0:
                    logFilePrefix = colorType + "Log-";
                    reportType = 0;

                    // Get column headers
                    foreach (DataColumn dataColumn in GetPrintColumnHeaders())
                        logFileDataTable.Columns.Add(dataColumn);

                    break;
                case 1:
                    logFilePrefix = "STF";
                    reportType = 1;

                    // Get column headers
                    foreach (DataColumn dataColumn in GetScanColumnHeaders())
                        logFileDataTable.Columns.Add(dataColumn);
                    
                    break;
                case 2:
                    logFilePrefix = "Meter";
                    reportType = 2;

                    // Get column headers
                    foreach (DataColumn dataColumn in GetMeterColumnHeaders())
                        logFileDataTable.Columns.Add(dataColumn);

                    break;
            }

            // Calculate difference in months
            var monthDif 
                = ((endDatePicker.Value.Year - startDatePicker.Value.Year) * 12) 
                + endDatePicker.Value.Month - startDatePicker.Value.Month;

            // Set only inside the background catch and read by the continuation, which runs after
            // the task has finished.
            bool fail = false;

            // Perform file transfer asynchronously
            Task.Factory.StartNew(() =>
            {
                // Any exception in this block, whether a missing state file, a failed transfer or
                // a field that will not parse, ends in the same warning and skips the report.
                try
                {
                    // Get printer details
                    var printerStateFile 
                        = Routines.DumpLogData(Routines.ConnectKIPPrinter(printerIP, 8421), @"\StatInfo\IPSUnattend.dat");

                    // The value returned by DumpLogData is used as a local file path; the file's
                    // lines become the printer details, and the file is deleted once read.
                    if (File.Exists(printerStateFile))
                    {
                        // Append printer details to list
                        printerDetails.AddRange(File.ReadAllLines(printerStateFile));
                        printerDetails.Add("IP=" + printerIP);
                        File.Delete(printerStateFile);
                    }
                    else
                        throw new Exception();

                    // Run process for the number of months selected
                    for (var i = 0; i <= monthDif; i++)
                    {
                        // Each pass covers one calendar month starting at the start date's month.
                        // Example: start in November and end in February of the next year gives
                        // monthDif = 12 + 2 - 11 = 3, so i runs 0 to 3 and covers Nov, Dec, Jan
                        // and Feb. An end month before the start month gives a negative monthDif,
                        // and the loop does not run.
                        var date = startDatePicker.Value.AddMonths(i);

                        // The name is the prefix, the month's enum name, the two-digit year and
                        // ".Log", e.g. "Meter" + "Mar" + "yy" + ".Log"; a month whose file is
                        // missing is only recorded in filesNotFound.
                        var logFileName
                            = Routines.DumpLogData(Routines.ConnectKIPPrinter(printerIP, 8421),
                            logFilePrefix + (Months) date.Month + startDatePicker.Value.AddMonths(i).ToString("yy") + ".Log");

                        if (File.Exists(logFileName))
                        {
                            // Populate table with data
                            var textFieldParser = new TextFieldParser(logFileName);
                            textFieldParser.TextFieldType = FieldType.Delimited;
                            textFieldParser.SetDelimiters(new[] { "," });
                            textFieldParser.HasFieldsEnclosedInQuotes = true;
                             
                            // Parse and iterate through each line 
                            while (!textFieldParser.EndOfData)
                            {
                                string[] currentLine = null;

                                // Numbers are parsed with '.' as the decimal separator and dates
                                // with en-US rules, so parsing does not depend on the machine's
                                // regional settings.
                                var numberFormat = new System.Globalization.NumberFormatInfo();
                                numberFormat.NumberDecimalSeparator = ".";

                                var cultureInfo = new System.Globalization.CultureInfo("en-US");

                                // Parse the current line
                                try
                                {
                                    // Fields are split on commas, and quoted fields may contain
                                    // commas.
                                    currentLine = textFieldParser.ReadFields();
                                }
                                catch (MalformedLineException)
                                {
                                    // A line the parser rejects is rescued only when it starts
                                    // with a quote: the first and last characters are dropped and
                                    // the rest is split on "," with quotes. Example: "a","b"
                                    // becomes a","b, which splits into a and b. Any other
                                    // malformed line is rethrown and ends the whole transfer.
                                    if (textFieldParser.ErrorLine.StartsWith("\""))
                                    {
                                        // For some reason there are trailing and leading double quotes for some fields
                                        // This messes up the parser
                                        // Just remove all of them and split
                                        var trimmedString = textFieldParser.ErrorLine.Substring(1, textFieldParser.ErrorLine.Length - 2);
                                        currentLine = trimmedString.Split(new [] { "\",\"" }, StringSplitOptions.None);
                                    }
                                    else
                                    {
                                        // If the error is not due to double quotes
                                        throw;
                                    }
                                }

                                // NewRow gives a row with this table's columns, but the row is not
                                // part of the table until Rows.Add.
                                var logRow = logFileDataTable.NewRow();

                                var index = 0;

                                // Only one of the three branches runs, because reportType is 0, 1
                                // or 2.
                                if (reportType == 0)        // PRINT REPORT
                                {
                                    foreach (var logEntry in currentLine)
                                    {
                                        // NumberStyles.AllowDecimalPoint accepts only digits and
                                        // one '.', so "12.5" parses but a sign, a thousands
                                        // separator or surrounding spaces raise FormatException,
                                        // which reaches the outer catch.
                                        if (index == 9 | index == 10 | index == 11 | index == 15 | index == 19 | index == 23
                                            | index == 24 | index == 25 | index == 26 | index == 27)       // DOUBLE FIELDS
                                            logRow[index] = double.Parse(logEntry, 
                                                System.Globalization.NumberStyles.AllowDecimalPoint, numberFormat);
                                        else if (index == 21 | index == 22) // DATETIME FIELDS
                                            logRow[index] = DateTime.Parse(logEntry, cultureInfo, System.Globalization.DateTimeStyles.None);
                                        else                    // STRING FIELDS
                                            logRow[index] = logEntry;

                                        index++;
                                    }

                                    // Append log entry to datatable
                                    logFileDataTable.Rows.Add(logRow);
                                }

                                if (reportType == 1)        // SCAN REPORT
                                {
                                    foreach (var logEntry in currentLine)
                                    {
                                        // A blank FILESIZE field becomes 0; a non-blank one is
                                        // assigned as read.
                                        if (index == 13 & string.IsNullOrWhiteSpace(logEntry))
                                            logRow[index] = 0;
                                        else if (index == 14)   // DOUBLE FIELD
                                            logRow[index] = double.Parse(logEntry, System.Globalization.NumberStyles.AllowDecimalPoint,
                                                numberFormat);
                                        else if (index == 15 | index == 16) // DATETIME FIELDS
                                            logRow[index] = DateTime.Parse(logEntry, cultureInfo, System.Globalization.DateTimeStyles.None);
                                        else                    // STRING FIELD
                                            logRow[index] = logEntry;

                                        index++;
                                    }

                                    // Append log entry to datatable
                                    logFileDataTable.Rows.Add(logRow);
                                }

                                if (reportType == 2)        // METER REPORT
                                {
                                    foreach (var logEntry in currentLine)
                                    {
                                        // Fields beyond the six meter columns are ignored, so a
                                        // longer line does not overrun the row.
                                        if (index == 6)
                                            break;

                                        if (index == 0)     // DATETIME FIELD
                                            logRow[index] = DateTime.Parse(logEntry, cultureInfo, System.Globalization.DateTimeStyles.None);
                                        else                // STRING FIELD
                                            logRow[index] = logEntry;

                                        index++;
                                    }

                                    // Append log entry to datatable
                                    logFileDataTable.Rows.Add(logRow);
                                }
                            }

                            // Close file when done
                            textFieldParser.Close();

                            // Delete log file after data is ripped
                            File.Delete(logFileName);
                        }
                        else
                            filesNotFound.Add((Months) date.Month + "-" + date.ToString("yy"));
                    }
                }
                catch (Exception)
                {
                    // The same warning appears whatever failed, including parse errors; setting
                    // fail stops the continuation from producing a report.
                    MessageBox.Show(@"Error communicating with printer!", @"Print Cost Center", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    fail = true;
                }
            })
            // Perform report generation synchronously
                .ContinueWith(task =>
                {
                    // Hide progress bar
                    progressPictureBox.Visible = false;
                    // FromCurrentSynchronizationContext below makes this continuation run on the
                    // UI thread, where the controls may be changed; it runs whether or not the
                    // task failed.
                    labelRetrieving.Visible = false;
                    buttonOK.Enabled = true;
                    buttonCancel.Enabled = true;
                    groupBoxLogType.Enabled = true;
                    groupBoxOutput.Enabled = true;
                    startDatePicker.Enabled = true;
                    endDatePicker.Enabled = true;
                    comboBoxPrinterInfos.Enabled = true;

                    if (!fail)
                    {
                        // Determine report output type
                        var boxReportOutput =
                            int.Parse(groupBoxOutput.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked).Tag.ToString
                                ());

                        // The Tag of the checked Output radio button chooses the output: 0 Send to
                        // Printer, 1 Send to Notepad.
                        switch (boxReportOutput)
                        {
                            case 0: // OUTPUT ON PRINTER
                                // Output report to window (for printing)
                                reportPrintDocument.PrintPage -= reportPrintDocument_PrintPage;
                                // Removing the handler before adding it keeps exactly one
                                // subscription, so repeated OK clicks do not print each page
                                // several times.
                                reportPrintDocument.PrintPage += reportPrintDocument_PrintPage;

                                // reportToPrint is the text that the PrintPage handler measures
                                // and cuts down page by page.
                                reportToPrint
                                    = SimpleReport.GenerateReport(reportType, logFileDataTable, startDatePicker.Value,
                                        endDatePicker.Value, printerDetails).ToString();

                                reportDocumentContents = reportToPrint;

                                reportPrintDocument.DocumentName = @"Print Cost Center: Simple Report";

                                // Print runs only if the user confirms the dialog; Print then
                                // raises PrintPage again and again until HasMorePages is false.
                                var myPrintDialog = new PrintDialog {Document = reportPrintDocument};

                                // Show print dialog
                                if (myPrintDialog.ShowDialog() == DialogResult.OK)
                                {
                                    reportPrintDocument.Print();
                                }
                                break;
                            case 1: // OUTPUT ON NOTEPAD
                                // Open notepad
                                var notePad = Process.Start(@"notepad.exe");
                                // Waits until Notepad can take input before it is brought forward
                                // and sent the paste keystroke.
                                notePad.WaitForInputIdle();

                                // Bring notepad to the foreground
                                Natives.SetForegroundWindow(notePad.MainWindowHandle);

                                // Copy report to clipboard
                                var reportText
                                    = SimpleReport.GenerateReport(reportType, logFileDataTable, startDatePicker.Value,
                                        endDatePicker.Value,
                                        printerDetails).ToString();

                                // The text is not kept on the clipboard after this process ends
                                // (copy is false); setting it is tried twice, 10 ms apart.
                                Clipboard.SetDataObject(reportText, false, 2, 10);

                                // Send paste event
                                SendKeys.Send("^V");
                                break;
                        }
                    }
                }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }


        /************************************************************************\
         Print event handler
        \************************************************************************/
        private void reportPrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Format of report header and lines
            var printFormat = new StringFormat(StringFormat.GenericTypographic);
            // A fixed-width font keeps the report's columns lined up.
            var font = new Font("Consolas", 8);
            var tabStops = new[] {8f, 16f, 24f, 32f, 40f, 48f, 56f, 64f, 72f};

            // Each value is the distance from the previous tab stop, so the stops fall at 8, 24,
            // 48, 80, 120, 168, 224, 288 and 360 page units from the line start.
            printFormat.SetTabStops(0, tabStops);

            int chars;
            int lines;

            // chars is the number of characters that fit in the margin bounds, the box they are
            // drawn in. Those characters are removed after drawing, and whatever remains is
            // carried to the next page. HasMorePages stays true until the text is used up, or
            // until not one character fits.
            e.Graphics.MeasureString(reportToPrint, font, e.MarginBounds.Size, printFormat, out chars,
                out lines);

            e.Graphics.DrawString(reportToPrint
                , font, Brushes.Black
                , e.MarginBounds
                , printFormat);
            font.Dispose();
            printFormat.Dispose();

            // Keeps only the text that did not fit, so the next PrintPage call starts where this
            // page stopped.
            reportToPrint = reportToPrint.Substring(chars);

            // An empty report measures 0 characters, so a single blank page is printed and
            // printing ends.
            e.HasMorePages = chars > 0 && reportToPrint.Length > 0;
        }


        /************************************************************************\
         Cancel button click event
        \************************************************************************/
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closing during a transfer is not possible, because Cancel is disabled until the
            // continuation re-enables it.
            Close();
        }

        /// <summary>
        /// Numbering starts at 1 so that casting DateTime.Month (1 to 12) gives the matching
        /// three-letter name, which is used in log file names and in filesNotFound entries.
        /// </summary>
        private enum Months
        {
            Jan = 1,
            Feb,
            Mar,
            Apr,
            May,
            Jun,
            Jul,
            Aug,
            Sep,
            Oct,
            Nov,
            Dec
        } ;
    }
}
