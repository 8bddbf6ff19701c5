/*
 * A dialog for the folder and file name of the Access database, kept under section MDB in
 * SQLSETUPP.XML in the current directory. Loading reads both values, creating empty entries on
 * first use. The browse buttons only fill the text boxes. OK validates, saves both values and
 * closes, so closing any other way saves nothing.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace eKasaPrhl
{
    /// <summary>
    /// Interaction logic for MDBSetup.xaml
    /// </summary>
    public partial class MDBSetup : Window
    {
        public MDBSetup()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Each handler opens its own GFIniFile on the same path; the constructor creates the
            // file if it is absent.
            GFIniFile cFIni = new GFIniFile(Directory.GetCurrentDirectory() + @"\SQLSETUPP.XML");
            MDBPATH.Text = cFIni.GetString("MDB", "MDBDIRNAME", "");
            MDBName.Text = cFIni.GetString("MDB", "MDBFILENAME", "");
        }

        private void PBHL_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderDlg = new System.Windows.Forms.FolderBrowserDialog();
            if (folderDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                MDBPATH.Text = folderDlg.SelectedPath;
            }

        }

        private void PBVS_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog1 = new Microsoft.Win32.OpenFileDialog();
            // Only *.ACCDB files are listed.
            openFileDialog1.Filter = "ACCDB File (.MDB)|*.ACCDB";
            System.IO.FileInfo cParName;

            if (openFileDialog1.ShowDialog() == true)
            {
                // FileInfo splits the chosen path into its folder and its file name.
                cParName = new FileInfo(openFileDialog1.FileName);
                MDBPATH.Text = cParName.DirectoryName;
                MDBName.Text = cParName.Name;

            }
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            // Lokacia suboru SQLSETUPP.XML
            GFIniFile cFIni = new GFIniFile(Directory.GetCurrentDirectory() + @"\SQLSETUPP.XML");

            string MDBPath = MDBPATH.Text.Trim();
            // The name is upper-cased before it is checked and stored.
            string MDBName1 = MDBName.Text.Trim().ToUpper();

            if (MDBName1.Length == 0)
            {
                System.Windows.MessageBox.Show("Nazov MDB suboru je prazdny.");
                return;
            }

            // This is a substring test, so "DATA.ACCDB.BAK" passes as well as "DATA.ACCDB".
            if (MDBName1.IndexOf(".ACCDB") < 0)
            {
                System.Windows.MessageBox.Show("Nazov musi obsahovat typ suboru [ACCDB].");
                return;
            }

            // An empty folder falls back to the current directory, which is stored as a full path.
            if (MDBPath.Length == 0)
                MDBPath = Directory.GetCurrentDirectory();

            cFIni.WriteString("MDB", "MDBDIRNAME", MDBPath.Trim());
            cFIni.WriteString("MDB", "MDBFILENAME", MDBName1.Trim());

            Close();

        }
    }
}
