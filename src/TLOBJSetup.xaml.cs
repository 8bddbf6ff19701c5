/*
 * Maintains the PRHLSETUP table of named entries, each holding a comma-separated list of TSK group
 * codes in TLTOSK, and stamps those TSK rows with the entry's three-character key in POZ2. The
 * grid B1 lists the rows. The add, open and delete buttons fill or clear the edit fields, and OK
 * writes the row, updates TSK and reloads the grid. Group codes are picked in WVybTSKTl, which
 * receives the current list and returns the new one through the shared Functions.gMessage string.
 * The TLPORT value is kept in the ini file under MAIN/PUCET, not in the table.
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
    /// Interaction logic for TLOBJSetup.xaml
    /// </summary>
    public partial class TLOBJSetup : Window
    {

        protected bool lDisconnect;
        /// <summary>
        /// Edit mode set by the buttons: "A" after add and "N" after open. It stays null until
        /// either is clicked, and PBOK and PBVTSK branch on it.
        /// </summary>
        protected string cAdd;

        public TLOBJSetup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates PRHLSETUP from the StructTlDT layout only when the table is missing. It then
        /// loads the grid and starts with the edit fields cleared and locked.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            lDisconnect = false;
            Functions.InitAccgSQL();

            if (!Functions.gSQL.IsTable("PRHLSETUP"))
            {
                Functions.gSQL.ZalTab("PRHLSETUP", this.StructTlDT(), true);
            }

            NacitajDT();
            MDisable();

            TLPORT.Text = Functions.oIni.GetString("MAIN", "PUCET", "");

        }

        private void PBAD_Click(object sender, RoutedEventArgs e)
        {

            ID.Text = "";
            MEnable();
            ID.Text = "";
            NAZOV.Text = "";
            PORT.Text = "";
            VTSK.Text = "";
            NAZOV.Focus();

            cAdd = "A";

        }

        private void PBOP_Click(object sender, RoutedEventArgs e)
        {

            // An empty ID means no grid row is selected, so nothing is opened.
            string cVal = Functions.BXSW(B1, "ID");
            if (cVal.Length == 0)
            {
                return;
            }
            MEnable();
            ID.Text = cVal;
            NAZOV.Text = Functions.BXSW(B1, "NAZOV");
            VTSK.Text = Functions.BXSW(B1, "TLTOSK");
            NAZOV.Focus();

            cAdd = "N";

        }

        private void PBDE_Click(object sender, RoutedEventArgs e)
        {

            string cVal = Functions.BXSW(B1, "ID");
            if (cVal.Length == 0)
            {
                return;
            }
            // Deletion happens only when the confirmation dialog returns "Ano". The ID goes
            // through SqlId, so a non-numeric value becomes 0.
            if (Functions.TextBoxAN("Tlac...", "Skutocne chcete vymazat "+ Functions.BXSW(B1, "NAZOV").Trim() + " zo zoznamu tlace?") == "Ano")
            {
                Functions.gSQL.MSQ("DELETE FROM PRHLSETUP WHERE ID="+SqlId(cVal));
                NacitajDT();
            }

        }

        /// <summary>
        /// Saves the edit fields: an empty ID inserts a new row, and otherwise the row with that ID
        /// is updated. After that, every listed group code in TSK gets this entry's key.
        /// </summary>
        private void PBOK_Click(object sender, RoutedEventArgs e)
        {

            string cVtsk;
            string[] aVtsk;
            string cKST;
            string cKS;

            if (ID.Text.Trim().Length == 0)
            {
                Functions.gSQL.MSQ("INSERT INTO PRHLSETUP (NAZOV,TLTOSK) VALUES ('" + SqlText(NAZOV.Text.Trim()) + "','" + SqlText(VTSK.Text.Trim()) + "')");
            }

            else
            {
                Functions.gSQL.MSQ("UPDATE PRHLSETUP SET NAZOV='" + SqlText(NAZOV.Text.Trim()) + "',TLTOSK='" + SqlText(VTSK.Text.Trim()) + "' WHERE ID=" + SqlId(ID.Text));
            }

            cVtsk = VTSK.Text.Trim();
            aVtsk = cVtsk.Split(',');

            if (cAdd == "A")
            {
                // For a new entry the key comes from the PRHLSETUP row that was just inserted
                // above, the one with the highest ID.
                DataTable oDtZ = Functions.gSQL.MSD("SELECT MAX(ID) FROM PRHLSETUP");
                cKST = oDtZ.Rows[0][0].ToString();
            }
            else
            {
                cKST = ID.Text.Trim();
            }
            // The key is prefixed with "000" and passed to Functions.Right with 3, so ID 7 gives
            // "0007" and then "007". This is the form the picker compares with POZ2.
            cKS = Functions.Right("000" + cKST, 3);

            // Each comma-separated group code, trimmed, marks its TSK row with this entry's key.
            foreach (string cV in aVtsk)
            {
                Functions.gSQL.MSQ("UPDATE TSK SET POZ2='"+SqlText(cKS)+"' WHERE KOD='"+SqlText(cV.Trim())+"'");
            }

            // The TLPORT text is written to the ini file on every OK, whether or not it changed.
            Functions.oIni.WriteString("MAIN", "PUCET", TLPORT.Text.Trim());

            NacitajDT();
            MDisable();

        }

        private void PBST_Click(object sender, RoutedEventArgs e)
        {

            MDisable();

        }

        /// <summary>
        /// Rebinds the grid to a fresh query, so an edit, insert or delete shows in the grid only
        /// after this runs.
        /// </summary>
        private void NacitajDT()
        {

            B1.ItemsSource = Functions.gSQL.MSD("SELECT ID,NAZOV,TLTOSK  FROM PRHLSETUP").DefaultView;
            Functions.SetHeader(B1);
            
            B1.Columns[0].Width = 50; B1.Columns[0].Header = " Id";
            B1.Columns[1].Width = 100; B1.Columns[1].Header = " Nazov";
            B1.Columns[2].Width = 180; B1.Columns[2].Header = " Skupiny";

        }

        /// <summary>
        /// Returns the form to browsing. It clears the fields, including OWIDTH, and locks them
        /// together with the OK and cancel buttons until add or open calls MEnable.
        /// </summary>
        private void MDisable()
        {

            ID.Text = "";
            NAZOV.Text = "";
            PORT.Text = "";
            VTSK.Text = "";
            OWIDTH.Text = "";
            NAZOV.IsEnabled = false;
            PORT.IsEnabled = false;
            VTSK.IsEnabled = false;
            PBOK.IsEnabled = false;
            PBST.IsEnabled = false;
            CBCUT.IsEnabled = false;
            OWIDTH.IsEnabled = false;

        }

        /// <summary>
        /// Unlocks the fields without clearing them, so callers fill or clear them afterwards.
        /// </summary>
        private void MEnable()
        {

            NAZOV.IsEnabled = true;
            PORT.IsEnabled = true;
            VTSK.IsEnabled = true;
            PBOK.IsEnabled = true;
            PBST.IsEnabled = true;
            CBCUT.IsEnabled = true;
            OWIDTH.IsEnabled = true;

        }

        private DataTable StructTlDT()
        {
            return Functions.StructDT();
        }

        /// <summary>
        /// Doubles single quotes so the text stays one SQL string literal, e.g. O'B becomes O''B.
        /// </summary>
        private static string SqlText(string cVal)
        {
            return cVal.Replace("'", "''");
        }

        /// <summary>
        /// Returns the trimmed value reformatted as a number, or "0" when it does not parse, so the
        /// WHERE clause always gets a numeric ID.
        /// </summary>
        private static string SqlId(string cVal)
        {
            long nId;
            return long.TryParse(cVal.Trim(), out nId) ? nId.ToString() : "0";
        }

        /// <summary>
        /// Opens the group picker. It needs an existing ID or add mode, and with an empty ID the
        /// empty Title makes the picker start with nothing checked.
        /// </summary>
        private void PBVTSK_Click(object sender, RoutedEventArgs e)
        {

            WVybTSKTl okno = new WVybTSKTl();

            if (ID.Text.Trim().Length==0 && cAdd != "A")
            {
                return;
            }

            // The current list goes to the picker through the shared string. It must be set before
            // ShowDialog because the picker reads it on load.
            Functions.gMessage = VTSK.Text.Trim();
            if (ID.Text.Trim().Length>0)
            {
                okno.Title = Functions.StrZero(Convert.ToInt16(ID.Text), 3);
            }
            else
            {
                okno.Title = "";
            }
            okno.ShowDialog();
            
            // The picker leaves the string empty when it is closed without OK, so VTSK is replaced
            // only by a returned list longer than one character.
            if (Functions.gMessage.Length>1)
            {
                VTSK.Text = Functions.gMessage.Trim();
            }

        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void PBIM_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
