/*
 * Wraps one Access database file behind a shared OleDbConnection that is opened on demand for each
 * call. The constructor checks that the file exists, offers to create it through ADOX, and
 * test-opens it to set lConnect. MSQ, MSX and MSD refuse to run while lConnect is false. Each of
 * them routes a statement by its first six characters: a SELECT fills a DataTable named "DATA",
 * and anything else goes to ExecuteNonQuery and yields null. IsExOK and ACCDBError.log carry the
 * outcome, and ZalTab turns a column-structure table into a CREATE TABLE run through MSQ.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Odbc;
using System.Windows;
using System.Net.Mail;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
using System.Data.OleDb;
using ADOX;
using System.IO;

namespace eKasaPrhl
{
	public class AccMDBServer
	{
        /// <summary>
        /// Given to the constructor; its extension chooses the provider both when opening and when
        /// creating the file.
        /// </summary>
        protected string cAccDBPath;
        /// <summary>
        /// Stays null when the file was missing at construction. Methods open it when needed, and
        /// MSQ, MSD, GetTableList and IsTable close it before returning.
        /// </summary>
        public OleDbConnection oConn;
        /// <summary>
        /// True only after the test open in InitServer succeeded; Disconnect sets it back to false.
        /// </summary>
        public bool lConnect;
        /// <summary>
        /// MSQ and MSX set this to true on entry, and to false on a missing connection or any
        /// caught exception. MSD never touches it, so after MSD it still holds the earlier result.
        /// </summary>
        public bool IsExOK;

        /// <summary>
        /// No connection is left open after construction; InitServer only probes the file by
        /// opening and closing it.
        /// </summary>
        public AccMDBServer(string xACCDBPath)
        {
            cAccDBPath = xACCDBPath;
            InitServer();
        }

        private void InitServer()
        {
			// The provider is chosen by the extension of cAccDBPath, .MDB or .ACCDB.
			string cExt = System.IO.Path.GetExtension(cAccDBPath).ToUpper();
            string cPro = "";

            // With the file missing, no connection object is built: oConn stays null and lConnect
            // false whatever the answer, and gMessage becomes "RESTART". A newly created file is
            // therefore only usable through a new instance.
            if (!System.IO.File.Exists(cAccDBPath))
            {
                // The file is created only when the answer equals "Ano".
                if (Functions.TextBoxAN("AccDB Server", "Databáza " + cAccDBPath + " sa nenašla. Vytvoriť novu?") == "Ano")
                    CreateDatabase();

                Functions.gMessage = "RESTART";
            }
            else
            {
                // Any extension other than .MDB, including .ACCDB or none at all, uses ACE 12.0.
                if (cExt == ".MDB")
                    cPro = "Provider=Microsoft.JET.OLEDB.4.0; data source = " + cAccDBPath;
                else
                    cPro = "Provider=Microsoft.ACE.OLEDB.12.0; Mode = 16; Data Source = " + cAccDBPath + "; Persist Security Info = False;";

                oConn = new OleDbConnection(cPro);

                // Open the database first; a file that cannot be opened leaves the state closed.
                try { oConn.Open(); } catch (Exception) { }

                // Open's exceptions are swallowed above, so this state check is the only test of
                // success. A failure shows a message box and leaves lConnect false.
                if (oConn.State != System.Data.ConnectionState.Open)
                {
                    System.Windows.MessageBox.Show("Connection Error");
                    lConnect = false;
                }
                else
                {
                    // Closed at once; each query method reopens it itself.
                    oConn.Close();
                    lConnect = true;
                }
            }

        }



        /// <summary>
        /// An .MDB file is made by Jet 4.0 and any other by ACE 12.0, the providers that
        /// InitServer opens them with.
        /// </summary>
        private void CreateDatabase()
        {
            // Create an instance of the ADOX Catalog.
            ADOX.Catalog cat = new ADOX.Catalog();

            // Set the connection string.
            string constr = @"Provider=Microsoft.ACE.OLEDB.12.0;" + @"Data Source=" + cAccDBPath + ";";
            if (System.IO.Path.GetExtension(cAccDBPath).ToUpper() == ".MDB")
                constr = @"Provider=Microsoft.JET.OLEDB.4.0;" + @"Data Source=" + cAccDBPath + ";";
            // Create the Access DB in the specified location using the Create method.
            cat.Create(constr);
        }

        /// <summary>
        /// After this, oConn is null and lConnect false, so MSQ, MSX and MSD return null at their
        /// lConnect check.
        /// </summary>
        private void Disconnect()
        {
            if (lConnect)
            {
                oConn.Close();
                oConn = null;
            }

            lConnect = false;
        }

        /// <summary>
        /// Runs one statement, reporting failures by message box, log and IsExOK. A SELECT returns
        /// its rows. Every other statement returns null even on success, so callers must look at
        /// IsExOK rather than the result.
        /// </summary>
        public DataTable MSQ(string xStm)
        {
            IsExOK = true;

            DataTable oTable = null;
            if (!lConnect)
            {
                System.Windows.MessageBox.Show("lConnect =  FALSE");
                IsExOK = false;
                return oTable;
            }

            // Open the database first.
            if (oConn.State != System.Data.ConnectionState.Open)
                oConn.Open();

            oTable = new DataTable("DATA"); 

				// Each statement overwrites __STM.TXT in the current directory before it runs, so
				// the file holds only the latest one.
				System.IO.File.WriteAllText(Directory.GetCurrentDirectory() + @"\__STM.TXT", xStm);

                // The first six characters, upper-cased, choose the path. " select" with a leading
                // space takes the non-query branch. A statement shorter than six characters throws
                // from Substring here, outside both try blocks.
                if (xStm.Substring(0, 6).ToUpper() == "SELECT")
                {
                    try
                    {

                        OleDbCommand Command = new OleDbCommand(xStm, oConn);
                        OleDbDataReader DataReader = Command.ExecuteReader();

                        // Load takes its columns from the reader's schema and reads all rows.
                        oTable.Load(DataReader);
                        DataReader.Close();
                    }
                    catch (Exception error)
                    {
                        System.Windows.MessageBox.Show(xStm + "  " + error, "Select error..");
                        WriteErrorLog(xStm, error);
                        // On failure the caller gets null rather than a partly filled table.
                        oTable = null;
                        IsExOK = false;
                    }
                }
                else
                {
                    // The non-SELECT branch always ends with null.
                    oTable = null;
                    try
                    {
                        OleDbCommand Command = new OleDbCommand(xStm.Trim(), oConn);
                        int nNumRowsAf = Command.ExecuteNonQuery();
                        // The affected-row count is not returned; it only overwrites
                        // CSTMRowAf.txt.
                        System.IO.File.WriteAllText(Directory.GetCurrentDirectory() + @"\CSTMRowAf.txt", nNumRowsAf.ToString());
                    }
                    catch (Exception error)
                    {
                        System.Windows.MessageBox.Show(xStm + "  " + error, "SQL cmmnad error..");
                        WriteErrorLog(xStm, error);
                        IsExOK = false;
                    }
                }


            // Reached after either branch because both catch their own errors, so each call ends
            // with the connection closed.
            oConn.Close();

            return oTable;
        }

        /// <summary>
        /// Same routing, statement file and logging as MSQ, but with no message boxes. The
        /// connection is left open after the statement, so later calls reuse it until some other
        /// method closes it.
        /// </summary>
        public DataTable MSX(string xStm)
        {

            IsExOK = true;

            DataTable oTable = null;
            if (!lConnect)
            {
                System.Windows.MessageBox.Show("lConnect =  FALSE");
                IsExOK = false;
                return oTable;
            }

            // Open the database first.
            if (oConn.State != System.Data.ConnectionState.Open)
                oConn.Open();

            oTable = new DataTable("DATA");

            System.IO.File.WriteAllText(Directory.GetCurrentDirectory() + @"\__STM.TXT", xStm);

            if (xStm.Substring(0, 6).ToUpper() == "SELECT")
            {
                try
                {

                    OleDbCommand Command = new OleDbCommand(xStm, oConn);
                    OleDbDataReader DataReader = Command.ExecuteReader();
                    oTable.Load(DataReader);
                    DataReader.Close();
                }
                catch (Exception error)
                {
                    oTable = null;
                    WriteErrorLog(xStm, error);
                    IsExOK = false;
                }
            }
            else
            {
                oTable = null;
                try
                {
                    OleDbCommand Command = new OleDbCommand(xStm.Trim(), oConn);
                    int nNumRowsAf = Command.ExecuteNonQuery();
                    System.IO.File.WriteAllText(Directory.GetCurrentDirectory() + @"\CSTMRowAf.txt", nNumRowsAf.ToString());
                }
                catch (Exception error)
                {
                    IsExOK = false;
                    WriteErrorLog(xStm, error);
                }
            }

            return oTable;
        }

        /// <summary>
        /// Executes only SELECT statements. Any other statement is written to __STM.TXT but not
        /// run, and comes back as an empty "DATA" table with no columns. A failed SELECT shows a
        /// message box and returns null.
        /// </summary>
        public DataTable MSD(string xStm)
        {
            DataTable oTable = null;

            // Unlike MSQ and MSX, a missing connection returns null without a message and without
            // touching IsExOK.
            if (!lConnect)
                return oTable;

            // Open the database first.
            if (oConn.State != System.Data.ConnectionState.Open)
                oConn.Open();

            System.IO.File.WriteAllText(Directory.GetCurrentDirectory() + @"\__STM.TXT", xStm);

            oTable = new DataTable("DATA"); 
                if (xStm.Substring( 0, 6).ToUpper() =="SELECT")
                {
                    try
                    {

                        OleDbCommand Command = new OleDbCommand(xStm, oConn);
                        OleDbDataReader DataReader = Command.ExecuteReader();

                        oTable.Load(DataReader);
                        DataReader.Close();
                    }
                    catch (Exception error)
                    {
                        System.Windows.MessageBox.Show(xStm + "  " + error, "Select error..");
                        oTable = null;
                        WriteErrorLog(xStm, error);
                    }
                }

            oConn.Close();

            return oTable;
        }



        /// <summary>
        /// The four restriction slots are catalog, schema, table name and table type. Only rows of
        /// type "TABLE" come back, so views and system tables are left out. This method does not
        /// check lConnect before using oConn.
        /// </summary>
        public DataTable GetTableList()
        {

            // Open the database first.
            if (oConn.State != System.Data.ConnectionState.Open)
                oConn.Open();

            DataTable SchemaTable;
            object[] Restrictions = { null, null, null, "TABLE" };
            SchemaTable = oConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, Restrictions);

            oConn.Close();

            return SchemaTable;


        }

        /// <summary>
        /// GetTableList closes the connection it finds open, so the final Close here finds it
        /// already closed. The name goes into a DataTable.Select filter. DataTable comparisons
        /// ignore case by default, so "tmpxls" matches a table listed as TMPXLS.
        /// </summary>
        public bool IsTable(string cTableName)
        {

            // Open the database first.
            if (oConn.State != System.Data.ConnectionState.Open)
                oConn.Open();

            bool lReturn = false;
            DataTable aT = GetTableList();
            DataRow[] aD = aT.Select("TABLE_NAME='" + cTableName + "'");
            if (aD.Length > 0 )
                lReturn = true;

            oConn.Close();

            return lReturn;

        }


        /// <summary>
        /// Each row of aPt describes one column: index 1 is the name, 2 a type letter, 3 a width
        /// and 4 the decimals, while index 0 is not read. Example: rows (ID,N,10,0), (NAZOV,C,40),
        /// (MNOZ,N,12,3) with lAutoIncrement true give "create table T (ID COUNTER PRIMARY KEY,
        /// NAZOV CHAR(40), MNOZ FLOAT)".
        /// </summary>
        public void ZalTab(string cNazTab, System.Data.DataTable aPt, bool lAutoIncrement)
        {
            string cExec;
            string cFElemS;
            int i;
            int iRowN = aPt.Rows.Count;

            // A blank table name or an empty structure creates nothing.
            if (cNazTab.Trim().Length == 0 || iRowN == 0)
                return;

            cExec = "";
            cFElemS = "";

            for (i = 0; i <= (iRowN - 1); i++)
            {
                DataRow oRow = aPt.Rows[i];
                string cElem = oRow[1].ToString();
                string cVar = "";
                // A column named TEXT is renamed TEXT_ so the statement does not carry the bare
                // type word as a column name.
                if (cElem == "TEXT")
                    cElem = "TEXT_";
                // Only the first row, when numeric with 0 decimals, can become the COUNTER key;
                // with lAutoIncrement false it is a plain INT.
                if (i == 0 && oRow[2].ToString() == "N" && Convert.ToInt16(oRow[4].ToString())==0)
                {
                    if (lAutoIncrement)
                        cFElemS = "COUNTER PRIMARY KEY";
                    else
                        cFElemS = "INT";
                }
                else if (oRow[2].ToString() == "C")
                {
                    cVar = oRow[3].ToString().Trim();
                    cFElemS = "CHAR(" + cVar + ")";
                }
                else if (oRow[2].ToString() == "N")
                {
                    // Any positive decimal count maps to FLOAT and zero maps to INT; the width is
                    // not used for numbers.
                    if (Convert.ToInt16(oRow[4].ToString()) > 0)
                    {
                        cFElemS = "FLOAT";
                        cVar = oRow[3].ToString().Trim();
                    }
                    else
                    {
                        cFElemS = "INT";
                    }
                }
                else if (oRow[2].ToString() == "L")
                {
                    cFElemS = "BIT";
                }
                else if (oRow[2].ToString() == "D")
                {
                    cFElemS = "DATE";
                }
                else if (oRow[2].ToString() == "M")
                {
                    cFElemS = "TEXT";
                }

                // cFElemS is not cleared between rows. A row with an unlisted type letter
                // therefore reuses the previous row's type, or an empty one on the first row.
                if (cExec.Trim().Length == 0)
                {
                    cExec = cElem + " " + cFElemS;
                }
                else
                {
                    cExec = cExec + ", " + cElem + " " + cFElemS;
                }

            }

            cExec = "create table " + cNazTab + " (" + cExec + ")";

            // Runs through MSQ, so a failed create shows a message box and sets IsExOK false;
            // nothing is returned here.
            MSQ(cExec);

        }


        /// <summary>
        /// Appends to ACCDBError.log in the application base directory, not the current directory
        /// that MSQ writes to. The header text has no line break, so the dashed rule follows it on
        /// the same line.
        /// </summary>
        public static void WriteErrorLog(string xStm, Exception oException)
        {
            var log = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ACCDBError.log");

            var message = new StringBuilder(
                string.Format("Error occurred in {0} at {1}",
                              System.Reflection.Assembly.GetEntryAssembly().Location,
                              System.DateTime.Now.ToString()));
            message.AppendLine("------------------------------------------------------------");
            message.AppendLine("STM - " + xStm);
            message.AppendLine(oException.Message);
            message.AppendLine("Callstack:");
            message.AppendLine(oException.StackTrace);
            message.AppendLine();

            System.IO.File.AppendAllText(log, message.ToString());
        }



    }
}
