/*
 * xUnit tests that drive the OldPollutantCheck window against two SQLite databases, which each
 * test rebuilds in the program's folder. LayOut recreates both files from their schemas and seeds
 * one known code and one conversion. AddRecords then puts a replaced, a known and an unknown code
 * into the emission, excess and supplemental tables. Each test opens the form with Show so its
 * Load handler runs, calls the form's steps or reads its grids, and then checks table contents
 * through Codes or checks the written file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

// The tests share the program's folder and its databases.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsApplication1
{
    public class OldPollutantCheckTests
    {
        /// <summary>
        /// Each database has a schema file beside it, with the same name and a .sql extension,
        /// which LayOut runs.
        /// </summary>
        static readonly string TestDB = Path.Combine(Application.StartupPath, "DB", "db.mdb");
        static readonly string UtilityDB = Path.Combine(Application.StartupPath, "Tables", "UtilityTables.mdb");

        /// <summary>
        /// Lays both databases out afresh from the schemas that ship with the program. Pollutant 7
        /// is known and 1151 is replaced by 85101.
        /// </summary>
        static void LayOut()
        {
            foreach (string File in new[] { TestDB, UtilityDB })
            {
                // Deleting first makes the schema script run on a new, empty file, so rows and
                // tables from an earlier test never carry over.
                System.IO.File.Delete(File);
                // ChangeExtension maps, for example, DB/db.mdb to DB/db.sql.
                Run(File, System.IO.File.ReadAllText(Path.ChangeExtension(File, ".sql")));
            }
            // After this seeding, 7 is known, 1151 has the replacement 85101, and 9999 is in
            // neither table, so it counts as unknown.
            Run(UtilityDB, "INSERT INTO POLLUTANT (POL) VALUES (?)", 7);
            Run(UtilityDB, "INSERT INTO CONVERSIONS (POL, REPLACEMENTPOLABBREV, REPLACEMENTID) VALUES (?, ?, ?)", 1151, "PM10", 85101);
        }
        /// <summary>
        /// One emission, excess and supplemental record each for a replaced (1151), a known (7) and
        /// an unknown (9999) code.
        /// </summary>
        static void AddRecords()
        {
            // The rows differ only in POL and go in as 1151, 7, 9999, which is the order that
            // Codes later reports.
            foreach (int POL in new[] { 1151, 7, 9999 })
            {
                Run(TestDB, "INSERT INTO TempEMISSION (YEAR, CO, AB, DIS, FACID, DEV, PROID, POL) VALUES (?, ?, ?, ?, ?, ?, ?, ?)", 2020, 1, "SC", "SC", 10, 1, 1, POL);
                Run(TestDB, "INSERT INTO TempEXCESS (YEAR, CO, AB, DIS, FACID, DEV, PROID, POL) VALUES (?, ?, ?, ?, ?, ?, ?, ?)", 2020, 1, "SC", "SC", 10, 1, 1, POL);
                Run(TestDB, "INSERT INTO TempS_UP (YEAR, CO, AB, DIS, FACID, POL) VALUES (?, ?, ?, ?, ?, ?)", 2020, 1, "SC", "SC", 10, POL);
            }
        }
        /// <summary>
        /// Opens a fresh connection for each statement, so no file stays open when the form reads
        /// the databases.
        /// </summary>
        static void Run(string File, string SQL, params object[] Values)
        {
            using (SqliteConnection Connection = new SqliteConnection("Data Source=" + File))
            {
                Connection.Open();
                SqliteCommand Command = new SqliteCommand(SQL, Connection);
                foreach (object Value in Values)
                {
                    // The parameters are unnamed, so they bind to the ? placeholders in the order
                    // that Values lists them.
                    Command.Parameters.Add(new SqliteParameter { Value = Value });
                }
                Command.ExecuteNonQuery();
                Command.Dispose();
            }
        }
        /// <summary>
        /// The POL column of a table, in row order, joined with commas.
        /// </summary>
        static string Codes(string Table)
        {
            List<string> Values = new List<string>();
            using (SqliteConnection Connection = new SqliteConnection("Data Source=" + TestDB))
            {
                Connection.Open();
                // ROWID order is insertion order, and in-place updates keep it, so the expected
                // strings compare row by row.
                SqliteCommand Command = new SqliteCommand("SELECT POL FROM " + Table + " ORDER BY ROWID", Connection);
                SqliteDataReader Reader = Command.ExecuteReader();
                while (Reader.Read())
                {
                    Values.Add(Reader[0].ToString());
                }
                Reader.Close();
                Command.Dispose();
            }
            // An empty table yields an empty string.
            return string.Join(",", Values);
        }
        static string Column(DataGridView Grid, string Name)
        {
            // string.Join calls ToString on each cell value, so the result has the same shape as
            // the output of Codes.
            return string.Join(",", Grid.Rows.Cast<DataGridViewRow>().Select(Row => Row.Cells[Name].Value));
        }
        static OldPollutantCheck Open()
        {
            // Show raises Load on first display, so the grids are filled before this returns.
            OldPollutantCheck Form = new OldPollutantCheck();
            Form.Show();
            return Form;
        }

        [Fact]
        public void INIReadTakesTheKeyFromTheNamedSectionOrGivesTheDefault()
        {
            string INIPath = Path.GetTempFileName();
            // The key sits in a lower-case section and has spaces around the equals sign, and the
            // same key also appears in an earlier section; the assertions expect the matching to
            // ignore case and the outer spaces, and to keep to the named section.
            File.WriteAllText(INIPath, "[OTHER]\r\nCEIDARS=Wrong.mdb\r\n[version]\r\nceidars = Utility.mdb\r\n");
            Assert.Equal("Utility.mdb", INIConnect.INIRead(INIPath, "VERSION", "CEIDARS", ""));
            Assert.Equal("none", INIConnect.INIRead(INIPath, "VERSION", "MISSING", "none"));
            File.Delete(INIPath);
        }

        [Fact]
        public void LoadListsReplacedCodesInThreeTabsAndUnknownEmissionCodesInTheFourth()
        {
            LayOut();
            AddRecords();
            using (OldPollutantCheck Form = Open())
            {
                // The first three grids each list only the replaced code with its replacement. The
                // fourth lists only 9999, because 7 is known and 1151 is covered by a conversion.
                foreach (DataGridView Grid in new[] { Form.DataGridView1, Form.DataGridView2, Form.DataGridView3 })
                {
                    Assert.Equal("1151", Column(Grid, "POL"));
                    Assert.Equal("85101", Column(Grid, "REPLACEMENTID"));
                }
                Assert.Equal("9999", Column(Form.DataGridView4, "pol"));
            }
        }

        [Fact]
        public void LoadFailsWithoutTheUtilityDatabase()
        {
            LayOut();
            // LayOut rebuilt both files, so only the test database is left.
            File.Delete(UtilityDB);
            // The window reports an exception thrown by its Load handler through ThreadException.
            Exception Failure = null;
            ThreadExceptionEventHandler Report = (Sender, Args) => Failure = Args.Exception;
            Application.ThreadException += Report;
            Open().Dispose();
            // Removing the handler keeps later tests from writing into this closure.
            Application.ThreadException -= Report;
            Assert.NotNull(Failure);
        }

        [Fact]
        public void UpdateStepsWriteTheReplacementIntoAllThreeTables()
        {
            LayOut();
            AddRecords();
            using (OldPollutantCheck Form = Open())
            {
                // The steps are called directly without the grid UI. Only 1151 should change, in
                // place, to 85101, while 7 and 9999 keep their rows.
                Form.updateEmissions();
                Form.updateExcess();
                Form.updateSupplemental();
            }
            foreach (string Table in new[] { "TempEMISSION", "TempEXCESS", "TempS_UP" })
            {
                Assert.Equal("85101,7,9999", Codes(Table));
            }
        }

        [Fact]
        public void DeleteUnknownRemovesTheUnknownCodesFromAllThreeTables()
        {
            LayOut();
            AddRecords();
            using (OldPollutantCheck Form = Open())
            {
                // Only 9999 goes, because 1151 is kept even though it has a replacement.
                Form.deleteUnknown();
            }
            foreach (string Table in new[] { "TempEMISSION", "TempEXCESS", "TempS_UP" })
            {
                Assert.Equal("1151,7", Codes(Table));
            }
        }

        [Fact]
        public void CancelClosesTheForm()
        {
            LayOut();
            OldPollutantCheck Form = Open();
            // PerformClick raises the item's Click event, and the test expects that to close and
            // dispose the form.
            Form.CancelToolStripMenuItem.PerformClick();
            Assert.True(Form.IsDisposed);
        }

        [Fact]
        public void WriteCSVFileWritesEveryTableInOrderAfterTheHeader()
        {
            LayOut();
            string[] Tables = { "TempFACILITY", "TempRSK", "TempSTACK", "TempDEVICE", "TempPROCESS", "TempEMISSION", "TempEXCESS", "TempS_UP", "TempBLDG", "TempBLDGPNTS", "TempPROP", "TempPROPPNTS", "TempRECEP" };
            // The rows go in in reverse order, so the order of lines in the file must come from
            // the form's writing sequence and not from insertion order.
            foreach (string Table in Tables.Reverse())
            {
                // Only the key columns are set. The other columns stay NULL and should come out as
                // empty fields.
                Run(TestDB, "INSERT INTO " + Table + " (YEAR, CO, AB, DIS, FACID) VALUES (?, ?, ?, ?, ?)", 2020, 1, "SC", "SC", 10);
            }
            // The date is stored with dashes, and the file is expected to carry it as 20200115.
            Run(TestDB, "UPDATE TempFACILITY SET FACU_D = ?", "2020-01-15");
            string DestFile = Path.Combine(Application.StartupPath, "out.tra");
            using (OldPollutantCheck Form = Open())
            {
                // DestFile is a private instance field, so it is set through reflection to send
                // the output to a known path.
                typeof(OldPollutantCheck).GetField("DestFile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, DestFile);
                Form.PopTemFAC();
                Form.PopTemRSK();
                Form.PopTemSTK();
                Form.PopTemDEV();
                Form.PopTemPRO();
                Form.PopTemEMS();
                Form.PopTemEXCESS();
                Form.PopTemSUP();
                Form.PopTemBLDG();
                Form.PopTemBLDGPNTS();
                Form.PopTemPROP();
                Form.PopTemPROPPNTS();
                Form.PopTemRECEP();
                Form.WriteCSVFile();
            }
            // Fields: TRANS_ID, ACTION, YEAR, CO, AB, DIS, FACID, the table's other (empty) columns,
            // OPERATOR, TDATE.
            string Today = DateTime.Now.ToString("yyyyMMdd");
            // Rest holds the fields between FACID and OPERATOR. For example, DEV has ",," for two
            // empty columns, and FAC carries the converted date.
            Func<string, string, string> Line = (Tag, Rest) => "\"" + Tag + "\",\"A\",2020,1,\"SC\",\"SC\",10" + Rest + ",\"NA\"," + Today;
            string[] Lines = File.ReadAllLines(DestFile);
            Assert.StartsWith("\"CEIDARS25\",\"HARP/CEIDARS 2.5 transaction file generated ", Lines[0]);
            // Skip(1) drops the header. The thirteen lines that remain follow the order of the
            // PopTem calls, one line for each table.
            Assert.Equal(new[] { Line("FAC", ",20200115"), Line("RSK", ""), Line("STK", ","), Line("DEV", ",,"), Line("PRO", ",,,"), Line("EMS", ",,,,"), Line("EXC", ",,,"), Line("SUP", ","), Line("BLD", ""), Line("BLP", ""), Line("PRT", ""), Line("PRP", ""), Line("REC", "") }, Lines.Skip(1));
        }
    }
}
