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

        private void NacitajU()
        {
            if (this.D1.SelectedDate == null)
            {
                return;
            }
            DateTime D1 = this.D1.SelectedDate.Value;
            String S1 = "'" + Functions.DTOCW(this.D1.SelectedDate.Value) + "'";
            DataTable O1;
            String S2 = "'" + Functions.DTOCW(D1.AddDays(1.0)) + "'";

            String S3 = this.D1.SelectedDate.Value.Year.ToString().Trim();
            Decimal D2 ;
            D2 = new Decimal();
            String S6 = "";
            Functions.UpravCas(S3);
            O1 = Functions.gSQL.MSQ("SELECT ID,DATUM,CAS,SUMA,SPUHR,FISDOK,FISUID,FISPKP,IDTRANSAC FROM UCTY" + S3 + " WHERE ( DATUM=DateValue(" + S1 + ") AND CAS>='06:00:00') OR  ( DATUM=DateValue(" + S2 + ") AND CAS<'06:00:00') " + " ORDER BY ID");

            foreach (DataRow row in O1.Rows)
            {
                D2 = D2 + Convert.ToDecimal(row["SUMA"]);
            }
            this.SUMAU.Text = D2.ToString("F2");
            this.B1.ItemsSource = O1.DefaultView;
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            NacitajU();
            return;
        }

        private void B1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.D1.SelectedDate == null)
            {
                return;
            }
            String S1 = this.D1.SelectedDate.Value.Year.ToString();
            String S2 = "";
            DataTable O1 ;
            String S3;
            String S4;
            if (this.B1.SelectedIndex < 0)
            {
                return;
            }
            S2 = Functions.BXSW(this.B1, "ID");
            if (S2.Trim().Length == 0)
            {
                return;
            }
            S3 = Functions.BXSW(this.B1, "FISUID");
            if (S3.Length < 30)
            {
                S3 = Functions.BXSW(this.B1, "IDTRANSAC");
                S4 = S3.Replace("'", "''");
                this.B2.ItemsSource = Functions.gSQL.MSQ("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ FROM ZUCT" + S1 + " WHERE IDTRANSAC='" + S4 + "'").DefaultView;
                O1 = Functions.gSQL.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZUCT" + S1 + " WHERE IDTRANSAC='" + S4 + "'");
                this.SUM1.Text = O1.Rows[0][0].ToString().Trim();
                this.B21.ItemsSource = Functions.gSQL.MSQ("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ FROM ZOPR" + S1 + " WHERE IDTRANSAC='" + S4 + "'").DefaultView;
                O1 = Functions.gSQL.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZOPR" + S1 + " WHERE IDTRANSAC='" + S4 + "'");
                this.SUM2.Text = O1.Rows[0][0].ToString().Trim();
            }
            else
            {
                S4 = S3.Replace("'", "''");
                this.B2.ItemsSource = Functions.gSQL.MSQ("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ FROM ZUCT" + S1 + " WHERE FISUID='" + S4 + "'").DefaultView;
                O1 = Functions.gSQL.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZUCT" + S1 + " WHERE FISUID='" + S4 + "'");
                this.SUM1.Text = O1.Rows[0][0].ToString().Trim();
                this.B21.ItemsSource = Functions.gSQL.MSQ("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ FROM ZOPR" + S1 + " WHERE FISUID='" + S4 + "'").DefaultView;
                O1 = Functions.gSQL.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZOPR" + S1 + " WHERE FISUID='" + S4 + "'");
                this.SUM2.Text = O1.Rows[0][0].ToString().Trim();
            }
            this.CUID.Text = S3;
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

        private void B1_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            DataGridTextColumn DRow = new DataGridTextColumn();
            if (e.PropertyType == typeof(DateTime))
            {
                DRow = (DataGridTextColumn)e.Column;
                if (DRow != null)
                {
                    DRow.Binding.StringFormat = "{0:dd/MM/yyyy}";
                }
            }
        }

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
