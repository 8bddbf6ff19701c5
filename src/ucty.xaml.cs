/*
 * Lists one business day's receipts and shows the items of the receipt the user selects. NacitajU
 * reads the UCTY table for D1's year, sums SUMA into SUMAU and binds the rows to B1. Selecting a
 * row in B1 loads the matching items from the ZUCT and ZOPR tables into B2 and B21, with their
 * totals in SUM1 and SUM2. Matching uses FISUID, or IDTRANSAC when FISUID is shorter than 30
 * characters.
 */
using System ;
using System.Windows ;
using System.Windows.Controls ;
using System.Windows.Input ;
using System.Media ;
using System.Data ;
using Microsoft.Win32 ;

namespace eKasaPrhl
{
    /// <summary>
    /// Interaction logic for ucty.xaml
    /// </summary>
    public partial class Ucty1 : Window
    {
        public Ucty1()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Creates the UCTY table for Functions.gRok with Functions.StructUcty when it does not
        /// exist. NacitajU picks its table by D1's year instead.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            NDD.Content = " ";
            Functions.InitAccgSQL();
            this.D1.SelectedDate = DateTime.Today;
            if (!Functions.gSQL.IsTable("UCTY" + Functions.gRok))
            {
                Functions.gSQL.ZalTab("UCTY" + Functions.gRok, Functions.StructUcty(), true);
            }
        }

        /// <summary>
        /// Loads receipts from 06:00 on D1 up to 06:00 the next day. Example: D1 = 3rd takes the
        /// 3rd from 06:00 and the 4th before 06:00.
        /// </summary>
        private void NacitajU()
        {
            if (this.D1.SelectedDate == null)
            {
                return;
            }
            DateTime dDat = this.D1.SelectedDate.Value;
            String cOd = "'" + Functions.DTOCW(this.D1.SelectedDate.Value) + "'";
            DataTable oUcty;
            String cDalsi = "'" + Functions.DTOCW(dDat.AddDays(1.0)) + "'";

            String cRok = this.D1.SelectedDate.Value.Year.ToString().Trim();
            Decimal nSuma = 0M;
            Functions.UpravCas(cRok);
            oUcty = Functions.gSQL.MSQ("SELECT ID,DATUM,CAS,SUMA,SPUHR,FISDOK,FISUID,FISPKP,IDTRANSAC FROM UCTY" + cRok + " WHERE ( DATUM=DateValue(" + cOd + ") AND CAS>='06:00:00') OR  ( DATUM=DateValue(" + cDalsi + ") AND CAS<'06:00:00') " + " ORDER BY ID");

            // SUMAU shows the total of SUMA over the loaded rows, or 0.00 when there are none.
            foreach (DataRow row in oUcty.Rows)
            {
                nSuma = nSuma + Convert.ToDecimal(row["SUMA"]);
            }
            this.SUMAU.Text = nSuma.ToString("F2");
            this.B1.ItemsSource = oUcty.DefaultView;
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            NacitajU();
        }

        /// <summary>
        /// Fills the two item grids and their sums for the selected receipt. It returns early when
        /// there is no date, no selection or an empty ID.
        /// </summary>
        private void B1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.D1.SelectedDate == null)
            {
                return;
            }
            String cRok = this.D1.SelectedDate.Value.Year.ToString();
            String cId = "";
            DataTable oSum ;
            String cUid;
            String cUidSql;
            if (this.B1.SelectedIndex < 0)
            {
                return;
            }
            cId = Functions.BXSW(this.B1, "ID");
            if (cId.Trim().Length == 0)
            {
                return;
            }
            cUid = Functions.BXSW(this.B1, "FISUID");
            // An FISUID shorter than 30 characters is not used; IDTRANSAC is used as the key
            // instead, and CUID shows whichever key was used.
            if (cUid.Length < 30)
            {
                cUid = Functions.BXSW(this.B1, "IDTRANSAC");
                // Single quotes are doubled so the key stays inside the quoted SQL literal.
                cUidSql = cUid.Replace("'", "''");
                this.B2.ItemsSource = Functions.gSQL.MSQ("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ FROM ZUCT" + cRok + " WHERE IDTRANSAC='" + cUidSql + "'").DefaultView;
                oSum = Functions.gSQL.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZUCT" + cRok + " WHERE IDTRANSAC='" + cUidSql + "'");
                // SUM over no matching rows returns NULL, which converts to an empty string here.
                this.SUM1.Text = oSum.Rows[0][0].ToString().Trim();
                this.B21.ItemsSource = Functions.gSQL.MSQ("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ FROM ZOPR" + cRok + " WHERE IDTRANSAC='" + cUidSql + "'").DefaultView;
                oSum = Functions.gSQL.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZOPR" + cRok + " WHERE IDTRANSAC='" + cUidSql + "'");
                this.SUM2.Text = oSum.Rows[0][0].ToString().Trim();
            }
            else
            {
                cUidSql = cUid.Replace("'", "''");
                this.B2.ItemsSource = Functions.gSQL.MSQ("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ FROM ZUCT" + cRok + " WHERE FISUID='" + cUidSql + "'").DefaultView;
                oSum = Functions.gSQL.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZUCT" + cRok + " WHERE FISUID='" + cUidSql + "'");
                this.SUM1.Text = oSum.Rows[0][0].ToString().Trim();
                this.B21.ItemsSource = Functions.gSQL.MSQ("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ FROM ZOPR" + cRok + " WHERE FISUID='" + cUidSql + "'").DefaultView;
                oSum = Functions.gSQL.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZOPR" + cRok + " WHERE FISUID='" + cUidSql + "'");
                this.SUM2.Text = oSum.Rows[0][0].ToString().Trim();
            }
            this.CUID.Text = cUid;
        }

        private void PBST_Click(object sender, RoutedEventArgs e)
        {
        }

        private void EFoxStorno()
        {
        }

        private void UlozDok()
        {
        }

        /// <summary>
        /// DateTime columns generated for B1 are shown as dd/MM/yyyy.
        /// </summary>
        private void B1_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            DataGridTextColumn oCol;
            if (e.PropertyType == typeof(DateTime))
            {
                oCol = (DataGridTextColumn)e.Column;
                if (oCol != null)
                {
                    oCol.Binding.StringFormat = "{0:dd/MM/yyyy}";
                }
            }
        }

        /// <summary>
        /// Each click toggles NDD between "*" and " ", starting from the " " set on load.
        /// </summary>
        private void NDD_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.NDD.Content.ToString().Trim() == "*")
            {
                this.NDD.Content = " ";
            }
            else
            {
                this.NDD.Content = "*";
            }
            Functions.DoEvents();
        }
    }
}
