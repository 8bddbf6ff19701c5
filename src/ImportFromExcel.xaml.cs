/*
 * A window that loads a spreadsheet, condenses its item rows into one total per run of equal item
 * names, and stores the totals in a TMPXLS table of the working database. The last chosen file
 * name is kept in the shared settings under EXCEL/FILENAME. Import fills oDt and ends with the
 * grid showing the summary. Save then writes whatever the grid shows, so it is meaningful only
 * after an import.
 */
using System;
using System.Windows;
using System.IO;
using System.Data;
using Microsoft.Win32;

namespace eKasaPrhl
{
    /// <summary>
    /// Interaction logic for ImportFromExcel.xaml
    /// </summary>
    public partial class ImportFromExcel : Window
    {
         /// <summary>
         /// Raw sheet rows from the last import, or null before the first one.
         /// </summary>
         protected DataTable oDt;

        public ImportFromExcel()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // On first use, GetString also creates the EXCEL/FILENAME entry with an empty value.
            FileName.Text = Functions.oIni.GetString("EXCEL", "FILENAME", "");
        }


        private void PBHL_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog1 = new Microsoft.Win32.OpenFileDialog();
            openFileDialog1.Filter = "XLSX File (.XLSX)|*.XLSX";

            // Cancelling the dialog leaves both the text box and the stored name unchanged.
            if (openFileDialog1.ShowDialog() == true)
            {
                FileName.Text = openFileDialog1.FileName;
                Functions.oIni.WriteString("EXCEL", "FILENAME", openFileDialog1.FileName.Trim());
            }

        }

        private void PBIM_Click(object sender, RoutedEventArgs e)
        {
            string cName = FileName.Text.Trim();
            // A path that does not exist does nothing and shows no message.
            if (File.Exists(cName))
            {
                // OleDBExcel reads the sheet "Položky dokladu" whatever its second argument; the
                // layout of columns that VypocetDP expects depends on that sheet.
                oDt = Functions.OleDBExcel(cName,2);
                // The raw rows are shown only until VypocetDP replaces the grid's source.
                B1.ItemsSource = oDt.DefaultView;

                VypocetDP();
            }
        }

        /// <summary>
        /// oDt is null until Import has run, so pressing Save first does nothing.
        /// </summary>
        private void PBSA_Click(object sender, RoutedEventArgs e)
        {
            if (oDt != null && oDt.Rows.Count > 0) 
                {
                oDt.TableName = "TMPXLS";
                DoDB();
            }
        }

        /// <summary>
        /// Two passes. The first keeps rows whose column 0 text, trimmed, is longer than 33
        /// characters, taking name, quantity, DAKO and sale from columns 1, 2, 3 and 5. The second
        /// merges runs of equal consecutive names without sorting them. Example: names A, A, B, A
        /// with sales 10, 5, 7, 2 give A 15, B 7, A 2.
        /// </summary>
        private void VypocetDP()
        {
            DataTable detail = new DataTable();
            DataTable sum = new DataTable();
            DataRow wRow;
            decimal nCelkomPD = 0;
            decimal nCelkomBD = 0;


            string cPolozka;
            decimal nCelkomMnoz;
            decimal nDanova;


            detail.Columns.Add(new DataColumn("NAZOV", typeof(string)));
            detail.Columns.Add(new DataColumn("MNOZ", typeof(decimal)));
            detail.Columns.Add(new DataColumn("PREDAJ", typeof(decimal)));
            detail.Columns.Add(new DataColumn("DAKO", typeof(decimal)));

            sum.Columns.Add(new DataColumn("NAZOV", typeof(string)));
            sum.Columns.Add(new DataColumn("MNOZ", typeof(decimal)));
            sum.Columns.Add(new DataColumn("PREDAJ", typeof(decimal)));
            sum.Columns.Add(new DataColumn("DAKO", typeof(decimal)));
            

            PB1.Maximum = oDt.Rows.Count;
            PB1.Value = 0;

          
            foreach (DataRow xR in oDt.Rows)
            {
                // For a kept row, an empty or non-numeric cell in column 2, 3 or 5 makes
                // Convert.ToDecimal throw, which ends the import.
                if (xR[0].ToString().Trim().Length > 33)
                {
                    wRow = detail.NewRow();
                    wRow["NAZOV"] = xR[1].ToString().Trim();
                    wRow["MNOZ"] = Convert.ToDecimal(xR[2]);
                    wRow["PREDAJ"] = Convert.ToDecimal(xR[5]);
                    wRow["DAKO"] = Convert.ToDecimal(xR[3]);
                    detail.Rows.Add(wRow);
                    nCelkomPD += Convert.ToDecimal(xR[5]);
                }

                PB1.Value = PB1.Value + 1;
                Functions.DoEvents();
            }

            // The progress bar is reset to count the second pass over the kept rows.
            PB1.Maximum = detail.Rows.Count;
            PB1.Value = 0;

            // The first pass's running sale total is dropped here; the variable is reused as the
            // sum of the current run.
            nCelkomPD = 0;
            nCelkomMnoz = 0;
            // With no detail row kept, the grid shows the empty sum table.
            if (detail.Rows.Count == 0)
            {
                B1.ItemsSource = sum.DefaultView;
                return;
            }
            // The first run starts from row 0 with zero totals. The loop then adds row 0 itself,
            // because its name matches.
            cPolozka = detail.Rows[0]["NAZOV"].ToString().Trim();
            nDanova = Convert.ToDecimal(detail.Rows[0]["DAKO"]);


            foreach (DataRow xR in detail.Rows)
            {
                if (xR["NAZOV"].ToString().Trim() == cPolozka)
                {
                    nCelkomPD += Convert.ToDecimal(xR["PREDAJ"]);
                    nCelkomMnoz += Convert.ToDecimal(xR["MNOZ"]);
                }
                else
                {
                    // A name change ends the run: the finished run is written out, and the new run
                    // starts from the current row's own values. DAKO comes from the first row of
                    // each run.
                    wRow = sum.NewRow();
                    wRow["NAZOV"] = cPolozka;
                    wRow["MNOZ"] = nCelkomMnoz;
                    wRow["PREDAJ"] = nCelkomPD;
                    wRow["DAKO"] = nDanova;
                    sum.Rows.Add(wRow);
                    nCelkomBD += nCelkomPD;

                    cPolozka = xR["NAZOV"].ToString().Trim();
                    nCelkomPD = Convert.ToDecimal(xR["PREDAJ"]);
                    nCelkomMnoz = Convert.ToDecimal(xR["MNOZ"]);
                    nDanova = Convert.ToDecimal(xR["DAKO"]);


                }

                PB1.Value = PB1.Value + 1;
                Functions.DoEvents();

            }

            // The last run has no following name change, so it is written out after the loop.
            wRow = sum.NewRow();
            wRow["NAZOV"] = cPolozka;
            wRow["MNOZ"] = nCelkomMnoz;
            wRow["PREDAJ"] = nCelkomPD;
            wRow["DAKO"] = nDanova;
            sum.Rows.Add(wRow);
            nCelkomBD += nCelkomPD;

            B1.ItemsSource = sum.DefaultView;

        }

        /// <summary>
        /// The rows come from the grid, the summary left by VypocetDP; oDt is only checked for
        /// being non-empty. Functions.gSQL is replaced by a server on PRHL.ACCDB in gWD, and
        /// InitGSQL is called on both the failure and the success path.
        /// </summary>
        private void DoDB()
        {

            string cStm2;
            DataTable oDtV;
            oDtV = ((DataView)B1.ItemsSource).ToTable();

            if (oDt.Rows.Count > 0)
            {
                Functions.gSQL = new AccMDBServer(Functions.gWD + "PRHL.ACCDB");
                if (!Functions.gSQL.lConnect)
                {
                    MessageBox.Show("Pracovna databaza nedostupna. Skuste volbu znovu.");
                    Functions.InitGSQL();
                    return;
                }

                PB1.Maximum = oDtV.Rows.Count;
                PB1.Value = 0;

                // Dropping the old table first lets ZalTab's create succeed, so every save
                // rebuilds TMPXLS from scratch.
                if (Functions.gSQL.IsTable("TMPXLS"))
                {
                    Functions.gSQL.MSQ("DROP TABLE TMPXLS");
                }

                Functions.gSQL.ZalTab("TMPXLS", Functions.StructTMPXLS(), true);
                

                foreach (DataRow oRow in oDtV.Rows)
                {

                    // The values go into the SQL text directly. Quotes in the name are doubled,
                    // and decimal commas become dots, so 12,5 is written as 12.5.
                    cStm2 = "INSERT INTO TMPXLS (NAZOV,MNOZ,DAKO,PREDAJ) VALUES ('" + oRow["NAZOV"].ToString().Trim().Replace("'", "''") + "',"
                    + oRow["MNOZ"].ToString().Replace(",", ".") + "," + oRow["DAKO"].ToString().Replace(",", ".") + "," + oRow["PREDAJ"].ToString().Replace(",", ".") + ")";

                    // Each insert runs through MSQ, so a failing row shows a message box and the
                    // loop goes on with the next row.
                    Functions.gSQL.MSQ(cStm2);
                    PB1.Value = PB1.Value + 1;
                    Functions.DoEvents();
                }

                // The grid ends up showing the rows as they were read back from the database.
                B1.ItemsSource = Functions.gSQL.MSD("SELECT * FROM TMPXLS").DefaultView;
                Functions.InitGSQL();

                
            }

        }

    }
}
