/*
 * Builds a sales summary for a chosen range of business days, where each day runs from 06:00 to
 * 05:59 the next morning, and sends it or a short form to a print target. Window_Loaded sets both
 * dates to today and calls Functions.InitAccgSQL before any query can run. PBOK_Click reads item
 * rows from the ZOPR table of D1's year and totals them by payment code, discount, negative
 * quantity and PRHLSETUP group, after a block of account totals from SumUCty on the UCTY table.
 * GetWhere and SumUCty build the same time window, and the NDD toggle changes only which codes
 * SumUCty counts as cash. The two print handlers write text files to the working directory and
 * copy them to the path in the PUCET setting.
 */
using System;
using System.IO;
using System.Data;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;

namespace eKasaPrhl
{
    public partial class DennaUz : Window
    {
        public DennaUz()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            D1.SelectedDate = DateTime.Today;
            D2.SelectedDate = DateTime.Today;
            // Runs on load so that Functions.gSQL is ready before PBOK_Click or SumUCty query it.
            Functions.InitAccgSQL();
            // A blank marker means the toggle is off, so SumUCty counts only SPUHR 'H' as cash
            // until NDD is clicked.
            NDD.Content = " ";
            // LOSUC and POSUC stay usable only when gOsobUcty is exactly "A"; any other value
            // hides and disables both.
            if (Functions.gOsobUcty != "A")
            {
                LOSUC.IsEnabled = false;
                LOSUC.Visibility = Visibility.Hidden;
                POSUC.IsEnabled = false;
                POSUC.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Returns a full SELECT on ZOPR, not only a WHERE clause. It reads SelectedDate.Value with
        /// no null check, so it must run only after PBOK_Click has checked both dates. The table
        /// year comes from D1 alone, so a range crossing New Year reads only D1's year.
        /// </summary>
        private string GetWhere()
        {
            string cSel = "";
            // pd chooses among the three query shapes: 0 for one day, 1 for two adjacent days, any
            // other value for a longer span.
            double pd = (D2.SelectedDate.Value - D1.SelectedDate.Value).TotalDays;
            string dp1 = Functions.DTOCW(D1.SelectedDate.Value);
            string ddo = Functions.DTOCW(D2.SelectedDate.Value);
            DateTime d2 = DateTime.Today;
            string d2c = "";
            string ros = D1.SelectedDate.Value.Year.ToString().Trim();

            // The day after D2 holds the tail of the last business day. For D1 = D2 = the 10th,
            // rows from the 10th from 06:00 on and from the 11th before 06:00 are read.
            d2 = D2.SelectedDate.Value.AddDays(1);
            d2c = Functions.DTOCW(d2);
            if (pd == 0.0)
            {
                cSel = "SELECT DATUCT,CASUCT,TOSK,KOD,NAZOV,PREDAJ,MNOZ,PPREDAJ,MNOZ*PREDAJ AS SPOLU, PPREDAJ - PREDAJ AS ZLAVA, OSUCET,SPUHR FROM ZOPR" + ros + " WHERE ( DATUCT=DateValue('" + dp1 + "') AND CASUCT>='06:00:00' )   OR ( DATUCT=DateValue('" + d2c + "') AND CASUCT<'06:00:00') ";
            }
            else if (pd == 1.0)
            {
                // For D1 = 10th and D2 = 11th this reads the 10th from 06:00, all of the 11th, and
                // the 12th before 06:00.
                cSel = "SELECT DATUCT,CASUCT,TOSK,KOD,NAZOV,PREDAJ,MNOZ,PPREDAJ,MNOZ*PREDAJ AS SPOLU, PPREDAJ - PREDAJ AS ZLAVA, OSUCET,SPUHR FROM ZOPR" + ros + " WHERE ( DATUCT=DateValue('" + dp1 + "') AND CASUCT>='06:00:00' )   OR ( DATUCT=DateValue('" + d2c + "') AND CASUCT<'06:00:00')  OR ( DATUCT=DateValue('" + ddo + "') ) ";
            }
            else
            {
                // For D1 = 10th and D2 = 13th this reads the 10th from 06:00, every row dated 11th
                // to 13th (strictly between D1 and the 14th), and the 14th before 06:00. If D2 is
                // before D1, the middle range selects nothing.
                cSel = "SELECT DATUCT,CASUCT,TOSK,KOD,NAZOV,PREDAJ,MNOZ,PPREDAJ,MNOZ*PREDAJ AS SPOLU, PPREDAJ - PREDAJ AS ZLAVA, OSUCET,SPUHR FROM ZOPR" + ros + " WHERE ( DATUCT=DateValue('" + dp1 + "') AND CASUCT>='06:00:00' )  OR ( DATUCT=DateValue('" + d2c + "') AND CASUCT<'06:00:00')  OR ( DATUCT>DateValue('" + dp1 + "') AND DATUCT<DateValue('" + d2c + "') ) ";
            }
            return cSel;
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            if (D1.SelectedDate == null || D2.SelectedDate == null)
            {
                return;
            }
            DataTable oDt;
            string cSel = GetWhere();
            decimal vstor = 0;
            List<Denprhl> Zoz;
            decimal suma = 0;
            decimal sum_hot = 0;
            decimal sum_kre = 0;
            decimal sum_inc = 0;
            decimal sum_zla = 0;
            decimal zl_pol = 0;
            string suhr;
            string cText = "";
            string lin = "-------------------------------------";
            string rok;

            rok = D1.SelectedDate.Value.Year.ToString().Trim();

            // Both year tables must exist. UCTY is needed by SumUCty, and ZOPR by the item query.
            if ((!Functions.gSQL.IsTable("UCTY" + rok)) || (!Functions.gSQL.IsTable("ZOPR" + rok)))
            {
                MessageBox.Show("Nedostupne udaje.");
                return;
            }
            Zoz = new List<Denprhl>();
            // Each PRHLSETUP row becomes one named group. NAZOV is its label, and TLTOSK is the
            // code list that KodVZozname checks against each row's TOSK.
            if (Functions.gSQL.IsTable("PRHLSETUP"))
            {
                oDt = Functions.gSQL.MSD("SELECT * FROM PRHLSETUP");
                if (oDt.Rows.Count > 0)
                {
                    foreach (DataRow oRow in oDt.Rows)
                    {
                        Zoz.Add(new Denprhl(oRow["NAZOV"].ToString().Trim(), oRow["TLTOSK"].ToString().Trim(), ""));
                    }
                }
            }
            // Rows come sorted by TOSK and KOD, but the totals below do not depend on that order.
            oDt = Functions.gSQL.MSD(cSel + " ORDER BY TOSK,KOD");
            if (oDt.Rows.Count == 0)
            {
                MessageBox.Show("Zadane obdobie neobsahuje udaje.");
                return;
            }
            cText = "OD: " + Functions.DTOCW(D1.SelectedDate.Value) + "  (od 06:00 ) " + Environment.NewLine + "DO: " + Functions.DTOCW(D2.SelectedDate.Value) + "  (do 05:59 dalsi den)" + Environment.NewLine + lin + Environment.NewLine;
            // The account totals from SumUCty come first in the report, so it gets both blocks for
            // one comparison.
            cText += SumUCty() + lin + Environment.NewLine;
            // The bar maximum equals the row count, and each row adds one step; DoEvents lets the
            // window redraw during the loop.
            PB1.Maximum = oDt.Rows.Count;
            PB1.Value = 0;
            POP.Content = "";
            foreach (DataRow row in oDt.Rows)
            {
                suma += Convert.ToDecimal(row["SPOLU"]);
                suhr = row["SPUHR"].ToString().Trim();
                // Only "H", "K" and "X" feed a subtotal. Rows with any other or empty SPUHR still
                // count in suma, so CELKOM can exceed the three payment subtotals added together.
                switch (suhr)
                {
                    case "H":
                        sum_hot += Convert.ToDecimal(row["SPOLU"]);
                        break;
                    case "K":
                        sum_kre += Convert.ToDecimal(row["SPOLU"]);
                        break;
                    case "X":
                        sum_inc += Convert.ToDecimal(row["SPOLU"]);
                        break;
                }
                // ZLAVA is the row's PPREDAJ - PREDAJ, not scaled by MNOZ. A value that Convert
                // cannot turn into a decimal, such as a null from a missing price, counts as 0.
                try { zl_pol = Convert.ToDecimal(row["ZLAVA"]); } catch { zl_pol = 0; }
                sum_zla += zl_pol;
                // A negative quantity counts as a cancellation. With MNOZ -2 and PREDAJ 1.50,
                // SPOLU is -3.00, which goes into both vstor and suma.
                if (Convert.ToDecimal((row["MNOZ"])) < 0)
                {
                    vstor += Convert.ToDecimal(row["SPOLU"]);
                }
                // Groups from PRHLSETUP count a row whose TOSK is one of the codes of their TLTOSK
                // list; an empty TOSK is never counted.
                foreach (Denprhl oSkup in Zoz)
                {
                    if (Functions.KodVZozname(oSkup.VTOSK, row["TOSK"].ToString()))
                    {
                        oSkup.SUMA = oSkup.SUMA + Convert.ToDecimal(row["SPOLU"]);
                    }
                }
                PB1.Value = PB1.Value + 1;
                Functions.DoEvents();
            }
            cText = cText + "Suma podla poloziek:" + Environment.NewLine + "CELKOM      " + suma.ToString("F2") + Environment.NewLine + "Hotovost    " + sum_hot.ToString("F2") + Environment.NewLine + "Kredit      " + sum_kre.ToString("F2") + Environment.NewLine + "Ine         " + sum_inc.ToString("F2") + Environment.NewLine + "Zlavy       " + sum_zla.ToString("F2") + Environment.NewLine + "Storna      " + vstor.ToString("F2") + Environment.NewLine + lin + Environment.NewLine;
            foreach (Denprhl oSkup in Zoz)
            {
                // Group labels are padded to 10 characters, so amounts line up for names up to
                // that length.
                cText = cText + oSkup.NAZOV.PadRight(10) + "  " + oSkup.SUMA.ToString("F2") + Environment.NewLine;
            }
            RE.Text = cText;
            Functions.DoEvents();
        }

        private void PBTl_Click(object sender, RoutedEventArgs e)
        {
            string cPucet;
            // PUCET in section MAIN is the copy target. Any value shorter than 4 characters after
            // trimming counts as unset.
            cPucet = Functions.oIni.GetString("MAIN", "PUCET", "");
            if (cPucet.Trim().Length < 4)
            {
                MessageBox.Show("Nie je nastavena tlac");
                return;
            }
            // The four trailing line breaks are written after the report text, before the file is
            // copied out.
            File.WriteAllText(Functions.gWD + "DENPRHL.TXT", RE.Text.Trim() + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine);
            File.Copy(Functions.gWD + "DENPRHL.TXT", cPucet);
            // STRIH.TXT is optional and is sent after the report only if it exists in gWD.
            if (File.Exists(Functions.gWD + "STRIH.TXT"))
            {
                File.Copy(Functions.gWD + "STRIH.TXT", cPucet);
            }
        }

        /// <summary>
        /// Gives the account-list totals for the same window as GetWhere, using DATUM and CAS on
        /// UCTY in place of DATUCT and CASUCT. It runs four SUM queries: all rows, cash, 'K' and
        /// 'S'.
        /// </summary>
        private string SumUCty()
        {
            string cRet = "";
            double pd = (D2.SelectedDate.Value - D1.SelectedDate.Value).TotalDays;
            string dp1 = Functions.DTOCW(D1.SelectedDate.Value);
            string ddo = Functions.DTOCW(D2.SelectedDate.Value);
            DateTime d2 = DateTime.Today;
            string d2c = "";
            string ros = D1.SelectedDate.Value.Year.ToString().Trim();
            string cSel = "";
            string cWhere;
            DataTable pp;
            decimal Sum1 = 0;
            decimal Sum2 = 0;
            decimal Sum3 = 0;
            decimal Sum4 = 0;
            d2 = D2.SelectedDate.Value.AddDays(1);
            d2c = Functions.DTOCW(d2);
            if (pd == 0.0)
            {
                cWhere = " ( DATUM=DateValue('" + dp1 + "') AND CAS>='06:00:00' )   OR ( DATUM=DateValue('" + d2c + "') AND CAS<'06:00:00') ";
            }
            else if (pd == 1.0)
            {
                cWhere = " ( DATUM=DateValue('" + dp1 + "') AND CAS>='06:00:00' )   OR ( DATUM=DateValue('" + d2c + "') AND CAS<'06:00:00')  OR ( DATUM=DateValue('" + ddo + "') ) ";
            }
            else
            {
                cWhere = " ( DATUM=DateValue('" + dp1 + "') AND CAS>='06:00:00' )  OR ( DATUM=DateValue('" + d2c + "') AND CAS<'06:00:00')  OR ( DATUM>DateValue('" + dp1 + "') AND DATUM<DateValue('" + d2c + "') ) ";
            }
            Sum1 = 0;
            cSel = "SELECT SUM(SUMA) FROM UCTY" + ros + " WHERE " + cWhere;
            pp = Functions.gSQL.MSD(cSel);
            // SUM over no matching rows returns a single NULL row, whose ToString is empty, so the
            // result becomes 0 instead of failing in Convert.
            if (pp.Rows.Count > 0)
            {
                if (pp.Rows[0][0].ToString() != string.Empty)
                {
                    Sum1 = Convert.ToDecimal(pp.Rows[0][0]);
                }
                else
                {
                    Sum1 = 0;
                }
            }
            else
            {
                Sum1 = 0;
            }
            Sum2 = 0;
            // With the marker set, 'X' payments are added to the cash line. This changes only this
            // block, not the item totals in PBOK_Click.
            if (NDD.Content.ToString().Trim() == "*")
            {
                cSel = "SELECT SUM(SUMA) FROM UCTY" + ros + " WHERE  (" + cWhere + " ) AND ( SPUHR='H' OR SPUHR='X') ";
            }
            else
            {
                cSel = "SELECT SUM(SUMA) FROM UCTY" + ros + " WHERE  (" + cWhere + " ) AND SPUHR='H'";
            }
            pp = Functions.gSQL.MSD(cSel);
            if (pp.Rows.Count > 0)
            {
                if (pp.Rows[0][0].ToString() != string.Empty)
                {
                    Sum2 = Convert.ToDecimal(pp.Rows[0][0]);
                }
                else
                {
                    Sum2 = 0;
                }
            }
            else
            {
                Sum2 = 0;
            }
            Sum3 = 0;
            cSel = "SELECT SUM(SUMA) FROM UCTY" + ros + " WHERE (" + cWhere + ") AND SPUHR='K'";
            pp = Functions.gSQL.MSD(cSel);
            if (pp.Rows.Count > 0)
            {
                if (pp.Rows[0][0].ToString() != string.Empty)
                {
                    Sum3 = Convert.ToDecimal(pp.Rows[0][0]);
                }
                else
                {
                    Sum3 = 0;
                }
            }
            else
            {
                Sum3 = 0;
            }
            Sum4 = 0;
            cSel = "SELECT SUM(SUMA) FROM UCTY" + ros + " WHERE (" + cWhere + ")  AND SPUHR='S'";
            pp = Functions.gSQL.MSD(cSel);
            if (pp.Rows.Count > 0)
            {
                if (pp.Rows[0][0].ToString() != string.Empty)
                {
                    Sum4 = Convert.ToDecimal(pp.Rows[0][0]);
                }
                else
                {
                    Sum4 = 0;
                }
            }
            else
            {
                Sum4 = 0;
            }
            cRet = cRet + "Suma podla zoznamu uctov:" + Environment.NewLine + "CELKOM      " + Sum1.ToString("F2") + Environment.NewLine + "Hotovost    " + Sum2.ToString("F2") + Environment.NewLine + "Kredit      " + Sum3.ToString("F2") + Environment.NewLine + "Storna      " + Sum4.ToString("F2") + Environment.NewLine + Environment.NewLine;
            return cRet;
        }

        /// <summary>
        /// Only flips the marker between "*" and " "; the report changes on the next OK click, when
        /// SumUCty reads it.
        /// </summary>
        private void NDD_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (NDD.Content.ToString().Trim() == "*")
            {
                NDD.Content = " ";
            }
            else
            {
                NDD.Content = "*";
            }
            Functions.DoEvents();
        }

        /// <summary>
        /// Prints a short form for D1's day alone. It takes the current text of UCELKOM, UHOT, UKAR
        /// and USTO, trims it, and right-aligns it to 12 characters.
        /// </summary>
        private void PBTl1_Click(object sender, RoutedEventArgs e)
        {
            string cc;
            string cText = "";
            string cr = Environment.NewLine;
            string lin = "-------------------------------------";
            cc = Functions.oIni.GetString("MAIN", "PUCET", "");
            if (cc.Trim().Length < 4)
            {
                MessageBox.Show("Nie je nastavena tlac");
                return;
            }
            cText = cText + "Denny prehlad" + cr + cr;
            cText = cText + "Za den:    " + Functions.DTOCW(D1.SelectedDate.Value) + cr + cr;
            cText = cText + "Vytlaceny: " + Functions.DTOCW(System.DateTime.Today) + "   " + Functions.Time() + cr + lin + cr + cr;
            cText = cText + "Celkom   " + UCELKOM.Text.Trim().PadLeft(12) + cr + cr;
            cText = cText + "Hotovost " + UHOT.Text.Trim().PadLeft(12) + cr + cr;
            cText = cText + "Kartou   " + UKAR.Text.Trim().PadLeft(12) + cr + cr;
            cText = cText + "Storna   " + USTO.Text.Trim().PadLeft(12) + cr + cr;
            cText = cText + lin + cr + cr + cr + cr + cr;
            // The text is written under WorkDir(), while the copies below read from gWD.
            File.WriteAllText(Functions.WorkDir() + "DENNAUZ.TXT", cText);
            // These files are copied to the target in this order, before the summary text.
            File.Copy(Functions.gWD + "NORMAL.TXT", cc);
            File.Copy(Functions.gWD + "Latin2.TXT", cc);
            File.Copy(Functions.gWD + "BOLDON.TXT", cc);
            File.Copy(Functions.gWD + "DENNAUZ.TXT", cc);
            if (File.Exists(Functions.gWD + "STRIH.TXT"))
            {
                File.Copy(Functions.gWD + "STRIH.TXT", cc);
            }
        }
    }
}
