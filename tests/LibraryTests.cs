/*
 * Exercises the helper library through its public static helpers and a few forms, checking each
 * result against fixed expected values. Most tests are plain calls. The form tests run the form on
 * a second thread or in a child process, then poll for it or marshal a call to read what it shows.
 * File-based tests take their paths from a Workspace indexer inside a using block, which keeps
 * those files scoped to one test. Expectations such as "3,5" and dotted day-month-year dates
 * depend on the German culture that the constructor puts on the thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using MySql.Data.Types;
using ZallaFen;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The helpers of the utility library as its callers use them.
    /// </summary>
    public class LibraryTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each one.
        /// </summary>
        public LibraryTests()
        {
            // Under de-DE the decimal separator is a comma, so "3,5" reads as 3.5 in ParamString
            // and CSqlVal and dotted dates parse. Under another culture those assertions would
            // fail.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        }

        [Fact]
        public void WaitFormIsDrivenFromAnotherThreadAndCloses()
        {
            // Written by the worker thread and read only after Join, which orders the write before
            // the read.
            string sShown = null;
            Thread t = new Thread(() =>
            {
                // The wait form is started and updated from this worker thread, not the test
                // thread.
                WaitForm.ShowWaitForm("Titel", "Schritt 1");
                WaitForm.SetStatus("Schritt 2");
                // Gives the form time to appear and take the second status before it is read;
                // without the pause the read could race the update.
                Thread.Sleep(300);
                WaitForm frm = WaitForm.GetWaitForm();
                // Invoke runs the read on the thread that owns the form's handle, where controls
                // may be touched. The result joins the title and the first label, e.g.
                // "Titel|Schritt 2".
                sShown = (string)frm.Invoke(new Func<string>(() => frm.Text + "|" + Ui.All(frm).OfType<Label>().First().Text));
                // Closing here lets the test check afterwards that no wait form is left.
                WaitForm.CloseForm();
            });
            t.Start();
            // The timeout turns a hang while showing or closing the form into a failure instead of
            // a stuck run.
            Assert.True(t.Join(20000));
            Assert.Equal("Titel|Schritt 2", sShown);
            Assert.Null(WaitForm.GetWaitForm());
        }

        [Fact]
        public void WithoutADisplayTheWaitFormIsLeftOutAndThePdfWorkIsDone()
        {
            using (Workspace ws = new Workspace())
            {
                // The two inputs are made with one and two pages, so the merged file checked at
                // the end should have 1 + 2 = 3 pages.
                Pdfs.Make(ws["a.pdf"], 1);
                Pdfs.Make(ws["b.pdf"], 2);
                // A blank 40 x 30 PNG; the example program must report exactly this size.
                new Bitmap(40, 30).Save(ws["bild.png"], System.Drawing.Imaging.ImageFormat.Png);
                // The example runs in its own mono process, so its environment can lack a display
                // without affecting the test process. Each name=value argument gives one input or
                // output path.
                ProcessStartInfo psi = new ProcessStartInfo("mono", string.Format("\"{0}\" Pdf1={1} Pdf2={2} Merged={3} Image={4} ImagePdf={5}",
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PdfHelperExample.exe"), ws["a.pdf"], ws["b.pdf"], ws["ab.pdf"], ws["bild.png"], ws["bild.pdf"]))
                { UseShellExecute = false, RedirectStandardOutput = true };
                // Without DISPLAY the child process finds no X server, which is the case under
                // test.
                psi.EnvironmentVariables.Remove("DISPLAY");
                using (Process prcExample = Process.Start(psi))
                {
                    // Waits at most 30 seconds. A hung process is killed so it does not outlive
                    // the test, and the assertion below then fails.
                    bool bEnded = prcExample.WaitForExit(30000);
                    if (!bEnded)
                        prcExample.Kill();
                    Assert.True(bEnded);
                    Assert.Contains("Bild gelesen: 40 x 30", prcExample.StandardOutput.ReadToEnd());
                }
                // The merge must still have happened although no wait form could be shown.
                Assert.Equal(3, Pdfs.Pages(ws["ab.pdf"]));
            }
        }

        /// <summary>
        /// Builds a table named T whose Name values contain a line break and whose Nr values start
        /// with a zero, the two cases the CSV export must handle. Row 1 is (1, "Zeile" + newline +
        /// "1", "01").
        /// </summary>
        private static DataTable Rows(int iCount)
        {
            DataTable dt = new DataTable("T");
            dt.Columns.Add("ID", typeof(int));
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Nr", typeof(string));
            for (int i = 1; i <= iCount; i++)
                dt.Rows.Add(i, "Zeile" + Environment.NewLine + i, "0" + i);
            return dt;
        }

        [Fact]
        public void ExportToCsvOfManyRowsShowsProgressAndWritesAllRows()
        {
            using (Workspace ws = new Workspace())
            {
                // Shared with the watcher thread. bProgress is set when a visible progress form is
                // found, and bDone is set when the export has returned.
                bool bProgress = false, bDone = false;
                string sStatus = null;
                // Polls on a separate thread because ExportToCSV blocks the test thread until it
                // finishes.
                Thread tWatch = new Thread(() =>
                {
                    // Stops as soon as either flag is set, so the loop ends even if no progress
                    // form ever becomes visible.
                    while (!bDone && !bProgress)
                        try
                        {
                            // Takes the first visible progress form; a hidden one in OpenForms is
                            // passed over.
                            ProgressForm frm = Application.OpenForms.OfType<ProgressForm>().FirstOrDefault(f => f.Visible);
                            if (frm != null)
                            {
                                // Every step's text, so the last one that was shown is known.
                                frm.Controls.OfType<Label>().First().TextChanged += (s, e) => sStatus = ((Label)s).Text;
                                // From here on the handler records each status text, so sStatus
                                // ends up holding the last one shown.
                                bProgress = true;
                            }
                        }
                        catch (InvalidOperationException) { }
                });
                tWatch.Start();
                Routines.ExportToCSV(ws["daten.csv"], Rows(300));
                // Set only after the export returns, which ends the watcher loop if it never found
                // a form.
                bDone = true;
                tWatch.Join();
                Assert.True(bProgress);
                // The final status must name the last row, showing that progress reached the end.
                Assert.Equal("Zeile 300 von 300", sStatus);
                string[] lines = File.ReadAllLines(ws["daten.csv"], System.Text.Encoding.Default);
                // 300 rows plus one header line. A line break left inside a name would add extra
                // lines.
                Assert.Equal(301, lines.Length);
                // The ID column is headed "EntryID" in the export.
                Assert.Equal("EntryID;Name;Nr", lines[0]);
                // The name's line break becomes a space, and "01" is written as ="01", a form that
                // spreadsheet programs keep as text with its leading zero.
                Assert.Equal("1;Zeile 1;=\"01\"", lines[1]);
                // The progress form must be gone once the export has returned.
                Assert.Empty(Application.OpenForms.OfType<ProgressForm>());
            }
        }

        [Fact]
        public void TransformMySqlTableTurnsMySqlDatesIntoDatesInTheirPlaces()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("A", typeof(int));
            dt.Columns.Add("Datum", typeof(MySqlDateTime));
            dt.Columns.Add("B", typeof(string));
            dt.Rows.Add(1, new MySqlDateTime(2024, 3, 31, 12, 30, 0, 0), "x");
            dt.Rows.Add(2, DBNull.Value, "y");
            // The date column sits between two others, so the test also checks that the converted
            // column keeps its position.
            DataTable result = SDTableHelper.Transform_MySqlTable(dt, true);
            Assert.Equal(new[] { "A", "Datum", "B" }, result.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(typeof(DateTime), result.Columns["Datum"].DataType);
            Assert.Equal(new DateTime(2024, 3, 31, 12, 30, 0), result.Rows[0]["Datum"]);
            // DBNull passes through the conversion unchanged.
            Assert.Equal(DBNull.Value, result.Rows[1]["Datum"]);
            // The source still has its MySqlDateTime column, so Transform_MySqlTable builds a new
            // table instead of changing dt.
            Assert.Equal(typeof(MySqlDateTime), dt.Columns["Datum"].DataType);
        }

        [Fact]
        public void ParamStringFillsADataRowByTheColumnsTypes()
        {
            // Pipe-separated name=value pairs; "Unbekannt" has no matching column in the table
            // below.
            ParamString ps = new ParamString("Name=Huber|Menge=12|Preis=3,5|Aktiv=ja|Unbekannt=1");
            // SetValue on an existing name replaces the value in place. On a new name, as in the
            // next line, it appends the pair at the end.
            ps.SetValue("Menge", 7);
            ps.SetValue("Datum", "31.03.2024");
            Assert.Equal("Name=Huber|Menge=7|Preis=3,5|Aktiv=ja|Unbekannt=1|Datum=31.03.2024", ps.String);
            // A missing name yields the default passed in.
            Assert.Equal("-", ps.GetValue("Fehlt", "-"));
            DataTable dt = new DataTable();
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Menge", typeof(int));
            dt.Columns.Add("Preis", typeof(double));
            dt.Columns.Add("Aktiv", typeof(bool));
            dt.Columns.Add("Datum", typeof(DateTime));
            DataRow dr = dt.NewRow();
            // ToDataRow converts each value to its column's type: "ja" becomes true, "3,5" becomes
            // 3.5 under de-DE, and the dotted date becomes midnight. "Unbekannt" has no column and
            // is skipped.
            ParamString.ToDataRow(ps, ref dr);
            Assert.Equal(new object[] { "Huber", 7, 3.5, true, new DateTime(2024, 3, 31) }, dr.ItemArray);
            // FromDataRow writes the row back in column order. The expected string is therefore
            // ps.String without Unbekannt, with True for "ja" and with 00:00:00 appended to the
            // date.
            Assert.Equal(ps.String.Replace("|Unbekannt=1", "").Replace("=ja", "=True").Replace("31.03.2024", "31.03.2024 00:00:00"), ParamString.FromDataRow(dr).String);
        }

        [Fact]
        public void DataHandlerConvertsByTypeCode()
        {
            Assert.Equal(12, DataHandler.CVal("12", DataTypes.enuSDTypeCodes.TypeInt32));
            Assert.Equal("ABC", DataHandler.CVal("abc", DataTypes.enuSDTypeCodes.TypeUcaseString));
            // A boolean true converted to the unsigned 64-bit code gives 1.
            Assert.Equal(1, DataHandler.CVal(true, DataTypes.enuSDTypeCodes.TypeUInt64));
            Assert.Equal(DataTypes.enuSDTypeCodes.TypeDate, DataHandler.CSystem2SDType(FormatType.DateTime));
            Assert.Equal(DataTypes.enuSDTypeCodes.TypeDecimal, DataHandler.CSystem2SDType(FormatType.Numeric));
            Assert.Equal(DataTypes.enuSDTypeCodes.TypeInt64, DataHandler.CSystem2SDType(typeof(long)));
            Assert.True(DataHandler.IsNumericType(typeof(double)) && DataHandler.IsNumericType(typeof(long)));
            Assert.Equal(new[] { true, false, false }, new[] { DataHandler.IsInteger("12"), DataHandler.IsInteger("abc"), DataHandler.IsLong("abc") });
            // Converting a type code to its integer and back returns the same code.
            Assert.Equal(DataTypes.enuSDTypeCodes.TypeInt16, DataHandler.CInt2SDType(DataHandler.CSDType2Int(DataTypes.enuSDTypeCodes.TypeInt16)));
            // Single quotes inside a string literal are doubled.
            Assert.Equal("'O''Brien'", DataHandler.CSqlVal("O'Brien", DataTypes.enuSDTypeCodes.TypeString));
            // For MySQL backslashes are doubled as well, while for MSSQL they stay single.
            Assert.Equal(@"'C:\\Daten\\x'", DataHandler.CSqlVal(@"C:\Daten\x", DataTypes.enuSDTypeCodes.TypeString, DataHandler.SupportedDatabases.MySQL));
            Assert.Equal(@"'C:\Daten\x'", DataHandler.CSqlVal(@"C:\Daten\x", DataTypes.enuSDTypeCodes.TypeString, DataHandler.SupportedDatabases.MSSQL));
            // "ja" converted as a boolean yields -1.
            Assert.Equal(-1, DataHandler.CSqlVal("ja", DataTypes.enuSDTypeCodes.TypeBoolean));
            // MySQL gets a quoted year-first date, while Access gets a month-first date between #
            // signs.
            Assert.Equal("'2024-03-31'", DataHandler.CSqlVal(new DateTime(2024, 3, 31), DataTypes.enuSDTypeCodes.TypeDate, DataHandler.SupportedDatabases.MySQL));
            Assert.Equal("#03/31/2024#", DataHandler.CSqlVal(new DateTime(2024, 3, 31), DataTypes.enuSDTypeCodes.TypeDate, DataHandler.SupportedDatabases.Access));
            // The German decimal comma becomes a dot in the SQL literal.
            Assert.Equal("3.5", DataHandler.CSqlVal("3,5", DataTypes.enuSDTypeCodes.TypeDouble));
            Assert.Equal(@"'C:\\Daten\\'", DataHandler.CSqlString(@"C:\Daten\", DataHandler.SupportedDatabases.MySQL));
            // Text that is not a date yields the SQL literal null instead of an exception.
            Assert.Equal("null", DataHandler.CSqlVal("kein Datum", DataTypes.enuSDTypeCodes.TypeDateTime));
            // In a qualified name only the field part is quoted.
            Assert.Equal("t.`Feld`", DataHandler.EscapeSqlField("t.Feld", DataHandler.SupportedDatabases.MySQL));
            Assert.Equal("[Feld]", DataHandler.EscapeSqlField("Feld", DataHandler.SupportedDatabases.MSSQL));
            Assert.Equal("CASE WHEN f IS NULL THEN g ELSE f END", DataHandler.IsNullCondition("f", "g", DataHandler.SupportedDatabases.PostgreSQL));
            // The one-argument overload uses '' as the fallback value.
            Assert.Equal("NVL(f, '')", DataHandler.IsNullCondition("f", DataHandler.SupportedDatabases.Oracle));
            Assert.Equal("CAST(f AS TEXT) ~ '(^[0-9]+$)'", DataHandler.IsNumericCondition("f", DataHandler.SupportedDatabases.PostgreSQL));
            // IsDateTime accepts a date only when it has a time part.
            Assert.Equal(new[] { true, false }, new[] { DataHandler.IsDateTime("31.03.2024 12:30:00"), DataHandler.IsDateTime("31.03.2024") });
        }

        [Fact]
        public void DataHandlerChecksValuesWithTheLibrarysMessages()
        {
            // A length of 3 lies within the range 1 to 5, so the check returns true.
            Assert.True(DataHandler.CheckValue("abc", DataTypes.enuSDTypeCodes.TypeString, 1, 5, ExHandler.enuExHandling.ExThrow, "Name"));
            // With ExThrow a value that is too long raises a plain Exception whose message starts
            // with the German text and a line break.
            Assert.StartsWith("Wert ist zu lang: Name (höchstens 5 Zeichen)" + Environment.NewLine,
                Assert.Throws<Exception>(() => DataHandler.CheckValue("abcdef", DataTypes.enuSDTypeCodes.TypeString, 1, 5, ExHandler.enuExHandling.ExThrow, "Name")).Message);
            Assert.StartsWith("Pflichtfeld: Name", Assert.Throws<Exception>(() => DataHandler.IsBetween("", DataTypes.enuSDTypeCodes.TypeString, 1, null, ExHandler.enuExHandling.ExThrow, "Name")).Message);
            // The message names both the field and the rejected value, as "Menge=x".
            Assert.StartsWith("Wert ist nicht numerisch: Menge=x", Assert.Throws<Exception>(() => DataHandler.IsBetween("x", DataTypes.enuSDTypeCodes.TypeInt32, 1, 9, ExHandler.enuExHandling.ExThrow, "Menge")).Message);
            // With ExIgnore an out-of-range value returns false instead of throwing.
            Assert.False(DataHandler.IsBetween(10, DataTypes.enuSDTypeCodes.TypeInt32, 1, 9, ExHandler.enuExHandling.ExIgnore, "Menge"));
            // Month 13 makes the text an invalid date.
            Assert.False(DataHandler.IsBetween("32.13.2024", DataTypes.enuSDTypeCodes.TypeDate, null, null, ExHandler.enuExHandling.ExIgnore));
            // An empty value passes for the OrNull date type, even with ExThrow.
            Assert.True(DataHandler.IsBetween("", DataTypes.enuSDTypeCodes.TypeDateOrNull, null, null, ExHandler.enuExHandling.ExThrow));
            // Week 53 is accepted for a year that has 53 weeks, and week 54 is rejected.
            Assert.True(DataHandler.CheckWeek(2020, 53, ExHandler.enuExHandling.ExThrow, "KW"));
            Assert.False(DataHandler.CheckWeek(2020, 54, ExHandler.enuExHandling.ExIgnore, "KW"));
            Assert.True(DataHandler.CheckMailAdress("max.muster@firma.example", ExHandler.enuExHandling.ExThrow, "Mail"));
            // The whole message, including its trailing line break, is compared, hence Equal
            // instead of StartsWith.
            Assert.Equal("Falsches Email-Format in Feld Mail" + Environment.NewLine,
                Assert.Throws<Exception>(() => DataHandler.CheckMailAdress("max.muster", ExHandler.enuExHandling.ExThrow, "Mail")).Message);
            // GetMD5Hash returns uppercase bytes joined by dashes. IsValidMD5 accepts the plain
            // lowercase 32-digit hex form.
            Assert.Equal("90-01-50-98-3C-D2-4F-B0-D6-96-3F-7D-28-E1-7F-72", DataHandler.GetMD5Hash("abc"));
            Assert.True(DataHandler.IsValidMD5("900150983cd24fb0d6963f7d28e17f72"));
        }

        [Fact]
        public void RoutinesCalculatePricesWithCompoundedRebates()
        {
            // Rebates compound: 100 less 10 % is 90, and 90 less 5 % is 85.5, so the rebate is
            // -14.5 and the net price 85.5. The trailing 6 is the number of decimal places
            // compared.
            Assert.Equal(-14.5, Routines.CalcRebat(100, 10, 5), 6);
            Assert.Equal(85.5, Routines.CalcNetPrice(100, 10, 5), 6);
            // A negative percentage yields a rebate with a negative sign, here -10 on 100.
            Assert.Equal(-10, Routines.CalcRebat(100, -10), 6);
            Assert.Equal(0, Routines.CalcRebat(0, 10, 5));
            // CalcBasePrice reverses the rebate: 90 / 0.9 = 100. Reversing the compounded net
            // price also gives 100 again.
            Assert.Equal(100, Routines.CalcBasePrice(90, 10), 6);
            Assert.Equal(100, Routines.CalcBasePrice(Routines.CalcNetPrice(100, 10, 5), 10, 5), 6);
            // CalcPiecePrice undoes CalcLinePrice with the same arguments and returns the piece
            // price of 30 for 2 pieces.
            Assert.Equal(30, Routines.CalcPiecePrice(2, Routines.CalcLinePrice(2, 30, 10, 5, 100), 10, 5, 100), 6);
            Assert.Equal(130, Routines.CalcDiscountSupplement(200, 10, 50), 6);
            // 200 plus 10 % is 220.
            Assert.Equal(220, Routines.CalcPrice(200, 10), 6);
            // The trailing 5 rounds up, so 2.345 gives 2.35.
            Assert.Equal(2.35, Routines.RoundCommercial(2.345, 2), 6);
        }

        [Fact]
        public void RoutinesHandlePathsArgumentsAndCsvLines()
        {
            // A backslash is added only when missing, and an empty path stays empty.
            Assert.Equal(@"C:\Daten\", Routines.AddSlashToPath(@"C:\Daten"));
            Assert.Equal(@"C:\Daten\", Routines.AddSlashToPath(@"C:\Daten\"));
            Assert.Equal("", Routines.AddSlashToPath(""));
            // With true the extension is kept; by default it is dropped.
            Assert.Equal("bericht.pdf", Routines.FileName("/tmp/bericht.pdf", true));
            Assert.Equal("bericht", Routines.FileName("/tmp/bericht.pdf"));
            Assert.Equal("pdf", Routines.FileExtension("/tmp/bericht.pdf"));
            string[] args = { "idx=9", "ID=\"Wert mit Leerzeichen\"", "Id=2" };
            // The lookup ignores case and skips "idx", whose name only starts with "id". It
            // returns the first match instead of "Id=2" and strips the double quotes.
            Assert.Equal("Wert mit Leerzeichen", Routines.ValueFromArgs(args, "id"));
            // A name not found yields "".
            Assert.Equal("", Routines.ValueFromArgs(args, "File"));
            // Semicolons split the fields. Double quotes group a field containing a semicolon and
            // are removed, while single quotes stay. An empty field is kept as "", and a trailing
            // semicolon adds no field.
            Assert.Equal(new[] { "a", "b;c", "'d'", "", "e" }, Routines.ParseCSV("a;\"b;c\";'d';;e;"));
            // A closing double quote followed by more text in the same field raises an exception.
            Assert.Throws<Exception>(() => Routines.ParseCSV("\"a\"b;c"));
            using (Ui ui = new Ui(Ui.Click("Cancel")))
            {
                // FileSaveDialog is expected to return an empty string in this run.
                Assert.Equal("", Routines.FileSaveDialog("PDF (*.pdf)|*.pdf", "bericht.pdf"));
            }
            using (Workspace ws = new Workspace())
            {
                File.WriteAllText(ws["a.txt"], "1");
                // Because a.txt exists, GetUniqueFilePath inserts "_1" before the extension.
                Assert.Equal(ws["a_1.txt"], Routines.GetUniqueFilePath(ws["a.txt"]));
                Assert.True(Routines.FileDelete(ws["a.txt"]));
                Assert.False(File.Exists(ws["a.txt"]));
                DataTable dt = new DataTable();
                dt.Columns.Add("A");
                dt.Columns.Add("B");
                dt.Rows.Add("x;y", "z");
                // A value holding a semicolon must be quoted by the export, so that ParseCSV reads
                // it back as one field.
                Routines.ExportToCSV(ws["a.csv"], dt);
                Assert.Equal(new[] { "x;y", "z" }, Routines.ParseCSV(File.ReadAllLines(ws["a.csv"])[1]));
            }
        }

        [Fact]
        public void RoutinesPrepareMailsAndConvertRtf()
        {
            // The meta tag lists content before http-equiv, the title is empty, and the same file
            // image appears twice.
            string sHtml = "<html><head><meta content=\"text/html; charset=utf-8\" http-equiv=\"Content-Type\" /><title></title></head>\r\n<body><img src=\"file:///C:/Bilder/Logo%20neu.png\" /><img src=\"file:///C:/Bilder/Logo%20neu.png\" /></body></html>";
            string sMail = Routines.PrepareHTMLForEmail(sHtml);
            // PrepareHTMLForEmail rewrites the meta tag with http-equiv first and fills in the
            // title.
            Assert.Contains("<head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /><title>ZenlaVik Mail</title></head>", sMail);
            // Splitting on the cid reference and subtracting one counts its occurrences. Both img
            // tags of the same file share content id image1.png.
            Assert.Equal(2, sMail.Split(new[] { "src=\"cid:image1.png\"" }, StringSplitOptions.None).Length - 1);
            // The shared image is listed only once as an inline attachment.
            Assert.Equal(new List<string> { "image1.png" }, Routines.GetInlineAttachments(sMail));
            ParamString psAttachment = new ParamString("ContentId=image1.png|Path=C:\\Bilder\\Logo neu.png");
            // The content id is mapped back to a file URL through the attachment's ContentId and
            // Path, with forward slashes and %20 for the space.
            Assert.Contains("src=\"file:///C:/Bilder/Logo%20neu.png\"", Routines.PrepareEmailForTXTextcontrol(sMail, new List<ParamString> { psAttachment }));
            // The head is dropped, so the body follows the html tag after a line break.
            Assert.StartsWith("<html>" + Environment.NewLine + "<body>", Routines.PrepareHTMLForThunderbird(sHtml));
            Assert.True(Routines.IsHtmlMail(sHtml));
            // Only the head element is removed; the line break before it stays.
            Assert.Equal("<html>\r\n<body></body></html>", Routines.RemoveHeadTagFromHtml("<html>\r\n<head><title>x</title></head><body></body></html>"));
            string sRtf = Routines.ConvertPlainTextToRTF("Hallo Welt");
            Assert.True(Routines.IsRTFMail(sRtf));
            // Plain text survives the RTF round trip apart from trailing whitespace, which is
            // trimmed before comparing.
            Assert.Equal("Hallo Welt", Routines.ConvertRTFToPlainText(sRtf).TrimEnd());
        }

        [Fact]
        public void ExecuteSqlRunsOnARealConnection()
        {
            // The in-memory database lives only as long as this connection, so nothing outlives
            // the test.
            using (var con = new Mono.Data.Sqlite.SqliteConnection("Data Source=:memory:"))
            {
                con.Open();
                Routines.ExecuteSQL("CREATE TABLE t (name TEXT)", con);
                // The literal from CSqlVal, with its doubled quote, must also be valid SQL for
                // SQLite; the stored value comes back with a single quote.
                Routines.ExecuteSQL("INSERT INTO t VALUES (" + DataHandler.CSqlVal("O'Brien", DataTypes.enuSDTypeCodes.TypeString) + ")", con);
                IDbCommand cmd = con.CreateCommand();
                cmd.CommandText = "SELECT name FROM t";
                Assert.Equal("O'Brien", cmd.ExecuteScalar());
            }
        }

        [Fact]
        public void StringUtilitiesWorkOnTexts()
        {
            Assert.Equal("abcde", StringUtilities.Truncate("abcdefgh", 5));
            Assert.Equal("abc", StringUtilities.Truncate("abc", 5));
            Assert.Equal("a.b-c", StringUtilities.ReplaceLast("a.b.c", ".", "-"));
            Assert.Equal("a.x.b", StringUtilities.ReplaceFirst("a.b.b", "b", "x"));
            // With true the padding goes after the text, up to length 5.
            Assert.Equal("abc##", StringUtilities.PadLeft("abc", "##", 5, true));
            Assert.Equal("cba", StringUtilities.Reverse("abc"));
            Assert.Equal("Hallo", StringUtilities.UppercaseFirst("hallo"));
            Assert.Equal("12", StringUtilities.RemoveNonNumeric("a1b2"));
            Assert.Equal("Grüße", StringUtilities.Base64StringDecode(StringUtilities.Base64StringEncode("Grüße")));
            // Parentheses and $ in the pattern and the replacement are taken literally, not as
            // regular-expression syntax, and the match ignores case.
            Assert.Equal("Preis x$1", StringUtilities.CaseInsenstiveReplace("Preis (netto) $5", "(NETTO) $5", "x$1"));
            Assert.Equal("ab-c.d", StringUtilities.ReplaceFirst("ab.c.d", '.', '-'));
            // The char and string overloads both replace only the first dot.
            Assert.Equal("ab-c.d", StringUtilities.ReplaceFirst("ab.c.d", ".", "-"));
            Assert.Equal("\"\"", StringUtilities.AddDoubleQuotes(""));
            Assert.True(StringUtilities.VerifyMD5String("abc", StringUtilities.MD5String("abc")));
            Assert.Equal("fett", StringUtilities.StripTags("<b>fett</b>"));
            // A list turned into CSV with false and read back with ListFromCSV gives the same
            // items.
            Assert.Equal(new[] { "a", "b", "c" }, StringUtilities.ListFromCSV(StringUtilities.ToCSV(new[] { "a", "b", "c" }, false)));
            Assert.Equal(2, StringUtilities.CountChars("a;b;c", ';'));
            // The marked part is removed together with both markers.
            Assert.Equal("ab", StringUtilities.RemovePartString("a<!--x-->b", "<!--", "-->"));
            // Breaks at spaces so that no line exceeds 10 characters, keeping the space before
            // each break.
            Assert.Equal("aaaa bbbb " + Environment.NewLine + "cccc dddd " + Environment.NewLine + "eeee", StringUtilities.WordWrap("aaaa bbbb cccc dddd eeee", 10));
            Assert.Equal("A-b", StringUtilities.CaseInsenstiveReplace("A.b", '.', '-'));
        }

        [Fact]
        public void SDTableHelperSelectsGroupsJoinsAndSums()
        {
            DataTable dt = new DataTable("Pos");
            dt.Columns.Add("Kunde", typeof(string));
            dt.Columns.Add("Betrag", typeof(double));
            dt.Rows.Add("B", 10.0);
            dt.Rows.Add("A", 5.0);
            dt.Rows.Add("B", 2.5);
            // 10 + 5 + 2.5 = 17.5 in total; the filter on B leaves 10 + 2.5 = 12.5.
            Assert.Equal(17.5, SDTableHelper.DataTable_SumColumn(dt, "Betrag"));
            Assert.Equal(12.5, SDTableHelper.DataTable_SumColumn(dt, "Betrag", "Kunde = 'B'"));
            // The distinct values come back sorted ascending.
            Assert.Equal(new[] { "A", "B" }, SDTableHelper.SelectDistinct(dt, "Kunde").Rows.Cast<DataRow>().Select(r => (string)r[0]));
            // String values are quoted and integers are left bare. A leading space lets the result
            // follow a column name.
            Assert.Equal(" IN ('A','B')", SDTableHelper.SqlInString(dt, "Kunde"));
            Assert.Equal(" IN (1,2)", SDTableHelper.SqlInString(new List<int> { 1, 2 }));
            Assert.Equal(2, SDTableHelper.SelectTop(dt, 2).Rows.Count);
            // Rows are filtered first, then sorted ascending by Betrag.
            Assert.Equal(new[] { 2.5, 10.0 }, SDTableHelper.Select(dt, "Kunde = 'B'", "Betrag").Rows.Cast<DataRow>().Select(r => (double)r["Betrag"]));
            // Summing Betrag per Kunde gives B a total of 10 + 2.5 = 12.5.
            DataTable grouped = SDTableHelper.GroupBy(dt, new[] { "Betrag" }, new[] { "Sum" }, new[] { typeof(double) }, new[] { "Kunde" });
            Assert.Equal(12.5, grouped.Select("Kunde = 'B'")[0]["Betrag"]);
            DataTable dtOhneKunde = dt.Copy();
            dtOhneKunde.Rows.Add(null, 4.0);
            // A row whose key is null forms its own group instead of being dropped.
            Assert.Equal(4.0, SDTableHelper.GroupBy(dtOhneKunde, new[] { "Betrag" }, new[] { "Sum" }, new[] { typeof(double) }, new[] { "Kunde" }).Select("Kunde IS NULL")[0]["Betrag"]);
            DataTable kunden = new DataTable("Kunden");
            kunden.Columns.Add("Kunde", typeof(string));
            kunden.Columns.Add("Ort", typeof(string));
            kunden.Rows.Add("B", "Wien");
            // The inner join keeps the two B rows, and the left join keeps all three rows of dt.
            Assert.Equal(2, SDTableHelper.InnerJoin(dt, kunden, "Kunde", "Kunde").Rows.Count);
            Assert.Equal(3, SDTableHelper.LeftJoin(dt, kunden, dt.Columns["Kunde"], kunden.Columns["Kunde"]).Rows.Count);
            Assert.True(SDTableHelper.TablesCompare(dt, dt.Copy(), true));
            // The same rows in a different order count as different, so TablesCompare compares row
            // by row in order.
            Assert.False(SDTableHelper.TablesCompare(dt, SDTableHelper.OrderBy(dt, "Kunde"), true));
        }

        [Fact]
        public void DateTimeUtilitiesKnowEasterHolidaysAndWorkDays()
        {
            Assert.Equal(new DateTime(2024, 3, 31), DateTimeUtilities.GetEastern(2024));
            Assert.Equal(new DateTime(2025, 4, 20), DateTimeUtilities.GetEastern(2025));
            Assert.Equal(new DateTime(1981, 4, 19), DateTimeUtilities.GetEastern(1981));
            Assert.Equal(new DateTime(2049, 4, 18), DateTimeUtilities.GetEastern(2049));
            // Year 0 yields DateTime.MinValue instead of a date.
            Assert.Equal(DateTime.MinValue, DateTimeUtilities.GetEastern(0));
            Assert.True(DateTimeUtilities.IsHoliday(new DateTime(2024, 5, 9)));
            // The same day with a time of day is not a holiday, so IsHoliday compares the full
            // DateTime value.
            Assert.False(DateTimeUtilities.IsHoliday(new DateTime(2024, 5, 9, 8, 0, 0)));
            // The time of day of the input is not carried into the result.
            Assert.Equal(new DateTime(2024, 3, 29), DateTimeUtilities.PreviousWorkDay(new DateTime(2024, 4, 1, 9, 30, 0)));
            Assert.Equal(new DateTime(2021, 12, 30), DateTimeUtilities.PreviousWorkDay(new DateTime(2022, 1, 3)));
            // Week 1 can begin in the previous year.
            Assert.Equal(new DateTime(2019, 12, 30), DateTimeUtilities.FirstDayOfWeek(2020, 1));
            // A Sunday yields 7.
            Assert.Equal(7, DateTimeUtilities.FirstDayOfWeek(new DateTime(2024, 3, 31)));
            Assert.Equal(new DateTime(2024, 2, 29), DateTimeUtilities.LastDayOfMonth(new DateTime(2024, 2, 10)));
            Assert.Equal(14, DateTimeUtilities.Week(new DateTime(2024, 4, 1)));
            // The date is taken relative to today, so the test does not depend on the day it runs.
            Assert.Equal("MORGEN", DateTimeUtilities.DateComment(DateTime.Today.AddDays(1)));
        }

        [Fact]
        public void ObjectUtilitiesCompareAndTestForEmpty()
        {
            // DBNull counts as empty, but 0 does not.
            Assert.True(ObjectUtilities.IsNullOrEmpty(DBNull.Value));
            Assert.False(ObjectUtilities.IsNullOrEmpty(0));
            Assert.True(ObjectUtilities.IsEqual(1, 1));
            // Equal numbers of different types, such as int and long, compare as unequal.
            Assert.False(ObjectUtilities.IsEqual(1, 1L));
            Assert.True(ObjectUtilities.IsEqual(5000000000L, 5000000000L));
            // Two nulls are expected to compare as unequal.
            Assert.False(ObjectUtilities.IsEqual(null, null));
            // Two ParamStrings built from the same text compare as equal.
            Assert.True(ObjectUtilities.IsEqual(new ParamString("A=1"), new ParamString("A=1")));
        }

        [Fact]
        public void ColorsAndFontsAreReadFromTheirNames()
        {
            // "#RRGGBB" hex and "RGB(r,g,b)" are both read; an input with only two numbers gives
            // Color.Empty.
            Assert.Equal(Color.FromArgb(255, 0, 128).ToArgb(), ColorUtilities.ColorFromString("#FF0080").ToArgb());
            Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), ColorUtilities.ColorFromString("RGB(1,2,3)").ToArgb());
            Assert.Equal(Color.Empty, ColorUtilities.ColorFromString("1,2"));
            Assert.Equal("#FF0080", ColorUtilities.ColorToHex(Color.FromArgb(255, 0, 128)));
            // An alpha of 0 becomes 255 while the red, green and blue values are kept.
            Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), ColorUtilities.RemoveTransparency(Color.FromArgb(0, 10, 20, 30)).ToArgb());
            // The font family is replaced, while size and style are carried over.
            Font font = FontHelper.GetFontFromFont(new Font("Arial", 12, FontStyle.Bold), GlobalSettings.WinFormsDefaultFontName);
            Assert.Equal(12, font.Size);
            Assert.Equal(FontStyle.Bold, font.Style);
            Assert.Equal(10, FontHelper.GetFontByName("Tahoma", 10).Size);
        }

        [Fact]
        public void FileDragDropHandlerFollowsTheKeysAndTheAllowedEffects()
        {
            FileDragDropHandler handler = new FileDragDropHandler();
            DragDropEffects all = DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link;
            // With key state 0 and all effects allowed, Copy is chosen; the key states 4 and 12
            // select Move and Link instead.
            Assert.Equal(DragDropEffects.Copy, handler.GetDragDropEffect(all, 0));
            Assert.Equal(DragDropEffects.Move, handler.GetDragDropEffect(all, 4));
            Assert.Equal(DragDropEffects.Link, handler.GetDragDropEffect(all, 12));
            // When only Move is allowed, Move is returned for key state 0, and allowing nothing
            // returns None.
            Assert.Equal(DragDropEffects.Move, handler.GetDragDropEffect(DragDropEffects.Move, 0));
            Assert.Equal(DragDropEffects.None, handler.GetDragDropEffect(DragDropEffects.None, 0));
            using (Workspace ws = new Workspace())
            {
                // The upper-case extension must still be accepted; Make returns the path it wrote.
                string sPdf = Pdfs.Make(ws["A.PDF"], 1);
                // The same file listed twice is rejected.
                handler.CheckDraggedFiles(new[] { sPdf, sPdf });
                Assert.False(handler.CanDrop);
                // A path with no file behind it is rejected.
                handler.CheckDraggedFiles(new[] { ws["fehlt.pdf"] });
                Assert.False(handler.CanDrop);
                handler.CheckDraggedFiles(new[] { sPdf });
                Assert.True(handler.CanDrop);
                // Reset clears CanDrop and sets FileName to an empty string.
                handler.Reset();
                Assert.False(handler.CanDrop);
                Assert.Equal("", handler.FileName);
            }
        }
    }
}
