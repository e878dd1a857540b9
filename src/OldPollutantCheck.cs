/*
 * Finds pollutant IDs in a working Jet database that need converting or removing, rewrites them,
 * and exports the working tables to a comma-separated transaction file. On load, the form works
 * out two database paths and fills four read-only grids. Three grids hold emission, excess and
 * supplemental rows whose pollutant has a conversion entry. The fourth holds emission pollutants
 * found neither in the pollutant list nor in the conversions. The menu click walks those grids in
 * tab order, issuing one UPDATE per converted row and three DELETEs per unknown pollutant, and
 * then asks for an output path. The PopTem methods then load the per-record-type field lists from
 * template files into shared array fields, and WriteCSVFile uses those arrays to lay out one
 * output line per database row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.FileIO;
namespace WindowsApplication1
{
    public partial class OldPollutantCheck : Form
    {
        /// <summary>
        /// The Load handler is attached before InitializeComponent runs, but it fires only when the
        /// form is first shown. By then every grid it fills has been created.
        /// </summary>
        public OldPollutantCheck()
        {
            this.Load += OldPollutantCheck_Load;
            InitializeComponent();
        }

        #region AppPath
        /// <summary>
        /// Returns FileInfo.Exists, which is false for a missing file and also for a path that
        /// names a directory. Callers therefore get false rather than an exception when a template
        /// is absent.
        /// </summary>
        public bool FileExists(string FileFullPath)
        {
            FileInfo FInfo = new FileInfo(FileFullPath);
            return FInfo.Exists;
        }
        /// <summary>
        /// Application.StartupPath is the folder of the running executable, with no trailing
        /// separator. Every path built from it here therefore starts its suffix with a backslash.
        /// </summary>
        public string AppPath()
        {
            return Application.StartupPath;
        }
        /// <summary>
        /// Reads fac.tem, one field name per line, into FACArray in file order, and that order
        /// becomes the column order of every FAC line WriteCSVFile writes. For lines TRANS_ID,
        /// ACTION and FACID, the names are joined into TRANS_ID;ACTION;FACID and split back into a
        /// three-element array. If the file is absent, the method returns early and FACArray keeps
        /// whatever it held before, which is null on the first export.
        /// </summary>
        public void PopTemFAC()
        {
            // Checking first keeps the StreamReader constructor below from throwing
            // FileNotFoundException when the template has not been installed.
            if (!FileExists(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\fac.tem"))
            {
                return;
            }
            // The true argument lets the reader detect the text encoding from a byte order mark at
            // the start of the file.
            var SR = new StreamReader(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\fac.tem", true);
            string Line;
            string FilesInTemplates = "";
            // The first line is read outside the loop so that the joined string does not begin
            // with a separator. Path.GetFileName keeps only the text after the last directory
            // separator, which leaves a plain field name unchanged.
            FilesInTemplates = Path.GetFileName(SR.ReadLine());
            do
            {
                // At end of file ReadLine returns null and Path.GetFileName passes the null
                // through, which ends the do-while after this pass. Blank lines are skipped
                // instead of becoming empty field names.
                Line = Path.GetFileName(SR.ReadLine());
                if (!string.IsNullOrEmpty(Line))
                {
                    FilesInTemplates = FilesInTemplates + ';' + Line;
                }
            } while (Line != null);
            SR.Close();
            // A limit of -1 splits on every semicolon, so a line that itself held a semicolon
            // would become two field names.
            string[] FACFields = Strings.Split(FilesInTemplates, ";", -1, CompareMethod.Binary);
            // The field is assigned only after the whole file has been read, so an exception while
            // reading leaves the previous array in place.
            FACArray = FACFields;
        }
        /// <summary>
        /// Same steps as PopTemFAC: reads rsk.tem into RSKArray, which lays out the lines written
        /// for TempRSK rows.
        /// </summary>
        public void PopTemRSK()
        {
            if (!FileExists(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\rsk.tem"))
            {
                return;
            }
            var SR = new StreamReader(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\rsk.tem", true);
            string Line;
            string FilesInTemplates = "";
            FilesInTemplates = Path.GetFileName(SR.ReadLine());
            do
            {
                Line = Path.GetFileName(SR.ReadLine());
                if (!string.IsNullOrEmpty(Line))
                {
                    FilesInTemplates = FilesInTemplates + ';' + Line;
                }
            } while (Line != null);
            SR.Close();
            string[] RSKFields = Strings.Split(FilesInTemplates, ";", -1, CompareMethod.Binary);
            RSKArray = RSKFields;
        }
        /// <summary>
        /// Same steps as PopTemFAC: reads stk.tem into STKArray, which lays out the lines written
        /// for TempSTACK rows.
        /// </summary>
        public void PopTemSTK()
        {
            if (!FileExists(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\stk.tem"))
            {
                return;
            }
            var SR = new StreamReader(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\stk.tem", true);
            string Line;
            string FilesInTemplates = "";
            FilesInTemplates = Path.GetFileName(SR.ReadLine());
            do
            {
                Line = Path.GetFileName(SR.ReadLine());
                if (!string.IsNullOrEmpty(Line))
                {
                    FilesInTemplates = FilesInTemplates + ';' + Line;
                }
            } while (Line != null);
            SR.Close();
            string[] STKFields = Strings.Split(FilesInTemplates, ";", -1, CompareMethod.Binary);
            STKArray = STKFields;
        }
        /// <summary>
        /// Same steps as PopTemFAC: reads dev.tem into DEVArray, which lays out the lines written
        /// for TempDEVICE rows.
        /// </summary>
        public void PopTemDEV()
        {
            if (!FileExists(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\dev.tem"))
            {
                return;
            }
            var SR = new StreamReader(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\dev.tem", true);
            string Line;
            string FilesInTemplates = "";
            FilesInTemplates = Path.GetFileName(SR.ReadLine());
            do
            {
                Line = Path.GetFileName(SR.ReadLine());
                if (!string.IsNullOrEmpty(Line))
                {
                    FilesInTemplates = FilesInTemplates + ';' + Line;
                }
            } while (Line != null);
            SR.Close();
            string[] DEVFields = Strings.Split(FilesInTemplates, ";", -1, CompareMethod.Binary);
            DEVArray = DEVFields;
        }
        /// <summary>
        /// Same steps as PopTemFAC: reads pro.tem into PROArray, which lays out the lines written
        /// for TempPROCESS rows.
        /// </summary>
        public void PopTemPRO()
        {
            if (!FileExists(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\pro.tem"))
            {
                return;
            }
            var SR = new StreamReader(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\pro.tem", true);
            string Line;
            string FilesInTemplates = "";
            FilesInTemplates = Path.GetFileName(SR.ReadLine());
            do
            {
                Line = Path.GetFileName(SR.ReadLine());
                if (!string.IsNullOrEmpty(Line))
                {
                    FilesInTemplates = FilesInTemplates + ';' + Line;
                }
            } while (Line != null);
            SR.Close();
            string[] PROFields = Strings.Split(FilesInTemplates, ";", -1, CompareMethod.Binary);
            PROArray = PROFields;
        }
        /// <summary>
        /// Same steps as PopTemFAC: reads ems.tem into EMSArray, which lays out the lines written
        /// for TempEMISSION rows, the table whose pollutant IDs this form rewrites.
        /// </summary>
        public void PopTemEMS()
        {
            if (!FileExists(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\ems.tem"))
            {
                return;
            }
            var SR = new StreamReader(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\ems.tem", true);
            string Line;
            string FilesInTemplates = "";
            FilesInTemplates = Path.GetFileName(SR.ReadLine());
            do
            {
                Line = Path.GetFileName(SR.ReadLine());
                if (!string.IsNullOrEmpty(Line))
                {
                    FilesInTemplates = FilesInTemplates + ';' + Line;
                }
            } while (Line != null);
            SR.Close();
            string[] EMSFields = Strings.Split(FilesInTemplates, ";", -1, CompareMethod.Binary);
            EMSArray = EMSFields;
        }
        /// <summary>
        /// Same steps as PopTemFAC: reads excess.tem into EXCESSArray for the TempEXCESS lines.
        /// </summary>
        public void PopTemEXCESS()
        {
            if (!FileExists(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\excess.tem"))
            {
                return;
            }
            var SR = new StreamReader(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\excess.tem", true);
            string Line;
            string FilesInTemplates = "";
            FilesInTemplates = Path.GetFileName(SR.ReadLine());
            do
            {
                Line = Path.GetFileName(SR.ReadLine());
                if (!string.IsNullOrEmpty(Line))
                {
                    FilesInTemplates = FilesInTemplates + ';' + Line;
                }
            } while (Line != null);
            SR.Close();
            string[] EXCESSFields = Strings.Split(FilesInTemplates, ";", -1, CompareMethod.Binary);
            EXCESSArray = EXCESSFields;
        }
        /// <summary>
        /// Same steps as PopTemFAC: reads sup.tem into SUPArray for the TempS_UP lines.
        /// </summary>
        public void PopTemSUP()
        {
            if (!FileExists(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\sup.tem"))
            {
                return;
            }
            var SR = new StreamReader(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\sup.tem", true);
            string Line;
            string FilesInTemplates = "";
            FilesInTemplates = Path.GetFileName(SR.ReadLine());
            do
            {
                Line = Path.GetFileName(SR.ReadLine());
                if (!string.IsNullOrEmpty(Line))
                {
                    FilesInTemplates = FilesInTemplates + ';' + Line;
                }
            } while (Line != null);
            SR.Close();
            string[] SUPFields = Strings.Split(FilesInTemplates, ";", -1, CompareMethod.Binary);
            SUPArray = SUPFields;
        }
        /// <summary>
        /// Same steps as PopTemFAC: reads Bldg.tem into BLDGArray for the TempBLDG lines. The name
        /// is spelled with a capital B, as it is on disk.
        /// </summary>
        public void PopTemBLDG()
        {
            if (!FileExists(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\Bldg.tem"))
            {
                return;
            }
            var SR = new StreamReader(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\Bldg.tem", true);
            string Line;
            string FilesInTemplates = "";
            FilesInTemplates = Path.GetFileName(SR.ReadLine());
            do
            {
                Line = Path.GetFileName(SR.ReadLine());
                if (!string.IsNullOrEmpty(Line))
                {
                    FilesInTemplates = FilesInTemplates + ';' + Line;
                }
            } while (Line != null);
            SR.Close();
            string[] BLDGFields = Strings.Split(FilesInTemplates, ";", -1, CompareMethod.Binary);
            BLDGArray = BLDGFields;
        }
        /// <summary>
        /// Same steps as PopTemFAC: reads Bldgpnts.tem into BLDGPNTSArray for the TempBLDGPNTS
        /// lines.
        /// </summary>
        public void PopTemBLDGPNTS()
        {
            if (!FileExists(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\Bldgpnts.tem"))
            {
                return;
            }
            var SR = new StreamReader(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\Bldgpnts.tem", true);
            string Line;
            string FilesInTemplates = "";
            FilesInTemplates = Path.GetFileName(SR.ReadLine());
            do
            {
                Line = Path.GetFileName(SR.ReadLine());
                if (!string.IsNullOrEmpty(Line))
                {
                    FilesInTemplates = FilesInTemplates + ';' + Line;
                }
            } while (Line != null);
            SR.Close();
            string[] BLDGPNTSFields = Strings.Split(FilesInTemplates, ";", -1, CompareMethod.Binary);
            BLDGPNTSArray = BLDGPNTSFields;
        }
        /// <summary>
        /// Same steps as PopTemFAC: reads Prop.tem into PROPArray for the TempPROP lines.
        /// </summary>
        public void PopTemPROP()
        {
            if (!FileExists(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\Prop.tem"))
            {
                return;
            }
            var SR = new StreamReader(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\Prop.tem", true);
            string Line;
            string FilesInTemplates = "";
            FilesInTemplates = Path.GetFileName(SR.ReadLine());
            do
            {
                Line = Path.GetFileName(SR.ReadLine());
                if (!string.IsNullOrEmpty(Line))
                {
                    FilesInTemplates = FilesInTemplates + ';' + Line;
                }
            } while (Line != null);
            SR.Close();
            string[] PROPFields = Strings.Split(FilesInTemplates, ";", -1, CompareMethod.Binary);
            PROPArray = PROPFields;
        }
        /// <summary>
        /// Same steps as PopTemFAC: reads Proppnts.tem into PROPPNTSArray for the TempPROPPNTS
        /// lines.
        /// </summary>
        public void PopTemPROPPNTS()
        {
            if (!FileExists(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\Proppnts.tem"))
            {
                return;
            }
            var SR = new StreamReader(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\Proppnts.tem", true);
            string Line;
            string FilesInTemplates = "";
            FilesInTemplates = Path.GetFileName(SR.ReadLine());
            do
            {
                Line = Path.GetFileName(SR.ReadLine());
                if (!string.IsNullOrEmpty(Line))
                {
                    FilesInTemplates = FilesInTemplates + ';' + Line;
                }
            } while (Line != null);
            SR.Close();
            string[] PROPPNTSFields = Strings.Split(FilesInTemplates, ";", -1, CompareMethod.Binary);
            PROPPNTSArray = PROPPNTSFields;
        }
        /// <summary>
        /// Same steps as PopTemFAC: reads rec.tem into RECEPArray for the TempRECEP lines.
        /// </summary>
        public void PopTemRECEP()
        {
            if (!FileExists(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\rec.tem"))
            {
                return;
            }
            var SR = new StreamReader(AppPath() + "\\Templates\\templates_version_1901\\CEIDARS25\\rec.tem", true);
            string Line;
            string FilesInTemplates = "";
            FilesInTemplates = Path.GetFileName(SR.ReadLine());
            do
            {
                Line = Path.GetFileName(SR.ReadLine());
                if (!string.IsNullOrEmpty(Line))
                {
                    FilesInTemplates = FilesInTemplates + ';' + Line;
                }
            } while (Line != null);
            SR.Close();
            string[] RECEPFields = Strings.Split(FilesInTemplates, ";", -1, CompareMethod.Binary);
            RECEPArray = RECEPFields;
        }

        #endregion

        /// <summary>
        /// Path of the working database under the DB folder, set on load. Every grid query, update,
        /// delete and export opens its own connection to this file.
        /// </summary>
        private string TestDBFName;
        /// <summary>
        /// Path of the utility tables database, set on load. Queries on the working database reach
        /// its POLLUTANT and CONVERSIONS tables by putting this path in square brackets before the
        /// table name.
        /// </summary>
        private string CEIDARSUtilityTables;
        /// <summary>
        /// Output path chosen in the save dialog by OutputNewRecord and read by WriteCSVFile, so it
        /// must be set before the export runs.
        /// </summary>
        private string DestFile;

        private string TemplateFile;

        /// <summary>
        /// Field name lists, one per record type, filled by the PopTem methods just before
        /// WriteCSVFile runs. They stay null until OutputNewRecord has run at least once, and
        /// WriteCSVFile leaves out the records of a table whose array is null.
        /// </summary>
        string[] FACArray;
        /// <summary>
        /// Field list for TempRSK rows, written with the record code RSK.
        /// </summary>
        string[] RSKArray;
        /// <summary>
        /// Field list for TempSTACK rows, written with the record code STK.
        /// </summary>
        string[] STKArray;
        /// <summary>
        /// Field list for TempDEVICE rows, written with the record code DEV.
        /// </summary>
        string[] DEVArray;
        /// <summary>
        /// Field list for TempPROCESS rows, written with the record code PRO.
        /// </summary>
        string[] PROArray;
        /// <summary>
        /// Field list for TempEMISSION rows, written with the record code EMS.
        /// </summary>
        string[] EMSArray;
        /// <summary>
        /// Field list for TempEXCESS rows, written with the record code EXC.
        /// </summary>
        string[] EXCESSArray;
        /// <summary>
        /// Field list for TempS_UP rows, written with the record code SUP.
        /// </summary>
        string[] SUPArray;
        /// <summary>
        /// Field list for TempBLDG rows, written with the record code BLD.
        /// </summary>
        string[] BLDGArray;
        /// <summary>
        /// Field list for TempBLDGPNTS rows, written with the record code BLP.
        /// </summary>
        string[] BLDGPNTSArray;
        /// <summary>
        /// Field list for TempPROP rows, written with the record code PRT, which differs from the
        /// array's name.
        /// </summary>
        string[] PROPArray;
        /// <summary>
        /// Field list for TempPROPPNTS rows, written with the record code PRP.
        /// </summary>
        string[] PROPPNTSArray;
        /// <summary>
        /// Field list for TempRECEP rows, written with the record code REC.
        /// </summary>
        string[] RECEPArray;

        /// <summary>
        /// Both database paths are set before LoadOldPollutants runs, because every Load method
        /// builds its connection strings and its bracketed table references from them.
        /// </summary>
        private void OldPollutantCheck_Load(object sender, EventArgs e)
        {
            TestDBFName = AppPath() + "\\DB\\db.mdb";
            string SINI = AppPath() + "\\STARTUP.INI";
            // The file name under the Tables folder comes from STARTUP.INI through
            // INIConnect.INIRead, called with the VERSION and CEIDARS arguments.
            CEIDARSUtilityTables = AppPath() + "\\Tables\\" + INIConnect.INIRead(SINI, "VERSION", "CEIDARS", "");
            LoadOldPollutants();
        }
        /// <summary>
        /// Fills the four grids in tab order. Each call opens and closes its own connections, so a
        /// failing query, such as one naming a missing table, throws out of the Load handler and
        /// leaves the later grids unfilled.
        /// </summary>
        public void LoadOldPollutants()
        {
            LoadEmissions();
            LoadExcess();
            LoadSUP();
            LoadUnknownPol();
        }
        /// <summary>
        /// Lists every pol value in the emission table that appears in neither the utility
        /// POLLUTANT table nor CONVERSIONS. The query has no DISTINCT, so a pollutant used by five
        /// emission rows is listed five times. deleteUnknown then repeats its deletes for each
        /// copy, and the repeats remove nothing.
        /// </summary>
        public void LoadUnknownPol()
        {
            OleDbConnection Connection;
            OleDbConnection Conn;
            OleDbDataAdapter DataAdapter;
            DataTable dt = new DataTable();
            BindingSource bs;
            string SQLStr = "";
            bs = new BindingSource();
            // Conn points at the utility tables file. The query itself runs on Connection, which
            // reaches the utility tables through the bracketed path in the SQL.
            Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + CEIDARSUtilityTables + "");
            Connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + TestDBFName + "");
            Conn.Open();
            // Each NOT EXISTS subquery rejects a row as soon as one matching pol is found, in
            // POLLUTANT or in CONVERSIONS. A pollutant listed in either table therefore never
            // reaches the delete list.
            SQLStr = "SELECT a.pol FROM tempemission as a WHERE not exists (select null from [" + CEIDARSUtilityTables + "].POLLUTANT as b where a.pol=b.pol) and not exists (select null from [" + CEIDARSUtilityTables + "].CONVERSIONS as c where a.pol=c.pol)";
            DataAdapter = new OleDbDataAdapter(SQLStr, Connection);
            // Fill opens the closed Connection for the query and closes it again afterwards, so no
            // explicit Open is needed for it.
            DataAdapter.Fill(dt);
            bs.DataSource = dt;
            // deleteUnknown reads cell 0 of each row in this grid as the pollutant to delete, so
            // pol must stay the first and only column.
            DataGridView4.DataSource = bs;
            Conn.Close();
            Connection.Close();
            DataGridView4.AutoResizeColumns();
        }

        /// <summary>
        /// Joins TempEMISSION to CONVERSIONS on POL, so only emission rows whose pollutant has a
        /// conversion entry appear. updateEmissions depends on the column order YEAR, FACID, CO,
        /// AB, DIS, DEV, PROID, POL, REPLACEMENTPOLABBREV, REPLACEMENTID. It reads cells 0 to 7 as
        /// the row key and the old pollutant, and cell 9 as the new one.
        /// </summary>
        public void LoadEmissions()
        {
            OleDbConnection Connection;
            OleDbConnection Conn;
            OleDbDataAdapter DataAdapter;
            DataTable dt = new DataTable();
            BindingSource bs;
            string SQLStr = "";
            bs = new BindingSource();
            Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + CEIDARSUtilityTables + "");
            Connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + TestDBFName + "");
            Conn.Open();
            // This inner join yields one grid row per matching conversion. An emission row whose
            // pollutant has two conversion rows therefore appears twice, once for each
            // replacement.
            SQLStr = "SELECT TempEMISSION.YEAR, TempEMISSION.FACID, TempEMISSION.CO, TempEMISSION.AB, TempEMISSION.DIS, TempEMISSION.DEV, TempEMISSION.PROID, TempEMISSION.POL, CONVERSIONS.REPLACEMENTPOLABBREV, CONVERSIONS.REPLACEMENTID FROM TempEMISSION, [" + CEIDARSUtilityTables + "].CONVERSIONS WHERE CONVERSIONS.POL = TempEMISSION.POL";
            DataAdapter = new OleDbDataAdapter(SQLStr, Connection);
            DataAdapter.Fill(dt);
            bs.DataSource = dt;
            DataGridView1.DataSource = bs;
            Conn.Close();
            Connection.Close();
            // Sizes the columns to their contents after binding, so that the key values are
            // readable without manual resizing.
            DataGridView1.AutoResizeColumns();
        }
        /// <summary>
        /// Joins TempExcess to CONVERSIONS on POL, with the same ten-column layout as the emission
        /// grid. updateExcess depends on that layout, reading cell 7 as the old pollutant and cell
        /// 9 as the replacement ID.
        /// </summary>
        public void LoadExcess()
        {
            OleDbConnection Connection;
            OleDbConnection Conn;
            OleDbDataAdapter DataAdapter;
            DataTable dt = new DataTable();
            BindingSource bs;
            string SQLStr = "";
            bs = new BindingSource();
            Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + CEIDARSUtilityTables + "");
            Connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + TestDBFName + "");
            Conn.Open();
            SQLStr = "SELECT TempExcess.YEAR, TempExcess.FACID, TempExcess.CO, TempExcess.AB, TempExcess.DIS, TempExcess.DEV, TempExcess.PROID, TempExcess.POL, CONVERSIONS.REPLACEMENTPOLABBREV, CONVERSIONS.REPLACEMENTID FROM TempExcess, [" + CEIDARSUtilityTables + "].CONVERSIONS WHERE CONVERSIONS.POL = TempExcess.POL";
            DataAdapter = new OleDbDataAdapter(SQLStr, Connection);
            DataAdapter.Fill(dt);
            bs.DataSource = dt;
            DataGridView2.DataSource = bs;
            Conn.Close();
            Connection.Close();
            DataGridView2.AutoResizeColumns();
        }
        /// <summary>
        /// Joins TempS_UP to CONVERSIONS on POL. Supplemental rows carry no DEV or PROID, so this
        /// grid has eight columns. updateSupplemental reads cell 5 as the old pollutant and cell 7
        /// as the replacement ID.
        /// </summary>
        public void LoadSUP()
        {
            OleDbConnection Connection;
            OleDbConnection Conn;
            OleDbDataAdapter DataAdapter;
            DataTable dt = new DataTable();
            BindingSource bs;
            string SQLStr = "";
            bs = new BindingSource();
            Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + CEIDARSUtilityTables + "");
            Connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + TestDBFName + "");
            Conn.Open();
            SQLStr = "SELECT TempS_UP.YEAR, TempS_UP.FACID, TempS_UP.CO, TempS_UP.AB, TempS_UP.DIS, TempS_UP.POL, CONVERSIONS.REPLACEMENTPOLABBREV, CONVERSIONS.REPLACEMENTID FROM TempS_UP, [" + CEIDARSUtilityTables + "].CONVERSIONS WHERE CONVERSIONS.POL = TempS_UP.POL";
            DataAdapter = new OleDbDataAdapter(SQLStr, Connection);
            DataAdapter.Fill(dt);
            bs.DataSource = dt;
            DataGridView3.DataSource = bs;
            Conn.Close();
            Connection.Close();
            DataGridView3.AutoResizeColumns();
        }

        /// <summary>
        /// Closes the form without touching the database. The grids only hold query results, so
        /// closing discards nothing.
        /// </summary>
        private void CancelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Rounds inc to the nearest whole number for the bar. Math.Round sends halves to the even
        /// neighbour, so 2.5 becomes 2. The bar's setter throws ArgumentOutOfRangeException for a
        /// value outside Minimum to Maximum, so callers pass values from 0 up to the row count they
        /// set as Maximum.
        /// </summary>
        public void ProgressUpdate(float inc, string str)
        {
            ProgressBar1.Value = Convert.ToInt32(Math.Round(inc));
            StatusLabel1.Text = str;
        }

        /// <summary>
        /// Runs the three update passes before the delete pass, each only when its grid has rows,
        /// then exports and closes. AllowUserToAddRows is false on every grid, so RowCount counts
        /// data rows only, with no trailing new-row placeholder. The form closes even when the save
        /// dialog is cancelled, and the database changes already made stay in place.
        /// </summary>
        private void UpdatePollutantIDsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DataGridView1.RowCount != 0)
            {
                updateEmissions();
            }
            if (DataGridView2.RowCount != 0)
            {
                updateExcess();
            }
            if (DataGridView3.RowCount != 0)
            {
                updateSupplemental();
            }
            if (DataGridView4.RowCount != 0)
            {
                deleteUnknown();
            }
            // The message box is modal, so the save dialog opens only after the user presses OK.
            Interaction.MsgBox("The pollutant IDs have been updated.  This program will now create an new transaction file.  Please select an output directory and enter a filename in the next window.", MsgBoxStyle.OkOnly, "CEIDARS Validation Tool");
            OutputNewRecord();
            Close();
        }
        /// <summary>
        /// For each pollutant listed in the fourth grid, deletes the matching rows from the working
        /// emission, excess and supplemental tables, reading the pollutant from cell 0. The
        /// connection is opened and closed around each statement, so every grid row costs three
        /// open and close cycles.
        /// </summary>
        public void deleteUnknown()
        {
            OleDbCommand SQLCommand;
            OleDbConnection Connection;
            // RowNum is the total shown in the progress text, and it equals the Maximum set on the
            // bar below.
            int RowNum = DataGridView4.Rows.Count;

            Connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + TestDBFName + "");
            SQLCommand = new OleDbCommand();
            SQLCommand.Connection = Connection;
            StatusLabel1.Text = "Deleting Unknown Pollutants";
            ProgressBar1.Maximum = DataGridView4.Rows.Count;
            ProgressBar1.Minimum = 0;
            ProgressBar1.Value = 0;
            {
                string SQLStr;
                int RowCount;
                int loopTo = checked(DataGridView4.Rows.Count - 1);
                for (RowCount = 0; RowCount <= loopTo; RowCount++)
                {
                    // The label says "N of M", where M is the grid row count. The bar is driven by
                    // RowCount against Maximum, which is the same count.
                    ProgressUpdate(RowCount, "Deleting " + Conversions.ToString(RowCount + 1) + " of " + Conversions.ToString(RowNum) + " Records");
                    // DELETE * is accepted by Jet. The single ? is filled by position, so the name
                    // given to the parameter is only a label.
                    SQLStr = "DELETE * FROM tempEMISSION where pol=?";
                    SQLCommand.Connection.Open();
                    SQLCommand.CommandText = SQLStr;
                    // Clearing the parameters before each statement stops values from the previous
                    // DELETE from piling up on the reused command.
                    SQLCommand.Parameters.Clear();
                    SQLCommand.Parameters.AddWithValue("POL", DataGridView4.Rows[RowCount].Cells[0].Value);
                    SQLCommand.ExecuteNonQuery();
                    SQLCommand.Connection.Close();
                    SQLStr = "DELETE * FROM tempExcess where pol=?";
                    SQLCommand.Connection.Open();
                    SQLCommand.CommandText = SQLStr;
                    SQLCommand.Parameters.Clear();
                    SQLCommand.Parameters.AddWithValue("POL", DataGridView4.Rows[RowCount].Cells[0].Value);
                    SQLCommand.ExecuteNonQuery();
                    SQLCommand.Connection.Close();
                    SQLStr = "DELETE * FROM tempS_UP where pol=?";
                    SQLCommand.Connection.Open();
                    SQLCommand.CommandText = SQLStr;
                    SQLCommand.Parameters.Clear();
                    SQLCommand.Parameters.AddWithValue("POL", DataGridView4.Rows[RowCount].Cells[0].Value);
                    SQLCommand.ExecuteNonQuery();
                    SQLCommand.Connection.Close();
                }
            }
            // Passing the row count sets the bar to its Maximum, so it shows as full.
            ProgressUpdate(DataGridView4.Rows.Count, "Update Finished");
            Connection.Close();
        }
        /// <summary>
        /// Asks for the output path, then reloads all thirteen field lists from their templates
        /// before writing, so template edits made since the last export are picked up. If the user
        /// cancels, nothing is read or written.
        /// </summary>
        public void OutputNewRecord()
        {

            var SaveDlg = new SaveFileDialog();
            SaveDlg.Filter = "HARP CEIDARS 2.5 Transaction File (*.tra)|*.tra";
            SaveDlg.FilterIndex = 2;
            SaveDlg.RestoreDirectory = true;
            // The dialog asks before replacing an existing file, so WriteCSVFile can open the
            // chosen path for overwrite without asking again.
            SaveDlg.OverwritePrompt = true;
            SaveDlg.Title = "Save As";
            // The extension is appended when the name typed in the dialog has none.
            SaveDlg.DefaultExt = ".tra";
            if (SaveDlg.ShowDialog() == DialogResult.OK)
            {
                DestFile = SaveDlg.FileName;
                // The PopTem calls must all finish before WriteCSVFile, because each table block
                // writes rows only when its array is non-null.
                PopTemFAC();
                PopTemRSK();
                PopTemSTK();
                PopTemDEV();
                PopTemPRO();
                PopTemEMS();
                PopTemEXCESS();
                PopTemSUP();
                PopTemBLDG();
                PopTemBLDGPNTS();
                PopTemPROP();
                PopTemPROPPNTS();
                PopTemRECEP();
                WriteCSVFile();
            }


        }

        /// <summary>
        /// Writes a header line, then one line per row for each of thirteen working tables, in a
        /// fixed order. Four template names take constant values: TRANS_ID gets the table's record
        /// code, ACTION gets A, OPERATOR gets NA and TDATE gets the export date as yyyyMMdd. Every
        /// other name is looked up in the row by column name, so a template name the table lacks
        /// throws IndexOutOfRangeException. One connection and one command are reused, opened and
        /// closed around each table.
        /// </summary>
        public void WriteCSVFile()
        {
            string fValue;
            OleDbCommand SQLCommand;
            int i;
            DateTime TestCreationDate;
            OleDbDataReader dr;
            string LN;
            // The StreamWriter creates or overwrites DestFile. The dialog has already asked before
            // overwriting. Like the connection below, it is closed even when an exception stops
            // the export.
            using var SR = new StreamWriter(DestFile);
            LN = "";
            fValue = "";
            i = 0;
            // The time is read once, so the header and every TDATE field carry the same moment.
            TestCreationDate = DateTime.Now;
            // The header holds the quoted code CEIDARS25 and a quoted description that ends with
            // the creation time, formatted by the Visual Basic date conversion.
            SR.WriteLine("\"CEIDARS25\",\"HARP/CEIDARS 2.5 transaction file generated " + Conversions.ToString(TestCreationDate) + "\"");

            using OleDbConnection Connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + TestDBFName + "");
            SQLCommand = new OleDbCommand();
            SQLCommand.CommandText = "SELECT * FROM TempFACILITY";
            SQLCommand.Connection = Connection;
            SQLCommand.Connection.Open();
            // The reader opens even when FACArray is null. The null test comes first in the loop
            // condition, so in that case no row is read and the block only closes the reader.
            dr = SQLCommand.ExecuteReader();
            while (FACArray != null && dr.Read())
            {
                LN = "";
                // UBound returns the last index, so the loop runs once per field name. For three
                // names, i takes the values 0, 1 and 2.
                int loopTo = Information.UBound(FACArray, 1);
                for (i = 0; i <= loopTo; i++)
                {
                    // The constant values already carry their own quotes, and they skip the
                    // type-based quoting further down.
                    if (FACArray[i] == "TRANS_ID")
                    {
                        fValue = "\"FAC\"";
                    }
                    else if (FACArray[i] == "ACTION")
                    {
                        fValue = "\"A\"";
                    }
                    else if (FACArray[i] == "OPERATOR")
                    {
                        fValue = "\"NA\"";
                    }
                    else if (FACArray[i] == "TDATE")
                    {
                        // The export date is written bare, as eight digits: year, month and day.
                        fValue = Strings.Format(TestCreationDate, "yyyyMMdd");
                    }
                    else
                    {
                        if (Information.IsDBNull(dr[FACArray[i]].ToString()))
                        {
                            fValue = "";
                        }
                        else
                        {
                            // A DBNull column value converts to an empty string here, so a null is
                            // written as an empty field, which text columns still wrap in quotes.
                            fValue = dr[FACArray[i]].ToString();
                            // FACU_D is the one date column in this table. A non-empty value is
                            // parsed under the current culture and rewritten as yyyyMMdd, and an
                            // empty one stays empty.
                            if (FACArray[i] == "FACU_D" && fValue != "")
                            {
                                fValue = Strings.Format(Convert.ToDateTime(fValue), "yyyyMMdd");
                            }
                        }
                        string fType;
                        // Quoting depends on the column's .NET type, not on the value. Text
                        // columns get double quotes, even when empty (""), while numeric and date
                        // columns are written bare. A quote inside a value is doubled.
                        fType = dr.GetFieldType(dr.GetOrdinal(FACArray[i])).ToString();
                        if (fType.ToUpper() == "SYSTEM.STRING")
                        {
                            fValue = "\"" + fValue.Replace("\"", "\"\"") + "\"";
                        }
                    }
                    // Each value is prefixed with a comma. For values a, b and c the line becomes
                    // ,a,b,c before the leading comma is removed below.
                    LN = LN + "," + fValue;
                }
                if (LN.StartsWith(","))
                {
                    // Only the first character is removed, so ,a,b,c becomes a,b,c. An empty bare
                    // first value keeps its place: ,,x becomes ,x, which is still an empty first
                    // field followed by x.
                    LN = LN.Substring(1, checked(LN.Length - 1));
                }
                SR.WriteLine(LN);
            }
            // The reader has to be closed before the connection closes and before the command runs
            // its next query, because the connection allows only one open reader at a time.
            dr.Close();
            // Close, rather than disposal, leaves the same connection object able to be reopened
            // for the next table.
            Connection.Close();

            // The TempRSK block follows the facility layout but has no date column to reformat.
            SQLCommand.CommandText = "SELECT * FROM TempRSK";
            SQLCommand.Connection = Connection;
            SQLCommand.Connection.Open();
            dr = SQLCommand.ExecuteReader();
            while (RSKArray != null && dr.Read())
            {
                LN = "";
                int loopTo1 = Information.UBound(RSKArray, 1);
                for (i = 0; i <= loopTo1; i++)
                {
                    if (RSKArray[i] == "TRANS_ID")
                    {
                        fValue = "\"RSK\"";
                    }
                    else if (RSKArray[i] == "ACTION")
                    {
                        fValue = "\"A\"";
                    }
                    else if (RSKArray[i] == "OPERATOR")
                    {
                        fValue = "\"NA\"";
                    }
                    else if (RSKArray[i] == "TDATE")
                    {
                        fValue = Strings.Format(TestCreationDate, "yyyyMMdd");
                    }
                    else
                    {
                        if (Information.IsDBNull(dr[RSKArray[i]].ToString()))
                        {
                            fValue = "";
                        }
                        else
                        {
                            fValue = dr[RSKArray[i]].ToString();
                        }
                        string fType;
                        fType = dr.GetFieldType(dr.GetOrdinal(RSKArray[i])).ToString();
                        if (fType.ToUpper() == "SYSTEM.STRING")
                        {
                            fValue = "\"" + fValue.Replace("\"", "\"\"") + "\"";
                        }
                    }
                    LN = LN + "," + fValue;
                }
                if (LN.StartsWith(","))
                {
                    LN = LN.Substring(1, checked(LN.Length - 1));
                }
                SR.WriteLine(LN);
            }
            dr.Close();
            Connection.Close();
            // The TempSTACK block is written with the record code STK and reformats STKU_D.
            SQLCommand.CommandText = "SELECT * FROM TempSTACK";
            SQLCommand.Connection = Connection;
            SQLCommand.Connection.Open();
            dr = SQLCommand.ExecuteReader();
            while (STKArray != null && dr.Read())
            {
                LN = "";
                int loopTo2 = Information.UBound(STKArray, 1);
                for (i = 0; i <= loopTo2; i++)
                {
                    if (STKArray[i] == "TRANS_ID")
                    {
                        fValue = "\"STK\"";
                    }
                    else if (STKArray[i] == "ACTION")
                    {
                        fValue = "\"A\"";
                    }
                    else if (STKArray[i] == "OPERATOR")
                    {
                        fValue = "\"NA\"";
                    }
                    else if (STKArray[i] == "TDATE")
                    {
                        fValue = Strings.Format(TestCreationDate, "yyyyMMdd");
                    }
                    else
                    {
                        if (Information.IsDBNull(dr[STKArray[i]].ToString()))
                        {
                            fValue = "";
                        }
                        else
                        {
                            fValue = dr[STKArray[i]].ToString();
                            // Same date rewrite as the facility block, applied here to STKU_D.
                            // Convert.ToDateTime throws FormatException on text that is not a
                            // date, which ends the export and leaves a partial file.
                            if (STKArray[i] == "STKU_D" && fValue != "")
                            {
                                fValue = Strings.Format(Convert.ToDateTime(fValue), "yyyyMMdd");
                            }
                        }
                        string fType;
                        fType = dr.GetFieldType(dr.GetOrdinal(STKArray[i])).ToString();
                        if (fType.ToUpper() == "SYSTEM.STRING")
                        {
                            fValue = "\"" + fValue.Replace("\"", "\"\"") + "\"";
                        }
                    }
                    LN = LN + "," + fValue;
                }
                if (LN.StartsWith(","))
                {
                    LN = LN.Substring(1, checked(LN.Length - 1));
                }
                SR.WriteLine(LN);
            }
            dr.Close();
            Connection.Close();
            // The TempDEVICE block is written with the record code DEV.
            SQLCommand.CommandText = "SELECT * FROM TempDEVICE";
            SQLCommand.Connection = Connection;
            SQLCommand.Connection.Open();
            dr = SQLCommand.ExecuteReader();
            while (DEVArray != null && dr.Read())
            {
                LN = "";
                int loopTo3 = Information.UBound(DEVArray, 1);
                for (i = 0; i <= loopTo3; i++)
                {
                    if (DEVArray[i] == "TRANS_ID")
                    {
                        fValue = "\"DEV\"";
                    }
                    else if (DEVArray[i] == "ACTION")
                    {
                        fValue = "\"A\"";
                    }
                    else if (DEVArray[i] == "OPERATOR")
                    {
                        fValue = "\"NA\"";
                    }
                    else if (DEVArray[i] == "TDATE")
                    {
                        fValue = Strings.Format(TestCreationDate, "yyyyMMdd");
                    }
                    else
                    {
                        if (Information.IsDBNull(dr[DEVArray[i]].ToString()))
                        {
                            fValue = "";
                        }
                        else
                        {
                            fValue = dr[DEVArray[i]].ToString();
                            // DEVU_D gets the same yyyyMMdd rewrite, and it throws the same
                            // FormatException on text that is not a date.
                            if (DEVArray[i] == "DEVU_D" && fValue != "")
                            {
                                fValue = Strings.Format(Convert.ToDateTime(fValue), "yyyyMMdd");
                            }
                        }
                        string fType;
                        fType = dr.GetFieldType(dr.GetOrdinal(DEVArray[i])).ToString();
                        if (fType.ToUpper() == "SYSTEM.STRING")
                        {
                            fValue = "\"" + fValue.Replace("\"", "\"\"") + "\"";
                        }
                    }
                    LN = LN + "," + fValue;
                }
                if (LN.StartsWith(","))
                {
                    LN = LN.Substring(1, checked(LN.Length - 1));
                }
                SR.WriteLine(LN);
            }
            dr.Close();
            Connection.Close();
            // The TempPROCESS block is written with the record code PRO.
            SQLCommand.CommandText = "SELECT * FROM TempPROCESS";
            SQLCommand.Connection = Connection;
            SQLCommand.Connection.Open();
            dr = SQLCommand.ExecuteReader();
            while (PROArray != null && dr.Read())
            {
                LN = "";
                int loopTo4 = Information.UBound(PROArray, 1);
                for (i = 0; i <= loopTo4; i++)
                {
                    if (PROArray[i] == "TRANS_ID")
                    {
                        fValue = "\"PRO\"";
                    }
                    else if (PROArray[i] == "ACTION")
                    {
                        fValue = "\"A\"";
                    }
                    else if (PROArray[i] == "OPERATOR")
                    {
                        fValue = "\"NA\"";
                    }
                    else if (PROArray[i] == "TDATE")
                    {
                        fValue = Strings.Format(TestCreationDate, "yyyyMMdd");
                    }
                    else
                    {
                        if (Information.IsDBNull(dr[PROArray[i]].ToString()))
                        {
                            fValue = "";
                        }
                        else
                        {
                            fValue = dr[PROArray[i]].ToString();
                            // PRUP is the process table's date column and is rewritten as yyyyMMdd
                            // when it is non-empty.
                            if (PROArray[i] == "PRUP" && fValue != "")
                            {
                                fValue = Strings.Format(Convert.ToDateTime(fValue), "yyyyMMdd");
                            }
                        }
                        string fType;
                        fType = dr.GetFieldType(dr.GetOrdinal(PROArray[i])).ToString();
                        if (fType.ToUpper() == "SYSTEM.STRING")
                        {
                            fValue = "\"" + fValue.Replace("\"", "\"\"") + "\"";
                        }
                    }
                    LN = LN + "," + fValue;
                }
                if (LN.StartsWith(","))
                {
                    LN = LN.Substring(1, checked(LN.Length - 1));
                }
                SR.WriteLine(LN);
            }
            dr.Close();
            Connection.Close();
            // TempEMISSION is read after updateEmissions and deleteUnknown have run, so its lines
            // carry the replacement pollutant IDs and lack the deleted rows.
            SQLCommand.CommandText = "SELECT * FROM TempEMISSION";
            SQLCommand.Connection = Connection;
            SQLCommand.Connection.Open();
            dr = SQLCommand.ExecuteReader();
            while (EMSArray != null && dr.Read())
            {
                LN = "";
                int loopTo5 = Information.UBound(EMSArray, 1);
                for (i = 0; i <= loopTo5; i++)
                {
                    if (EMSArray[i] == "TRANS_ID")
                    {
                        fValue = "\"EMS\"";
                    }
                    else if (EMSArray[i] == "ACTION")
                    {
                        fValue = "\"A\"";
                    }
                    else if (EMSArray[i] == "OPERATOR")
                    {
                        fValue = "\"NA\"";
                    }
                    else if (EMSArray[i] == "TDATE")
                    {
                        fValue = Strings.Format(TestCreationDate, "yyyyMMdd");
                    }
                    else
                    {
                        if (Information.IsDBNull(dr[EMSArray[i]].ToString()))
                        {
                            fValue = "";
                        }
                        else
                        {
                            fValue = dr[EMSArray[i]].ToString();
                            // EMSUP is the emission table's date column and is rewritten as
                            // yyyyMMdd when it is non-empty.
                            if (EMSArray[i] == "EMSUP" && fValue != "")
                            {
                                fValue = Strings.Format(Convert.ToDateTime(fValue), "yyyyMMdd");
                            }
                        }
                        string fType;
                        fType = dr.GetFieldType(dr.GetOrdinal(EMSArray[i])).ToString();
                        if (fType.ToUpper() == "SYSTEM.STRING")
                        {
                            fValue = "\"" + fValue.Replace("\"", "\"\"") + "\"";
                        }
                    }
                    LN = LN + "," + fValue;
                }
                if (LN.StartsWith(","))
                {
                    LN = LN.Substring(1, checked(LN.Length - 1));
                }
                SR.WriteLine(LN);
            }
            dr.Close();
            Connection.Close();
            // The TempEXCESS block reflects updateExcess and the excess deletes, and it is written
            // with the record code EXC.
            SQLCommand.CommandText = "SELECT * FROM TempEXCESS";
            SQLCommand.Connection = Connection;
            SQLCommand.Connection.Open();
            dr = SQLCommand.ExecuteReader();
            while (EXCESSArray != null && dr.Read())
            {
                LN = "";
                int loopTo6 = Information.UBound(EXCESSArray, 1);
                for (i = 0; i <= loopTo6; i++)
                {
                    if (EXCESSArray[i] == "TRANS_ID")
                    {
                        fValue = "\"EXC\"";
                    }
                    else if (EXCESSArray[i] == "ACTION")
                    {
                        fValue = "\"A\"";
                    }
                    else if (EXCESSArray[i] == "OPERATOR")
                    {
                        fValue = "\"NA\"";
                    }
                    else if (EXCESSArray[i] == "TDATE")
                    {
                        fValue = Strings.Format(TestCreationDate, "yyyyMMdd");
                    }
                    else
                    {
                        if (Information.IsDBNull(dr[EXCESSArray[i]].ToString()))
                        {
                            fValue = "";
                        }
                        else
                        {
                            fValue = dr[EXCESSArray[i]].ToString();
                        }
                        string fType;
                        fType = dr.GetFieldType(dr.GetOrdinal(EXCESSArray[i])).ToString();
                        if (fType.ToUpper() == "SYSTEM.STRING")
                        {
                            fValue = "\"" + fValue.Replace("\"", "\"\"") + "\"";
                        }
                    }
                    LN = LN + "," + fValue;
                }
                if (LN.StartsWith(","))
                {
                    LN = LN.Substring(1, checked(LN.Length - 1));
                }
                SR.WriteLine(LN);
            }
            dr.Close();
            Connection.Close();
            // The TempS_UP block reflects updateSupplemental and the supplemental deletes, and it
            // is written with the record code SUP.
            SQLCommand.CommandText = "SELECT * FROM TempS_UP";
            SQLCommand.Connection = Connection;
            SQLCommand.Connection.Open();
            dr = SQLCommand.ExecuteReader();
            while (SUPArray != null && dr.Read())
            {
                LN = "";
                int loopTo7 = Information.UBound(SUPArray, 1);
                for (i = 0; i <= loopTo7; i++)
                {
                    if (SUPArray[i] == "TRANS_ID")
                    {
                        fValue = "\"SUP\"";
                    }
                    else if (SUPArray[i] == "ACTION")
                    {
                        fValue = "\"A\"";
                    }
                    else if (SUPArray[i] == "OPERATOR")
                    {
                        fValue = "\"NA\"";
                    }
                    else if (SUPArray[i] == "TDATE")
                    {
                        fValue = Strings.Format(TestCreationDate, "yyyyMMdd");
                    }
                    else
                    {
                        if (Information.IsDBNull(dr[SUPArray[i]].ToString()))
                        {
                            fValue = "";
                        }
                        else
                        {
                            fValue = dr[SUPArray[i]].ToString();
                        }
                        string fType;
                        fType = dr.GetFieldType(dr.GetOrdinal(SUPArray[i])).ToString();
                        if (fType.ToUpper() == "SYSTEM.STRING")
                        {
                            fValue = "\"" + fValue.Replace("\"", "\"\"") + "\"";
                        }
                    }
                    LN = LN + "," + fValue;
                }
                if (LN.StartsWith(","))
                {
                    LN = LN.Substring(1, checked(LN.Length - 1));
                }
                SR.WriteLine(LN);
            }
            dr.Close();
            Connection.Close();
            // The TempBLDG block is written with the record code BLD. It has no date column to
            // reformat.
            SQLCommand.CommandText = "SELECT * FROM TempBLDG";
            SQLCommand.Connection = Connection;
            SQLCommand.Connection.Open();
            dr = SQLCommand.ExecuteReader();
            while (BLDGArray != null && dr.Read())
            {
                LN = "";
                int loopTo8 = Information.UBound(BLDGArray, 1);
                for (i = 0; i <= loopTo8; i++)
                {
                    if (BLDGArray[i] == "TRANS_ID")
                    {
                        fValue = "\"BLD\"";
                    }
                    else if (BLDGArray[i] == "ACTION")
                    {
                        fValue = "\"A\"";
                    }
                    else if (BLDGArray[i] == "OPERATOR")
                    {
                        fValue = "\"NA\"";
                    }
                    else if (BLDGArray[i] == "TDATE")
                    {
                        fValue = Strings.Format(TestCreationDate, "yyyyMMdd");
                    }
                    else
                    {
                        if (Information.IsDBNull(dr[BLDGArray[i]].ToString()))
                        {
                            fValue = "";
                        }
                        else
                        {
                            fValue = dr[BLDGArray[i]].ToString();
                        }
                        string fType;
                        fType = dr.GetFieldType(dr.GetOrdinal(BLDGArray[i])).ToString();
                        if (fType.ToUpper() == "SYSTEM.STRING")
                        {
                            fValue = "\"" + fValue.Replace("\"", "\"\"") + "\"";
                        }
                    }
                    LN = LN + "," + fValue;
                }
                if (LN.StartsWith(","))
                {
                    LN = LN.Substring(1, checked(LN.Length - 1));
                }
                SR.WriteLine(LN);
            }
            dr.Close();
            Connection.Close();
            // The TempBLDGPNTS block is written with the record code BLP.
            SQLCommand.CommandText = "SELECT * FROM TempBLDGPNTS";
            SQLCommand.Connection = Connection;
            SQLCommand.Connection.Open();
            dr = SQLCommand.ExecuteReader();
            while (BLDGPNTSArray != null && dr.Read())
            {
                LN = "";
                int loopTo9 = Information.UBound(BLDGPNTSArray, 1);
                for (i = 0; i <= loopTo9; i++)
                {
                    if (BLDGPNTSArray[i] == "TRANS_ID")
                    {
                        fValue = "\"BLP\"";
                    }
                    else if (BLDGPNTSArray[i] == "ACTION")
                    {
                        fValue = "\"A\"";
                    }
                    else if (BLDGPNTSArray[i] == "OPERATOR")
                    {
                        fValue = "\"NA\"";
                    }
                    else if (BLDGPNTSArray[i] == "TDATE")
                    {
                        fValue = Strings.Format(TestCreationDate, "yyyyMMdd");
                    }
                    else
                    {
                        if (Information.IsDBNull(dr[BLDGPNTSArray[i]].ToString()))
                        {
                            fValue = "";
                        }
                        else
                        {
                            fValue = dr[BLDGPNTSArray[i]].ToString();
                        }
                        string fType;
                        fType = dr.GetFieldType(dr.GetOrdinal(BLDGPNTSArray[i])).ToString();
                        if (fType.ToUpper() == "SYSTEM.STRING")
                        {
                            fValue = "\"" + fValue.Replace("\"", "\"\"") + "\"";
                        }
                    }
                    LN = LN + "," + fValue;
                }
                if (LN.StartsWith(","))
                {
                    LN = LN.Substring(1, checked(LN.Length - 1));
                }
                SR.WriteLine(LN);
            }
            dr.Close();
            Connection.Close();
            // The TempPROP block is written with the record code PRT.
            SQLCommand.CommandText = "SELECT * FROM TempPROP";
            SQLCommand.Connection = Connection;
            SQLCommand.Connection.Open();
            dr = SQLCommand.ExecuteReader();
            while (PROPArray != null && dr.Read())
            {
                LN = "";
                int loopTo10 = Information.UBound(PROPArray, 1);
                for (i = 0; i <= loopTo10; i++)
                {
                    if (PROPArray[i] == "TRANS_ID")
                    {
                        fValue = "\"PRT\"";
                    }
                    else if (PROPArray[i] == "ACTION")
                    {
                        fValue = "\"A\"";
                    }
                    else if (PROPArray[i] == "OPERATOR")
                    {
                        fValue = "\"NA\"";
                    }
                    else if (PROPArray[i] == "TDATE")
                    {
                        fValue = Strings.Format(TestCreationDate, "yyyyMMdd");
                    }
                    else
                    {
                        if (Information.IsDBNull(dr[PROPArray[i]].ToString()))
                        {
                            fValue = "";
                        }
                        else
                        {
                            fValue = dr[PROPArray[i]].ToString();
                        }
                        string fType;
                        fType = dr.GetFieldType(dr.GetOrdinal(PROPArray[i])).ToString();
                        if (fType.ToUpper() == "SYSTEM.STRING")
                        {
                            fValue = "\"" + fValue.Replace("\"", "\"\"") + "\"";
                        }
                    }
                    LN = LN + "," + fValue;
                }
                if (LN.StartsWith(","))
                {
                    LN = LN.Substring(1, checked(LN.Length - 1));
                }
                SR.WriteLine(LN);
            }
            dr.Close();
            Connection.Close();
            // The TempPROPPNTS block is written with the record code PRP.
            SQLCommand.CommandText = "SELECT * FROM TempPROPPNTS";
            SQLCommand.Connection = Connection;
            SQLCommand.Connection.Open();
            dr = SQLCommand.ExecuteReader();
            while (PROPPNTSArray != null && dr.Read())
            {
                LN = "";
                int loopTo11 = Information.UBound(PROPPNTSArray, 1);
                for (i = 0; i <= loopTo11; i++)
                {
                    if (PROPPNTSArray[i] == "TRANS_ID")
                    {
                        fValue = "\"PRP\"";
                    }
                    else if (PROPPNTSArray[i] == "ACTION")
                    {
                        fValue = "\"A\"";
                    }
                    else if (PROPPNTSArray[i] == "OPERATOR")
                    {
                        fValue = "\"NA\"";
                    }
                    else if (PROPPNTSArray[i] == "TDATE")
                    {
                        fValue = Strings.Format(TestCreationDate, "yyyyMMdd");
                    }
                    else
                    {
                        if (Information.IsDBNull(dr[PROPPNTSArray[i]].ToString()))
                        {
                            fValue = "";
                        }
                        else
                        {
                            fValue = dr[PROPPNTSArray[i]].ToString();
                        }
                        string fType;
                        fType = dr.GetFieldType(dr.GetOrdinal(PROPPNTSArray[i])).ToString();
                        if (fType.ToUpper() == "SYSTEM.STRING")
                        {
                            fValue = "\"" + fValue.Replace("\"", "\"\"") + "\"";
                        }
                    }
                    LN = LN + "," + fValue;
                }
                if (LN.StartsWith(","))
                {
                    LN = LN.Substring(1, checked(LN.Length - 1));
                }
                SR.WriteLine(LN);
            }
            dr.Close();
            Connection.Close();
            // The TempRECEP block is the last one, written with the record code REC.
            SQLCommand.CommandText = "SELECT * FROM TempRECEP";
            SQLCommand.Connection = Connection;
            SQLCommand.Connection.Open();
            dr = SQLCommand.ExecuteReader();
            while (RECEPArray != null && dr.Read())
            {
                LN = "";
                int loopTo12 = Information.UBound(RECEPArray, 1);
                for (i = 0; i <= loopTo12; i++)
                {
                    if (RECEPArray[i] == "TRANS_ID")
                    {
                        fValue = "\"REC\"";
                    }
                    else if (RECEPArray[i] == "ACTION")
                    {
                        fValue = "\"A\"";
                    }
                    else if (RECEPArray[i] == "OPERATOR")
                    {
                        fValue = "\"NA\"";
                    }
                    else if (RECEPArray[i] == "TDATE")
                    {
                        fValue = Strings.Format(TestCreationDate, "yyyyMMdd");
                    }
                    else
                    {
                        if (Information.IsDBNull(dr[RECEPArray[i]].ToString()))
                        {
                            fValue = "";
                        }
                        else
                        {
                            fValue = dr[RECEPArray[i]].ToString();
                        }
                        string fType;
                        fType = dr.GetFieldType(dr.GetOrdinal(RECEPArray[i])).ToString();
                        if (fType.ToUpper() == "SYSTEM.STRING")
                        {
                            fValue = "\"" + fValue.Replace("\"", "\"\"") + "\"";
                        }
                    }
                    LN = LN + "," + fValue;
                }
                if (LN.StartsWith(","))
                {
                    LN = LN.Substring(1, checked(LN.Length - 1));
                }
                SR.WriteLine(LN);
            }
            dr.Close();
            Connection.Close();

            // Closing flushes the buffered text to disk. The using declaration then disposes the
            // writer, which is already closed, so nothing more happens.
            SR.Close();
        }
        /// <summary>
        /// For each grid row, sets POL to the replacement ID in every TempS_UP row that matches the
        /// row's FACID, CO, AB, DIS, old POL and YEAR. One connection stays open for the whole
        /// loop. Rows sharing all of those values are changed together by the first statement. A
        /// later grid row with the same key then matches nothing, because POL already holds the new
        /// value.
        /// </summary>
        public void updateSupplemental()
        {
            OleDbCommand SQLCommand;
            OleDbConnection Connection;
            // RowNum counts the grid rows the loop walks. It feeds the progress text and nothing else.
            int RowNum = DataGridView3.Rows.Count;

            Connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + TestDBFName + "");
            SQLCommand = new OleDbCommand();
            SQLCommand.Connection = Connection;
            SQLCommand.Connection.Open();
            StatusLabel1.Text = "Update Status";
            ProgressBar1.Maximum = DataGridView3.Rows.Count;
            ProgressBar1.Minimum = 0;
            ProgressBar1.Value = 0;
            {
                string SQLStr;
                int RowCount;
                int loopTo = checked(DataGridView3.Rows.Count - 1);
                for (RowCount = 0; RowCount <= loopTo; RowCount++)
                {
                    ProgressUpdate(RowCount, "Updating " + Conversions.ToString(RowCount + 1) + " of " + Conversions.ToString(RowNum) + " Records");
                    // OleDb fills ? placeholders by position. The parameters below must therefore
                    // be added in the order the marks appear, new pollutant first and then the
                    // WHERE values, and the names passed to AddWithValue play no part in the
                    // matching.
                    SQLStr = "UPDATE TempS_UP";
                    SQLStr = SQLStr + " SET POL=?";
                    SQLStr = SQLStr + " WHERE FACID=?";
                    SQLStr = SQLStr + " AND CO=?";
                    SQLStr = SQLStr + " AND AB=?";
                    SQLStr = SQLStr + " AND DIS=?";
                    SQLStr = SQLStr + " AND POL=?";
                    SQLStr = SQLStr + " AND YEAR=?";
                    SQLCommand.CommandText = SQLStr;
                    SQLCommand.Parameters.Clear();
                    // Cell 7 is REPLACEMENTID. Cell 6, the replacement abbreviation, is shown in
                    // the grid but not written.
                    SQLCommand.Parameters.AddWithValue("NEWPOL", DataGridView3.Rows[RowCount].Cells[7].Value);
                    SQLCommand.Parameters.AddWithValue("FACID", DataGridView3.Rows[RowCount].Cells[1].Value);
                    SQLCommand.Parameters.AddWithValue("CO", DataGridView3.Rows[RowCount].Cells[2].Value);
                    SQLCommand.Parameters.AddWithValue("AB", DataGridView3.Rows[RowCount].Cells[3].Value);
                    SQLCommand.Parameters.AddWithValue("DIS", DataGridView3.Rows[RowCount].Cells[4].Value);
                    // Matching on the old pollutant keeps other pollutants of the same facility
                    // and year unchanged. A key cell that holds DBNull matches no row, because =
                    // with NULL is never true in SQL.
                    SQLCommand.Parameters.AddWithValue("POL", DataGridView3.Rows[RowCount].Cells[5].Value);
                    SQLCommand.Parameters.AddWithValue("YEAR", DataGridView3.Rows[RowCount].Cells[0].Value);
                    // The count of affected rows is returned but discarded, so a grid row that
                    // matches nothing passes without any message.
                    SQLCommand.ExecuteNonQuery();
                }
            }
            // Finishes with the bar full, at the Maximum set above, and the status text reporting
            // the end of the pass.
            ProgressUpdate(DataGridView3.Rows.Count, "Update Finished");
            Connection.Close();

        }
        /// <summary>
        /// For each grid row, sets POL to the replacement ID in the TempEXCESS rows that match
        /// FACID, CO, AB, DIS, DEV, PROID, old POL and YEAR. That is nine positional parameters,
        /// with the new value first. The same connection stays open for every row of the loop.
        /// </summary>
        public void updateExcess()
        {
            OleDbCommand SQLCommand;
            OleDbConnection Connection;
            int RowNum = DataGridView2.Rows.Count;

            Connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + TestDBFName + "");
            SQLCommand = new OleDbCommand();
            SQLCommand.Connection = Connection;
            SQLCommand.Connection.Open();
            StatusLabel1.Text = "Update Status";
            ProgressBar1.Maximum = DataGridView2.Rows.Count;
            ProgressBar1.Minimum = 0;
            ProgressBar1.Value = 0;
            {
                string SQLStr;
                int RowCount;
                int loopTo = checked(DataGridView2.Rows.Count - 1);
                for (RowCount = 0; RowCount <= loopTo; RowCount++)
                {
                    ProgressUpdate(RowCount, "Updating " + Conversions.ToString(RowCount + 1) + " of " + Conversions.ToString(RowNum) + " Records");

                    SQLStr = "UPDATE TempEXCESS";
                    SQLStr = SQLStr + " SET POL=?";
                    SQLStr = SQLStr + " WHERE FACID=?";
                    SQLStr = SQLStr + " AND CO=?";
                    SQLStr = SQLStr + " AND AB=?";
                    SQLStr = SQLStr + " AND DIS=?";
                    SQLStr = SQLStr + " AND DEV=?";
                    SQLStr = SQLStr + " AND PROID=?";
                    SQLStr = SQLStr + " AND POL=?";
                    SQLStr = SQLStr + " AND YEAR=?";
                    SQLCommand.CommandText = SQLStr;
                    SQLCommand.Parameters.Clear();
                    // Cell 9 is REPLACEMENTID from the excess grid's join. Cell 8, the
                    // abbreviation, is not used.
                    SQLCommand.Parameters.AddWithValue("NEWPOL", DataGridView2.Rows[RowCount].Cells[9].Value);
                    SQLCommand.Parameters.AddWithValue("FACID", DataGridView2.Rows[RowCount].Cells[1].Value);
                    SQLCommand.Parameters.AddWithValue("CO", DataGridView2.Rows[RowCount].Cells[2].Value);
                    SQLCommand.Parameters.AddWithValue("AB", DataGridView2.Rows[RowCount].Cells[3].Value);
                    SQLCommand.Parameters.AddWithValue("DIS", DataGridView2.Rows[RowCount].Cells[4].Value);
                    SQLCommand.Parameters.AddWithValue("DEV", DataGridView2.Rows[RowCount].Cells[5].Value);
                    SQLCommand.Parameters.AddWithValue("PROID", DataGridView2.Rows[RowCount].Cells[6].Value);
                    // Cell 7 holds the pollutant as it was when the grid was loaded. If a
                    // conversion lists the same pollutant twice, the second grid row finds POL
                    // already changed and updates nothing.
                    SQLCommand.Parameters.AddWithValue("POL", DataGridView2.Rows[RowCount].Cells[7].Value);
                    SQLCommand.Parameters.AddWithValue("YEAR", DataGridView2.Rows[RowCount].Cells[0].Value);
                    SQLCommand.ExecuteNonQuery();
                }
            }
            ProgressUpdate(DataGridView2.Rows.Count, "Update Finished");
            Connection.Close();

        }
        /// <summary>
        /// For each grid row, sets POL to the replacement ID in the TempEMISSION rows that match
        /// the row's key and old pollutant. For a row holding POL p and REPLACEMENTID r, the
        /// statement runs SET POL=r WHERE FACID, CO, AB, DIS, DEV, PROID and YEAR match and POL=p.
        /// This pass runs first in the click handler, before the deletes.
        /// </summary>
        public void updateEmissions()
        {
            OleDbCommand SQLCommand;
            OleDbConnection Connection;
            int RowNum = DataGridView1.Rows.Count;

            Connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + TestDBFName + "");
            SQLCommand = new OleDbCommand();
            SQLCommand.Connection = Connection;
            SQLCommand.Connection.Open();
            StatusLabel1.Text = "Update Status";
            ProgressBar1.Maximum = DataGridView1.Rows.Count;
            ProgressBar1.Minimum = 0;
            ProgressBar1.Value = 0;
            {
                string SQLStr;
                int RowCount;
                int loopTo = checked(DataGridView1.Rows.Count - 1);
                for (RowCount = 0; RowCount <= loopTo; RowCount++)
                {
                    ProgressUpdate(RowCount, "Updating " + Conversions.ToString(RowCount + 1) + " of " + Conversions.ToString(RowNum) + " Records");

                    SQLStr = "UPDATE TempEMISSION";
                    SQLStr = SQLStr + " SET POL=?";
                    SQLStr = SQLStr + " WHERE FACID=?";
                    SQLStr = SQLStr + " AND CO=?";
                    SQLStr = SQLStr + " AND AB=?";
                    SQLStr = SQLStr + " AND DIS=?";
                    SQLStr = SQLStr + " AND DEV=?";
                    SQLStr = SQLStr + " AND PROID=?";
                    SQLStr = SQLStr + " AND POL=?";
                    SQLStr = SQLStr + " AND YEAR=?";
                    SQLCommand.CommandText = SQLStr;
                    SQLCommand.Parameters.Clear();
                    // The new pollutant comes from cell 9, REPLACEMENTID, and is bound first to
                    // fill the SET placeholder.
                    SQLCommand.Parameters.AddWithValue("NEWPOL", DataGridView1.Rows[RowCount].Cells[9].Value);
                    SQLCommand.Parameters.AddWithValue("FACID", DataGridView1.Rows[RowCount].Cells[1].Value);
                    SQLCommand.Parameters.AddWithValue("CO", DataGridView1.Rows[RowCount].Cells[2].Value);
                    SQLCommand.Parameters.AddWithValue("AB", DataGridView1.Rows[RowCount].Cells[3].Value);
                    SQLCommand.Parameters.AddWithValue("DIS", DataGridView1.Rows[RowCount].Cells[4].Value);
                    SQLCommand.Parameters.AddWithValue("DEV", DataGridView1.Rows[RowCount].Cells[5].Value);
                    SQLCommand.Parameters.AddWithValue("PROID", DataGridView1.Rows[RowCount].Cells[6].Value);
                    SQLCommand.Parameters.AddWithValue("POL", DataGridView1.Rows[RowCount].Cells[7].Value);
                    // YEAR is bound last, after POL, to follow the order of the placeholders in
                    // the WHERE clause, even though it is cell 0 in the grid.
                    SQLCommand.Parameters.AddWithValue("YEAR", DataGridView1.Rows[RowCount].Cells[0].Value);
                    SQLCommand.ExecuteNonQuery();
                }
            }
            ProgressUpdate(DataGridView1.Rows.Count, "Update Finished");
            Connection.Close();

        }
    }
}
