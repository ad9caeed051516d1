/*
 * Builds plain-text, tab-aligned reports from log tables in one of three layouts, chosen by a
 * number: print jobs, scans or meter readings. GenerateReport first reads the printer details and
 * the unit setting. It then sorts a copy of the table, filters that copy to the date range, and
 * writes a header, one line per row or job, per-project totals and a grand total. Every call
 * writes into the same static StringBuilder, which is cleared at the start and then returned, so
 * the next call overwrites the text a caller holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;



namespace ELVELIA
{
    public class SimpleReport
    {
        static StringBuilder asciiReport = new StringBuilder();
        /// <summary>
        /// Only a column label: switching to metric changes this text, while area values are
        /// printed as stored.
        /// </summary>
        static string units = "SQ FT.";
       /// <summary>
       /// Numbering for the scan log's DESTINATION values; the scan report prints the matching
       /// name, and a value outside 0 to 5 prints as its number.
       /// </summary>
       internal enum scanDestination
        {
            LOCAL = 0 , SMB =1 , FTP=2 , EMAIL = 3 , CLOUD=4 , COPY=5
        }
       /// <summary>
       /// reportType 0 is the print report, 1 the scan report and 2 the meter report. Rows are
       /// padded on the copy made by ToTable, so the caller's row values stay unchanged, though the
       /// Sort set on its DefaultView remains.
       /// </summary>
       public static StringBuilder GenerateReport(int reportType, DataTable logFileDataTable, DateTime startDate, DateTime endDate, List<string> printerDetails)
       {
            // Date literals in the Select filters are written in en-US short-date form,
            // month/day/year, between # signs.
            System.Globalization.CultureInfo enUSCulture = new System.Globalization.CultureInfo("en-US");
            DataView dv = logFileDataTable.DefaultView;

            asciiReport.Clear();
            // units is static, so it is set on every call; otherwise it would keep the previous
            // call's value.
            if (Properties.Settings.Default.UseMetric)
            {
                units = "SQ. M";
            }
            else
            {
                units = "SQ FT.";
            }

            // Each detail comes from the first entry containing Key=, taking the text after the
            // first '=' up to any next '='. A missing key throws NullReferenceException, even for
            // an unknown report type, since these lookups run before the switch.
            string serialNumber = printerDetails.FirstOrDefault(s => s.Contains("SerialNumber=")).Split(new char[] { '=' })[1];
            string model = printerDetails.FirstOrDefault(s => s.Contains("Model=")).Split(new char[] { '=' })[1];
            string ip = printerDetails.FirstOrDefault(s => s.Contains("IP=")).Split(new char[] { '=' })[1];
            string dealerName = printerDetails.FirstOrDefault(s => s.Contains("DealerName=")).Split(new char[] { '=' })[1];
            string service = printerDetails.FirstOrDefault(s => s.Contains("Service=")).Split(new char[] { '=' })[1];


            switch(reportType)
            {
                    
                case 0:
                    {
                        double totalArea = 0.0;
                        double jobArea = 0.0;
                        double projectArea = 0.0;
                        string currentProject = string.Empty;

                        // Sorting by project first keeps each project's rows together, which the
                        // section breaks below rely on.
                        dv.Sort = "PROJECT ASC, DATE STARTED ASC";

                        // ToTable copies the rows in sorted order, and Select on that copy returns
                        // them in that order.
                        logFileDataTable = dv.ToTable();
                        asciiReport.AppendLine("REPORT TYPE:\t\tPrint Report");
                        asciiReport.AppendLine();

                        // The upper bound is midnight at the start of the day after endDate, so
                        // jobs started at any time on endDate count; with <=, a job started
                        // exactly at that midnight counts too.
                        DataRow[] rows = logFileDataTable.Select("[PROJECT] = [PROJECT] AND [DATE STARTED] >= " + string.Format("#{0}#", startDate.ToString("d", enUSCulture)) + " AND [DATE STARTED] <= " + string.Format("#{0}#", endDate.AddDays(1.00).ToString("d", enUSCulture)));

                        // Column 6 is taken as the project in the print log, so the first section
                        // header uses the first sorted row in the date range.
                        asciiReport.AppendLine(rows.Length > 0 ? ("PROJECT:\t\t" + rows[0].ItemArray.GetValue(6)) : "PROJECT:");
                        asciiReport.AppendLine();

                        asciiReport.AppendLine("Starting Date:\t\t" + startDate.ToShortDateString());
                        asciiReport.AppendLine("Ending Date:\t\t" + endDate.ToShortDateString());

                        asciiReport.AppendLine("Serial #:\t\t" + serialNumber);
                        asciiReport.AppendLine("Model:\t\t\t" + model);
                        asciiReport.AppendLine("Printer IP:\t\t" + ip);
                        asciiReport.AppendLine("Dealer:\t\t\t" + dealerName);
                        asciiReport.AppendLine("Service:\t\t" + service);
                        asciiReport.AppendLine();
                        asciiReport.AppendLine("------------------------------------------------------------------------------------------------------------------------");
                        asciiReport.AppendLine("DATE\t\tTIME\t\tUSER\t\tMEDIA\t\t# ORIG\t\t# COPIES\t\t" + units);
                        asciiReport.AppendLine("------------------------------------------------------------------------------------------------------------------------");
                        currentProject = rows.Length > 0 ? rows[0].ItemArray.GetValue(6).ToString() : string.Empty;

                        foreach (DataRow r in rows)
                        {
                            string project = r["PROJECT"].ToString();
                            // On a project change, the previous section is closed with its total
                            // and the full header is repeated, so each project reads as its own
                            // report; the first header was written before the loop.
                            if (project != currentProject)
                            {
                                // Console output only; it does not reach the report.
                                Console.WriteLine("JOB CHANGED");
                                //Print total area
                                asciiReport.AppendLine("------------------------------------------------------------------------------------------------------------------------");
                                // A project total sums the areas of completed jobs, rounded to two
                                // places and formatted with F2 in the current culture.
                                asciiReport.AppendLine("Total:\t\t\t\t\t\t\t\t\t\t\t\t" + Math.Round(projectArea, 2).ToString("F2"));
                                projectArea = 0.0;
                                //Add spacing
                                asciiReport.AppendLine();
                                asciiReport.AppendLine();
                                //Print header
                                asciiReport.AppendLine("************************************************************************************************************************");
                                asciiReport.AppendLine();
                                asciiReport.AppendLine("REPORT TYPE:\t\tPrint Report");
                                asciiReport.AppendLine();

                                asciiReport.AppendLine("PROJECT:\t\t" + r["PROJECT"]);
                                asciiReport.AppendLine();

                                asciiReport.AppendLine("Starting Date:\t\t" + startDate.ToShortDateString());
                                asciiReport.AppendLine("Ending Date:\t\t" + endDate.ToShortDateString());

                                asciiReport.AppendLine("Serial #:\t\t" + serialNumber);
                                asciiReport.AppendLine("Model:\t\t\t" + model);
                                asciiReport.AppendLine("Printer IP:\t\t" + ip);
                                asciiReport.AppendLine("Dealer:\t\t\t" + dealerName);
                                asciiReport.AppendLine("Service:\t\t" + service);
                                asciiReport.AppendLine();
                                asciiReport.AppendLine("------------------------------------------------------------------------------------------------------------------------");
                                asciiReport.AppendLine("DATE\t\tTIME\t\tUSER\t\tMEDIA\t\t# ORIG\t\t# COPIES\t\t" + units);
                                asciiReport.AppendLine("------------------------------------------------------------------------------------------------------------------------");
                            }
                            currentProject = r["PROJECT"].ToString();
                            // SQ FOOTAGE must hold Double values. jobArea adds up row by row until
                            // the job's last page, while totalArea takes every row, including jobs
                            // whose last page lies outside the range.
                            jobArea += (double)r["SQ FOOTAGE"];
                            totalArea += (double)r["SQ FOOTAGE"];
                            // Only a job's last page, where PAGE NUMBER equals TOTAL PAGES, prints
                            // a line, carrying the area of all its pages: three pages of 2.5 give
                            // one line of 7.50.
                            if ((Int32)r["PAGE NUMBER"] == (Int32)r["TOTAL PAGES"])
                            {
                                //Truncate or pad to column width
                                if (r["USER"].ToString().Length > 15)
                                {
                                    // Values are cut or padded to 15 characters so the tab stops
                                    // line up; the result is written back into the copied row.
                                    r["USER"] = r["USER"].ToString().Remove(15);
                                }
                                else
                                {
                                    r["USER"] = r["USER"].ToString().PadRight(15);
                                }
                                if (r["MEDIA NAME"].ToString().Length > 15)
                                {
                                    r["MEDIA NAME"] = r["MEDIA NAME"].ToString().Remove(15);
                                }
                                else
                                {
                                    r["MEDIA NAME"] = r["MEDIA NAME"].ToString().PadRight(15);
                                }
                                // DATE ENDED supplies the printed date and time, while the sort
                                // and the range filter use DATE STARTED.
                                DateTime d = (DateTime)r["DATE ENDED"];
                                
                                // # ORIG is TOTAL PAGES / TOTAL SETS in integer division, so 6
                                // pages in 3 sets show 2, and a TOTAL SETS of 0 throws
                                // DivideByZeroException. The date uses the current culture and the
                                // time a fixed form such as 3:07 PM.
                                asciiReport.AppendLine(d.ToString("d") + "\t" + d.ToString("h:mm tt", System.Globalization.CultureInfo.InvariantCulture) + " \t" + r["USER"] + "\t" + r["MEDIA NAME"] + "\t" + (Int32)r["TOTAL PAGES"] / (Int32)r["TOTAL SETS"] +
                                    "\t\t" + r["TOTAL SETS"] + "\t\t" + Math.Round(jobArea, 2).ToString("F2"));
                                projectArea += jobArea; 
                                jobArea = 0.0;
                            }
                            
                        }
                        // The last project never meets a change, so its total is written here;
                        // with no rows in range, a Total of 0.00 follows the bare PROJECT: header.
                        asciiReport.AppendLine("------------------------------------------------------------------------------------------------------------------------");
                        asciiReport.AppendLine("Total:\t\t\t\t\t\t\t\t\t\t\t\t" + Math.Round(projectArea, 2).ToString("F2"));
                        asciiReport.AppendLine();
                        asciiReport.AppendLine();
                        asciiReport.AppendLine("************************************************************************************************************************");
                        asciiReport.AppendLine();
                        asciiReport.AppendLine();
                        asciiReport.AppendLine("#----------------------------------------------------------------------------------------------------------------------#");
                        asciiReport.AppendLine("Combined Totals:\t\t\t\t\t\t\t\t\t\t" + Math.Round(totalArea, 2).ToString("F2"));
                        asciiReport.AppendLine("#----------------------------------------------------------------------------------------------------------------------#");
                        return asciiReport;
                    }
                case 1:
                    {
                        double totalArea = 0.0;
                        double projectArea = 0.0;
                        long totalPages = 0;
                        long projectPages = 0;
                        string currentProject = string.Empty;

                        // Sorted by project, then DATE; TIME is not a sort key.
                        dv.Sort = "PROJECT ASC, DATE ASC";

                        logFileDataTable = dv.ToTable();
                        asciiReport.AppendLine("REPORT TYPE:\t\tScan Report");
                        asciiReport.AppendLine();

                        // Same date window as the print report, applied to DATE.
                        DataRow[] rows = logFileDataTable.Select("[PROJECT] = [PROJECT] AND [DATE] >= " + string.Format("#{0}#", startDate.ToString("d", enUSCulture)) + " AND [DATE] <= " + string.Format("#{0}#", endDate.AddDays(1.00).ToString("d", enUSCulture)));

                        // In the scan log, column 7 is taken as the project, from the first row in
                        // the date range.
                        asciiReport.AppendLine(rows.Length > 0 ? ("PROJECT:\t\t" + rows[0].ItemArray.GetValue(7)) : "PROJECT:");
                        asciiReport.AppendLine();

                        asciiReport.AppendLine("Starting Date:\t\t" + startDate.ToShortDateString());
                        asciiReport.AppendLine("Ending Date:\t\t" + endDate.ToShortDateString());

                        asciiReport.AppendLine("Serial #:\t\t" + serialNumber);
                        asciiReport.AppendLine("Model:\t\t\t" + model);
                        asciiReport.AppendLine("Printer IP:\t\t" + ip);
                        asciiReport.AppendLine("Dealer:\t\t" + dealerName);
                        asciiReport.AppendLine("Service:\t\t" + service);
                        asciiReport.AppendLine();
                        asciiReport.AppendLine("------------------------------------------------------------------------------------------------------------------------");
                        asciiReport.AppendLine("DATE\t\tTIME\t\tUSER\t\tFILENAME\t\tPAGES\t\tDESTINATION\t\t" + units);
                        asciiReport.AppendLine("------------------------------------------------------------------------------------------------------------------------");
                        currentProject = rows.Length > 0 ? rows[0].ItemArray.GetValue(7).ToString() : string.Empty;

                        // Unlike the print report, every scan row prints its own line with its own
                        // area, and its pages and area add into both the project and the combined
                        // totals.
                        foreach (DataRow r in rows)
                        {
                            string project = r["PROJECT"].ToString();
                            if (project != currentProject)
                            {
                                Console.WriteLine("JOB CHANGED");
                                //Print total area
                                asciiReport.AppendLine("------------------------------------------------------------------------------------------------------------------------");
                                asciiReport.AppendLine("Total:\t\t\t\t\t\t\t\t\t" + projectPages + "\t\t\t\t\t" + Math.Round(projectArea, 2).ToString("F2"));
                                projectArea = 0.0;
                                projectPages = 0;
                                //Add spacing
                                asciiReport.AppendLine();
                                asciiReport.AppendLine();
                                //Print header
                                asciiReport.AppendLine("************************************************************************************************************************");
                                asciiReport.AppendLine();
                                asciiReport.AppendLine("REPORT TYPE:\t\tScan Report");
                                asciiReport.AppendLine();

                                asciiReport.AppendLine("PROJECT:\t\t" + r["PROJECT"]);
                                asciiReport.AppendLine();

                                asciiReport.AppendLine("Starting Date:\t\t" + startDate.ToShortDateString());
                                asciiReport.AppendLine("Ending Date:\t\t" + endDate.ToShortDateString());

                                asciiReport.AppendLine("Serial #:\t\t" + serialNumber);
                                asciiReport.AppendLine("Model:\t\t\t" + model);
                                asciiReport.AppendLine("Printer IP:\t\t" + ip);
                                asciiReport.AppendLine("Dealer:\t\t" + dealerName);
                                asciiReport.AppendLine("Service:\t\t" + service);
                                asciiReport.AppendLine();
                                asciiReport.AppendLine("------------------------------------------------------------------------------------------------------------------------");
                                asciiReport.AppendLine("DATE\t\tTIME\t\tUSER\t\tFILENAME\t\tPAGES\t\tDESTINATION\t\t" + units);
                                asciiReport.AppendLine("------------------------------------------------------------------------------------------------------------------------");
                            }
                            // The printed date comes from DATE and the time of day from TIME; both
                            // must hold DateTime values.
                            DateTime day = (DateTime)r["DATE"];
                            DateTime time = (DateTime)r["TIME"];
                            // Unboxing into the enum requires DESTINATION to hold Int32 values;
                            // any other stored type throws InvalidCastException.
                            scanDestination dest = (scanDestination)r["DESTINATION"];
                            //Truncate or pad to column width
                            if (r["USER"].ToString().Length > 15)
                            {
                                r["USER"] = r["USER"].ToString().Remove(15);
                            }
                            else
                            {
                                r["USER"] = r["USER"].ToString().PadRight(15);
                            }
                            // Filenames get a wider, 23-character column.
                            if (r["FILENAME"].ToString().Length > 23)
                            {
                                r["FILENAME"] = r["FILENAME"].ToString().Remove(23);
                            }
                            else
                            {
                                r["FILENAME"] = r["FILENAME"].ToString().PadRight(23);
                            }
                            asciiReport.AppendLine(day.ToString("d") + "\t" + time.ToString("h:mm tt", System.Globalization.CultureInfo.InvariantCulture) + " \t" + r["USER"] + "\t" + r["FILENAME"] + "\t" + r["PAGECOUNT"] +
                                "\t\t" + dest + "\t\t\t" + Math.Round((Double)r["AREA"], 2).ToString("F2"));
                            currentProject = r["PROJECT"].ToString();
                            projectArea += (double)r["AREA"];
                            // PAGECOUNT must be stored as Int64 and AREA as Double for these
                            // unboxing casts.
                            projectPages += (long)r["PAGECOUNT"];
                            totalArea += (double)r["AREA"];
                            totalPages += (long)r["PAGECOUNT"];

                        }
                        asciiReport.AppendLine("------------------------------------------------------------------------------------------------------------------------");
                        asciiReport.AppendLine("Total:\t\t\t\t\t\t\t\t\t" + projectPages + "\t\t\t\t\t" + Math.Round(projectArea, 2).ToString("F2"));
                        asciiReport.AppendLine();
                        asciiReport.AppendLine();
                        asciiReport.AppendLine("************************************************************************************************************************");
                        asciiReport.AppendLine();
                        asciiReport.AppendLine();
                        asciiReport.AppendLine("#----------------------------------------------------------------------------------------------------------------------#");
                        // Combined Totals cover all projects in range: total pages and total area.
                        asciiReport.AppendLine("Combined Totals:\t\t\t\t\t\t\t" + totalPages + "\t\t\t\t\t" + Math.Round(totalArea, 2).ToString("F2"));
                        asciiReport.AppendLine("#----------------------------------------------------------------------------------------------------------------------#");
                        return asciiReport;
                    }
                case 2:
                    {
                        // The first row in range supplies the starting readings and the last row
                        // the closing ones; the totals are their differences, not sums over rows.
                        long meterA = 0;
                        long meterB= 0;
                        long meterLinear = 0;
                        long newMeterA = 0;
                        long newMeterB = 0;
                        long newMeterLinear = 0;
                        bool first = true;

                        // Ascending time order makes the first selected row the earliest reading
                        // and the last row the latest.
                        dv.Sort = "DATETIME ASC";

                        logFileDataTable = dv.ToTable();
                        asciiReport.AppendLine("REPORT TYPE:\t\tMeter Report");
                        asciiReport.AppendLine();
                        asciiReport.AppendLine();

                        asciiReport.AppendLine("Starting Date:\t\t" + startDate.ToShortDateString());
                        asciiReport.AppendLine("Ending Date:\t\t" + endDate.ToShortDateString());

                        asciiReport.AppendLine("Serial #:\t\t" + serialNumber);
                        asciiReport.AppendLine("Model:\t\t\t" + model);
                        asciiReport.AppendLine("Printer IP:\t\t" + ip);
                        asciiReport.AppendLine("Dealer:\t\t" + dealerName);
                        asciiReport.AppendLine("Service:\t\t" + service);
                        asciiReport.AppendLine();
                        asciiReport.AppendLine("------------------------------------------------------------------------------------------------------------------------");
                        asciiReport.AppendLine("DATE\t\tMETER A\t\t\t\tMETER B\t\t\t\tTOTAL RUN");
                        asciiReport.AppendLine("------------------------------------------------------------------------------------------------------------------------");
                        

                        // No project filter here; the same window, up to midnight after endDate,
                        // applies.
                        foreach (DataRow r in logFileDataTable.Select("[DATETIME] >= " + string.Format("#{0}#", startDate.ToString("d", enUSCulture)) + " AND [DATETIME] <= " + string.Format("#{0}#", endDate.AddDays(1.00).ToString("d", enUSCulture))))
                        {
                           
                            if(first)
                            {
                                // The baseline is read from columns 1, 3 and 5 by position, while
                                // the closing values are read by name, so the totals compare like
                                // with like only when those positions hold METERA, METERB and
                                // TOTALRUN.
                                meterA = (long)r[1];
                                meterB = (long)r[3];
                                meterLinear = (long)r[5];

                                first = false;
                                
                            }
                            //Truncate or pad to column width
                            if (r["METERAUNIT"].ToString().Length > 25)
                            {
                                r["METERAUNIT"] = r["METERAUNIT"].ToString().Remove(25);
                            }
                            else
                            {
                                // Unit text is fit to 25 characters so the METER B column starts
                                // at the same tab stop.
                                r["METERAUNIT"] = r["METERAUNIT"].ToString().PadRight(25);
                            }
                            if (r["METERBUNIT"].ToString().Length > 25)
                            {
                                r["METERBUNIT"] = r["METERBUNIT"].ToString().Remove(25);
                            }
                            else
                            {
                                r["METERBUNIT"] = r["METERBUNIT"].ToString().PadRight(25);
                            }
                         
                            DateTime time = (DateTime)r["DATETIME"];
                            // Each reading prints as a value plus its unit text; TOTALRUN is
                            // printed as stored, without the conversion applied to the total.
                            asciiReport.AppendLine(time.ToString("d") + "\t" + r["METERA"] + " " + r["METERAUNIT"] + "\t" + r["METERB"] + " " + r["METERBUNIT"] +
                                "\t\t" + r["TOTALRUN"]);
                           
                            // Overwritten on every row, so after the loop these hold the latest
                            // reading in range.
                            newMeterA = (long)r["METERA"];
                            newMeterB = (long)r["METERB"];
                            newMeterLinear = (long)r["TOTALRUN"];


                        }
                        asciiReport.AppendLine("------------------------------------------------------------------------------------------------------------------------");
                        // For example, a first METERA of 1000 and a last of 1250 print 250; with
                        // no rows in range, every value stays 0, and so does every total.
                        asciiReport.AppendLine("Total:\t\t" + (newMeterA - meterA).ToString() + "\t\t\t\t" + (newMeterB - meterB).ToString() + "\t\t\t\t");
                        asciiReport.Append("\t\t\t\t\t\t\t\t\t\t\t\t");
                       
                        // The difference is shown in metres when UseMetric is set; otherwise it is
                        // multiplied by 3.28083989501 feet per metre and rounded to a whole
                        // number, so 100 gives 328 LINEAR FT. Append leaves the text without a
                        // final line break.
                        asciiReport.Append(Properties.Settings.Default.UseMetric ? (newMeterLinear - meterLinear).ToString() + " LINEAR M." : Math.Round(((newMeterLinear - meterLinear) * 3.28083989501)) + " LINEAR FT.");
                        return asciiReport;
                    }
               
                default:
                    // Callers must handle null for an unknown report type; the builder has already
                    // been cleared by this point.
                    return null;
            }

        }
    }
}
