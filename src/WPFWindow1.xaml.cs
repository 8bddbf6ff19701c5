/*
 * Sets up the main window and its menu actions. On load it stores the working directory, the
 * current year and the main settings file in shared fields on Functions. It then builds the
 * database path from SQLSETUPP.XML. If no file exists at that path, it shows the MDBSetup dialog
 * and reads the settings again. If the file is still missing, it shuts the application down. Each
 * menu handler either opens one dialog modally or closes the application.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace eKasaPrhl
{
    /// <summary>
    /// Interaction logic for WPFWindow1.xaml
    /// </summary>
    public partial class WPFWindow1 : Window
    {
        public WPFWindow1()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The trailing backslash lets later code append bare file names, such as the two XML
            // names below.
            Functions.gWD = System.IO.Directory.GetCurrentDirectory() + "\\";
            Functions.gMDBFullNaz = "";
            Functions.gRok = System.DateTime.Today.Year.ToString();

            Functions.oIni = new GFIniFile(Functions.gWD + "eKasaPRHL.XML");

            //načítaj nastavenia z XML SQLSetup
            GFIniFile oSetup = new GFIniFile(Functions.gWD + "SQLSETUPP.XML");
            string sDir, sMDB;

            //načítaj FileName aj Directory a čoho nedostaneš, to sa bude defaultovať
            sDir = oSetup.GetString("MDB", "MDBDIRNAME", "");
            sMDB = oSetup.GetString("MDB", "MDBFILENAME", "");
            // The directory and file name are joined with a backslash, so "C:\Data" and "a.mdb"
            // give "C:\Data\a.mdb".
            Functions.gMDBFullNaz = sDir + "\\" + sMDB;

            if (Functions.gMDBFullNaz == string.Empty || !System.IO.File.Exists(Functions.gMDBFullNaz))
            {
                (new eKasaPrhl.MDBSetup()).ShowDialog();
            }

            // The settings file is read again so the path reflects whatever it holds after the
            // setup dialog closes.
            oSetup = new GFIniFile(Functions.gWD + "SQLSETUPP.XML");
            sDir = oSetup.GetString("MDB", "MDBDIRNAME", "");
            sMDB = oSetup.GetString("MDB", "MDBFILENAME", "");
            Functions.gMDBFullNaz = sDir + "\\" + sMDB;

            if (Functions.gMDBFullNaz == string.Empty || !System.IO.File.Exists(Functions.gMDBFullNaz))
            {
                MessageBox.Show("Databaza nedostupna  -  " + Functions.gMDBFullNaz);
                // Shutdown returns to this method, so the title line below still runs.
                Application.Current.Shutdown();
            }

            Title = Title + "    [" + Functions.gMDBFullNaz + "]";
        }

        private void DoExit(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// ShowDialog blocks until the dialog closes, so only one of these dialogs is open at a
        /// time.
        /// </summary>
        private void DoPrhlSetup(object sender, RoutedEventArgs e)
        {
            (new eKasaPrhl.TLOBJSetup()).ShowDialog();
        }

        private void DoDenPrhl(object sender, RoutedEventArgs e)
        {
            (new eKasaPrhl.DennaUz()).ShowDialog();
        }

        private void DoDenPLU(object sender, RoutedEventArgs e)
        {
            (new eKasaPrhl.PLU()).ShowDialog();
        }

        private void DoPrhlUct(object sender, RoutedEventArgs e)
        {
            (new eKasaPrhl.Ucty1()).ShowDialog();
        }

        private void DoImport(object sender, RoutedEventArgs e)
        {
            (new eKasaPrhl.ImportFromExcel()).ShowDialog();
        }

        private void DoDBSetup(object sender, RoutedEventArgs e)
        {
            (new eKasaPrhl.MDBSetup()).ShowDialog();
        }
    }
}
