/*
 * A plain data holder. The constructor takes NAZOV, VTOSK and XTEXT and sets SUMA, HOT, KRE, XUC
 * and ZLAVA to zero. A new instance therefore carries no amounts until its public setters are
 * used.
 */
using System.Data.Odbc;
using System.Windows;
using System.Net.Mail;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.OleDb;
using ADOX;

    /// <summary>
    /// Struktura pokladničného dennika
    /// </summary>

namespace eKasaPrhl
{
    public class Denprhl
    {
        public string NAZOV { get; set; }
        public string VTOSK { get; set; }
        public decimal SUMA { get; set; }
        public decimal HOT { get; set; }
        public decimal KRE { get; set; }
        public decimal XUC { get; set; }
        public decimal ZLAVA { get; set; }
        public string XTEXT { get; set; }

        public Denprhl(string xNaz, string xVtsk, string cText)
        {
            NAZOV = xNaz;
            VTOSK = xVtsk;
            SUMA = 0m;
            HOT = 0m;
            KRE = 0m;
            XUC = 0m;
            ZLAVA = 0m;
            XTEXT = cText;
        }
    }

}
