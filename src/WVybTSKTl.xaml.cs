/*
 * Shows the named TSK groups as a checkable grid and returns the checked codes to the caller.
 * Input comes in two parts, the comma-separated list in Functions.gMessage and the entry key in
 * Title, and both are set before ShowDialog. On load the list is read and the shared string
 * cleared. OK joins the checked KOD values with commas back into that string.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Timers;
using System.Windows.Threading;

namespace eKasaPrhl
{
    /// <summary>
    /// Interaction logic for WVybTSKTl.xaml
    /// </summary>
    public partial class WVybTSKTl : Window
    {

        /// <summary>
        /// Grid source, built by InitVTSK and rebuilt from the view on OK.
        /// </summary>
        protected DataTable oDt;

        public WVybTSKTl()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            InitVTSK();

        }

        private void InitVTSK()
        {

            DataTable oDtZ;
            string cZoznam = Functions.gMessage;
            bool lV = false;
            DataRow oRow;

            // Clearing here means that closing without OK returns an empty string to the caller.
            Functions.gMessage = "";

            oDt = new DataTable("VTSK");
            oDt.Columns.Add(new DataColumn("VYB", typeof(bool)));
            oDt.Columns.Add(new DataColumn("KOD", typeof(string)));
            oDt.Columns.Add(new DataColumn("NAZOV", typeof(string)));

            oDtZ = Functions.gSQL.MSD("SELECT * FROM TSK WHERE Len(TRIM(NAZOV))>0 ORDER BY KOD");

            foreach (DataRow rowZ in oDtZ.Rows)
            {
                lV = false;
                oRow = oDt.NewRow();
                string cKOD = rowZ["KOD"].ToString().Trim();
                oRow["KOD"] = cKOD;
                oRow["NAZOV"] = rowZ["NAZOV"].ToString();

                // Rows are preselected only when the key is longer than two characters. Otherwise
                // every box starts unchecked.
                if (this.Title.Trim().Length>2)
                {
                    // A code is found only as a whole entry of the passed comma-separated list.
                    if (Functions.KodVZozname(cZoznam, cKOD))
                    {
                        lV = true;
                    }

                    // A group already stamped with this key in POZ2 is also checked, even when it
                    // is missing from the list.
                    if (rowZ["POZ2"].ToString().Trim() == this.Title.Trim())
                    {
                        lV = true;
                    }

                    oRow["VYB"] = lV;
                }
                else
                {
                    oRow["VYB"] = false;
                }

                oDt.Rows.Add(oRow);

            }

            B1.ItemsSource = oDt.DefaultView;
            Functions.SetHeader(B1);

            B1.Columns[0].Width = 40; B1.Columns[0].Header = " Vyb";
            B1.Columns[1].Width = 50; B1.Columns[1].Header = " Kod";
            B1.Columns[2].Width = 100; B1.Columns[2].Header = " Skupiny";

        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {

            Functions.gMessage = "";
            // Reads the grid's current rows, including checkbox changes, into a new table.
            oDt = ((DataView)B1.ItemsSource).ToTable();
            foreach (DataRow row in oDt.Rows)
            {
                // VYB is compared as text, so only a true boolean counts. For example, checking
                // codes A and B yields "A,B".
                if (row["VYB"].ToString().ToUpper() == "TRUE")
                {
                    if (Functions.gMessage.Length>0)
                    {
                        Functions.gMessage = Functions.gMessage + "," + row["KOD"].ToString();
                    }
                    else
                    {
                        Functions.gMessage = row["KOD"].ToString();
                    }
                }
            }

            this.Close();

        }
    }
}
