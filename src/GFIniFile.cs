/*
 * Keeps section/name/value settings as rows of a DataTable stored in an XML file. The constructor
 * writes an empty table when the file is missing, so the readers always find a file. GetString and
 * WriteString reload the whole file on every call, trim and upper-case section and name, and look
 * the pair up. GetString stores its default when the pair is absent, and WriteString adds or
 * replaces the value. A pair found more than once raises a message box and is left unchanged.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Odbc;
using System.Windows;
using System.Net.Mail;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.OleDb;
using ADOX;
using System.IO;


namespace eKasaPrhl
{
	public class GFIniFile
	{
	
    /// <summary>
    /// Every read and every write goes to this one path.
    /// </summary>
    private string cFileName;

	// constructor
	  public GFIniFile ( string FullFileName )
          {
            cFileName = FullFileName;
            GFInit();

          }   

      /// <summary>
      /// The same schema is used to create the file, to read it back and to rebuild it. ID counts
      /// up from 1 for rows added in code.
      /// </summary>
      public	DataTable CreateDt()
        {
	
    	DataTable table = new DataTable("MyINI");
	
	    DataColumn column;

	    column = new DataColumn("ID", System.Type.GetType("System.Int32"));
	    column.AutoIncrement = true;
            column.AutoIncrementSeed = 1;
	    column.ReadOnly = true;
	    table.Columns.Add(column);

	    column = new DataColumn("SEKCIA", System.Type.GetType("System.String"));
	    table.Columns.Add(column);

	    column = new DataColumn("NAZOV", System.Type.GetType("System.String"));
	    table.Columns.Add(column);

	    column = new DataColumn("OBSAH", System.Type.GetType("System.String"));
	    table.Columns.Add(column);

        return table;

	  }


	      /// <summary>
	      /// An existing file is left untouched, whatever it contains.
	      /// </summary>
	      public	void GFInit()
	        {
	
	
	    if ( ! System.IO.File.Exists( cFileName ))
	       {
           DataTable oT = CreateDt();
			oT.WriteXml(cFileName);
	       }
	
	    } 

	 
        /// <summary>
        /// cHodnota is the default. Example: GetString("excel","filename","") on a fresh file adds
        /// the row EXCEL/FILENAME/"" and returns "". Later calls return the stored value.
        /// </summary>
        public	string GetString(string cSekcia, string cNazov,	string cHodnota)
	        {

		string cSek, cNaz;
		DataRow[] aDataRow;
		string cReturn;
		DataRow oRow;
		DataTable aIni;
                DataTable aN;
            aIni = CreateDt();
            aIni.Clear();

		// Keys are trimmed and upper-cased, so "Excel " and "EXCEL" name the same entry; the value
		// is stored exactly as passed.
		cSek = cSekcia.Trim().ToUpper();
		cNaz = cNazov.Trim().ToUpper();
		
		aIni.ReadXml(cFileName);
		cReturn = "";
		aDataRow = aIni.Select("SEKCIA='" + cSek + "' and NAZOV='" + cNaz + "'");


		// Vytvori tabulku najdenych riadkov cez prienik aDataRow a aIni (aIni takmer urcite obsahuje viacej dat)
		aN = CreateDt();
            // aN only counts the matches; the value is read from aDataRow itself.
            foreach ( DataRow oRow0 in aDataRow ) 
		   {
		      aN.Rows.Add(oRow0.ItemArray);
		   }				
		   

		if ( aN.Rows.Count == 0 ) 
		   {
		   // Riadok neexistuje - skus ho vytvorit
		      oRow = aIni.NewRow();
		      oRow["SEKCIA"] = cSek;
                      oRow["NAZOV"] = cNaz;
                      oRow["OBSAH"] = cHodnota;

		   // Pridaj riadok do tabulky aIni
		      aIni.Rows.Add(oRow);	

		   // Zaznam riadkov zo zmenenej tabulky aIni
              
              
                      cReturn = cHodnota;
					  // Written directly rather than through GFSaveXML, so the new row stays at
					  // the end instead of being sorted by section.
					  aIni.WriteXml(cFileName);

		   } 
		else if (aN.Rows.Count == 1) 
		   {
                       	cReturn = aDataRow[0]["OBSAH"].ToString();
		   } 
		else 
		   {
		    // With duplicates, the caller gets an empty string instead of either value.
		    System.Windows.MessageBox.Show("Chyba " + cSek + " " + cNaz + "," + cHodnota.Trim(),	"GetString error..");
		      cReturn = "";
		   }

	return cReturn;
	        }


/// <summary>
/// The same lookup as GetString: an absent pair is appended and saved, a single match has its value
/// replaced, and duplicates only show a message.
/// </summary>
public	void WriteString(string cSekcia, string cNazov,	string cHodnota)
	        {

		string cSek, cNaz;
		DataRow[] aDataRow;
		DataRow oRow;
		DataTable aIni;
		   DataTable aN;
            int nR;
            aIni = CreateDt();
            aIni.Clear();

		cSek = cSekcia.Trim().ToUpper();
		cNaz = cNazov.Trim().ToUpper();
		

		aIni.ReadXml(cFileName);
		aDataRow = aIni.Select("SEKCIA='" + cSek + "' and NAZOV='" + cNaz + "'");


		// Vytvori tabulku najdenych riadkov cez prienik aDataRow a aIni (aIni takmer urcite obsahuje viacej dat)
		aN = CreateDt();
            foreach ( DataRow oRow0 in aDataRow ) 
               {
		      aN.Rows.Add(oRow0.ItemArray);
		   }				
		   

		if ( aN.Rows.Count == 0 ) 
		   {
		   // Riadok neexistuje - skus ho vytvorit
		      oRow = aIni.NewRow();
		      oRow["SEKCIA"] = cSek;
                      oRow["NAZOV"] = cNaz;
                      oRow["OBSAH"] = cHodnota;

		   // Pridaj riadok do tabulky aIni
		      aIni.Rows.Add(oRow);	

		   // Zaznam riadkov zo zmenenej tabulky aIni
		      GFSaveXML(aIni);
		   } 
		else if ( aN.Rows.Count == 1) 
                   {
		      // Zisti poradie riadka v tabulke aIni
		      nR = SeekRowIndex(aIni, cSek,	cNaz);

		      // Zapis riadok podla jeho poradia
		      if ( nR >= 0 ) 
		         {
		         // SeekRowIndex gives the position of the first row with the same upper-cased
		         // keys, which is the single match found above.
		         aIni.Rows[nR]["OBSAH"] = cHodnota;
		         aIni.AcceptChanges();

		      // Zaznam riadkov zo zmenenej tabulky aIni
		      GFSaveXML(aIni);
		         }
		   } 
		else 
		   {
		   System.Windows.MessageBox.Show("Chyba " + cSek + " "	+ cNaz + "," + cHodnota.Trim(), "WriteString error...");
		   }  

        }


        /// <summary>
        /// Copies every row, including its ID, into a fresh table ordered by SEKCIA and writes that
        /// table over the file.
        /// </summary>
        public	void GFSaveXML(DataTable oDt)
		        {

		DataRow[] oRow;
                DataTable oTa;
                        oTa = CreateDt();
		// An empty filter selects all rows, and the sort groups the entries by section.
		oRow	= oDt.Select("", "SEKCIA");
		foreach ( DataRow oRow1 in oRow ) 
		   {
		      oTa.Rows.Add(oRow1.ItemArray);
		   }				

		oTa.WriteXml(cFileName);

		        }



        /// <summary>
        /// Compares exact strings, so keys must already be trimmed and upper-cased as WriteString
        /// does. Returns the first matching position, or -1 when none matches.
        /// </summary>
        public	int SeekRowIndex(DataTable oDt, string cSek, string cNaz)
		        {
		int i;
		int nLastR;
                int nReturn;
				DataRow oRow;

		nLastR = oDt.Rows.Count;
		nReturn = -1;

		for ( i=0; i <= nLastR - 1; i++ )
		   {
			oRow = oDt.Rows[ i ];
	             if (oRow["SEKCIA"].ToString() == cSek
                          && oRow["NAZOV"].ToString() == cNaz )
		         {
		         nReturn = i;
		         break;
		   }
		}


		return nReturn;
		        }

	}
}
