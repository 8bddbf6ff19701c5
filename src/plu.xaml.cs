/*
 * Builds a PLU sales summary for a date range and writes it to text files for display and
 * printing. PBOK_Click stores the chosen dates in the ini file and calls SelectData, which reads
 * the year's ZOPR table into oVyb and has SumPLU collapse it into one row per TOSK/KOD pair in
 * oPol. If PRHLSETUP has rows, each setup entry gets its own report file, and CBV switches between
 * those files. Otherwise DoTXT builds one report for RE and PRHLPLU.TXT. PBTL_Click later copies
 * the prepared file, framed by LATIN2.TXT and an optional STRIH.TXT, to the destination named by
 * MAIN/PUCET.
 */
using System ;
using System.Collections.Generic ;
using System.IO ;
using System.Windows ;
using System.Windows.Controls ;

using System.Data ;
using System.Media ;
using System.Text ;
using Microsoft.Win32 ;

namespace eKasaPrhl
{
	/// <summary>
	/// Interaction logic for plu.xaml
	/// </summary>
	public partial class PLU : Window
	{
		/// <summary>
		/// Raw sale rows from the last query, sorted by TOSK, KOD, DATUM and CAS; it starts as an
		/// empty table with the CreateTMPPLU layout.
		/// </summary>
		protected DataTable oVyb ;
		/// <summary>
		/// One aggregated row per TOSK/KOD group, produced by SumPLU; it is replaced by an empty
		/// CreateTMPPLU table when the query returns nothing.
		/// </summary>
		protected DataTable oPol ;
		/// <summary>
		/// One Denprhl per PRHLSETUP row, holding that entry's report text and its running SUMA and
		/// ZLAVA; it is rebuilt on every PBOK_Click, so totals from an earlier run do not carry
		/// over.
		/// </summary>
		protected List < Denprhl > oDenP ;
		public PLU ( )
		{
			this.InitializeComponent ( ) ;
		}

		/// <summary>
		/// Restores the last used range from the PLU section of the ini file, where PBOK_Click
		/// stores it; a missing value falls back to today.
		/// </summary>
		private void Window_Loaded ( object sender , RoutedEventArgs e )
		{
			String cDat = Functions.oIni.GetString ( "PLU" , "DATOD" , "" ) ;
			if ( cDat == String.Empty )
			{
				this.D1.SelectedDate = DateTime.Today ;
			}
			else
			{
				this.D1.SelectedDate = Functions.CTODW ( cDat ) ;
			}
			cDat = Functions.oIni.GetString ( "PLU" , "DATDO" , "" ) ;
			if ( cDat == String.Empty )
			{
				this.D2.SelectedDate = DateTime.Today ;
			}
			else
			{
				this.D2.SelectedDate = Functions.CTODW ( cDat ) ;
			}
			// Must run before any Functions.gSQL call below or in SelectData.
			Functions.InitAccgSQL ( ) ;
			this.oVyb = this.CreateTMPPLU ( ) ;
			this.oPol = this.CreateTMPPLU ( ) ;
			// CBV stays disabled until PBOK_Click has written the per-setup files it switches
			// between; its items are the trimmed PRHLSETUP names in table order.
			this.CBV.IsEnabled = false ;
			if ( Functions.gSQL.IsTable ( "PRHLSETUP" ) )
			{
				DataTable oSetup = Functions.gSQL.MSD ( "SELECT * FROM PRHLSETUP" ) ;
				if ( oSetup.Rows.Count > 0 )
				{
					foreach ( DataRow oRow in oSetup.Rows )
					{
						this.CBV.Items.Add ( oRow [ "NAZOV" ].ToString ( ).Trim ( ) ) ;
					}
				}
			}
		}

		/// <summary>
		/// Produces the report. In setup mode every PRHLSETUP entry gets its own file; in plain
		/// mode DoTXT writes one file.
		/// </summary>
		private void PBOK_Click ( object sender , RoutedEventArgs e )
		{
			if ( D1.SelectedDate == null || D2.SelectedDate == null )
			{
				return ;
			}
			String cCr = Environment.NewLine ;
			String cOd = Functions.DTOCW ( D1.SelectedDate.Value ) ;
			String cDo = Functions.DTOCW ( D2.SelectedDate.Value ) ;
			DataTable oSetup ;
			String cNazov = "" ;
			Decimal nZlava = 0M ;
			String cHlav = "" ;
			// Header layout matches the 40-character detail lines built below: 3 for TOSK, 3 for
			// KOD, 20 for the name, then 7 for quantity and 7 for price.
			cHlav = "Prehlad PLU: " + cCr + "OD: " + cOd ;
			cHlav = cHlav + " DO: " + cDo + cCr + "-----------------------------------------" + cCr ;
			cHlav = cHlav + "SK KOD NAZOV                 MNOZ    Cena" + cCr ;
			cHlav = cHlav + "-----------------------------------------" + cCr ;
			// A reversed range only shows a message; nothing is saved or queried.
			if ( D1.SelectedDate > D2.SelectedDate )
			{
				MessageBox.Show ( "Zle zadaný dátum." ) ;
			}
			else
			{
				this.oDenP = new List < Denprhl > ( ) ;
				if ( Functions.gSQL.IsTable ( "PRHLSETUP" ) )
				{
					oSetup = Functions.gSQL.MSD ( "SELECT * FROM PRHLSETUP" ) ;
					if ( oSetup.Rows.Count > 0 )
					{
						foreach ( DataRow oRow in oSetup.Rows )
						{
							this.oDenP.Add ( new Denprhl ( oRow [ "NAZOV" ].ToString ( ).Trim ( ) , oRow [ "TLTOSK" ].ToString ( ).Trim ( ) , cHlav ) ) ;
						}
					}
				}
				// The dates are saved before querying, so they persist even when the query finds
				// no rows.
				Functions.oIni.WriteString ( "PLU" , "DATOD" , Functions.DTOCW ( this.D1.SelectedDate.Value ) ) ;
				Functions.oIni.WriteString ( "PLU" , "DATDO" , Functions.DTOCW ( this.D2.SelectedDate.Value ) ) ;
				// SelectData leaves oPol either aggregated or empty, so the loop below never sees
				// a stale table.
				this.SelectData ( ) ;
				if ( this.oDenP.Count > 0 )
				{
					// A group row is added to every setup entry whose VTOSK list
					// Functions.KodVZozname accepts for the row's TOSK, so one PLU can appear in
					// several reports.
					foreach ( DataRow oRow in this.oPol.Rows )
					{
						foreach ( Denprhl oRowN in this.oDenP )
						{
							if ( Functions.KodVZozname ( oRowN.VTOSK , oRow [ "TOSK" ].ToString ( ) ) )
							{
								// Names longer than 20 characters after trimming are cut to 20;
								// shorter ones are padded to 20 so the numeric columns line up.
								if ( oRow [ "NAZOV" ].ToString ( ).Trim ( ).Length > 20 )
								{
									cNazov = oRow [ "NAZOV" ].ToString ( ).Trim ( ).Substring ( 0 , 20 ) ;
								}
								else
								{
									cNazov = oRow [ "NAZOV" ].ToString ( ).PadRight ( 20 ) ;
								}
								// Example: TOSK "1", KOD "25", quantity 3 and price 1.2 give "1
								// 25 " + name + "    3.0" + "   1.20". The name alone passes
								// through Functions.UniTo852 before being appended.
								oRowN.XTEXT = oRowN.XTEXT + oRow [ "TOSK" ].ToString ( ).PadRight ( 3 ) + oRow [ "KOD" ].ToString ( ).PadRight ( 3 ) + Functions.UniTo852 ( cNazov ) + Convert.ToDecimal ( oRow [ "MNOZ" ] ).ToString ( "F1" ).PadLeft ( 7 ) + Convert.ToDecimal ( oRow [ "PREDAJ" ] ).ToString ( "F2" ).PadLeft ( 7 ) + cCr ;
								oRowN.SUMA = oRowN.SUMA + Convert.ToDecimal ( oRow [ "SPOLU" ] ) ;
								// A ZLAVA value that cannot be converted, such as DBNull, counts
								// as zero instead of aborting the report.
								try
								{
									nZlava = Convert.ToDecimal ( oRow [ "ZLAVA" ] ) ;
								}
								catch
								{
									nZlava = 0M ;
								}
								oRowN.ZLAVA = oRowN.ZLAVA + nZlava ;
							}
						}
					}
					// Footer per entry: Celkom is the summed SPOLU, Zlavy the summed ZLAVA, and
					// SUMA their difference. Example: SPOLU 120.00 with ZLAVA 5.00 prints SUMA
					// 115.00.
					foreach ( Denprhl oDen in this.oDenP )
					{
						String cPata = "-----------------------------------------" + cCr ;
						cPata = cPata + "Celkom    " + oDen.SUMA.ToString ( "F2" ) + cCr ;
						cPata = cPata + "Zlavy     " + oDen.ZLAVA.ToString ( "F" ) + cCr ;
						cPata = cPata + "SUMA      " + ( oDen.SUMA - oDen.ZLAVA ).ToString ( "F2" ) + cCr ;
						// Each entry's file is named gWD + trimmed NAZOV + "PLU.TXT";
						// CBV_SelectionChanged and PBTL_Click rebuild the same name to find it.
						File.WriteAllText ( Functions.gWD + oDen.NAZOV.Trim ( ) + "PLU.TXT" , ( oDen.XTEXT + cPata + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine ) , Encoding.GetEncoding ( "iso-8859-1" ) ) ;
					}
					this.CBV.IsEnabled = true ;
					// Resetting to -1 before 0 makes SelectionChanged fire even when index 0 was
					// already selected, so RE always shows the freshly written first file.
					this.CBV.SelectedIndex = -1 ;
					this.CBV.SelectedIndex = 0 ;
				}
				else
				{
					// No setup entries exist, so one combined report is written instead.
					this.DoTXT ( this.oPol ) ;
				}
			}
		}

		/// <summary>
		/// Loads the selected setup entry's report into RE. If its file is missing, RE keeps its
		/// previous text.
		/// </summary>
		private void CBV_SelectionChanged ( object sender , System.Windows.Controls.SelectionChangedEventArgs e )
		{
			String cNazov = "" ;
			if ( this.CBV.SelectedIndex < 0 )
			{
				return ;
			}
			cNazov = this.CBV.SelectedValue.ToString ( ).Trim ( ) ;
			if ( File.Exists ( Functions.gWD + cNazov + "PLU.TXT" ) )
			{
				this.RE.Text = File.ReadAllText ( Functions.gWD + cNazov + "PLU.TXT" , Encoding.GetEncoding ( "iso-8859-1" ) ) ;
				Functions.DoEvents ( ) ;
			}
		}

		/// <summary>
		/// Queries the selected range into oVyb and aggregates it into oPol. It assumes both dates
		/// are set and D1 is not after D2, which PBOK_Click checks.
		/// </summary>
		private DataTable SelectData ( )
		{
			String cSel ;
			Double nDni = ( this.D2.SelectedDate.Value - this.D1.SelectedDate.Value ).TotalDays ;
			String cOd = Functions.DTOCW ( this.D1.SelectedDate.Value ) ;
			String cDo = Functions.DTOCW ( this.D2.SelectedDate.Value ) ;
			DateTime dDalsi ;
			String cDalsi ;
			String cRok = this.D1.SelectedDate.Value.Year.ToString ( ).Trim ( ) ;
			// When PRHLPLU/DATUCT is "A", DATUCT and CASUCT are read instead of DATUM and CAS,
			// aliased to the same names so later code is unchanged.
			String cDatUct = Functions.oIni.GetString ( "PRHLPLU" , "DATUCT" , "N" ) ;
			Functions.UpravCas ( cRok ) ;
			dDalsi = this.D2.SelectedDate.Value.AddDays ( 1.0 ) ;
			cDalsi = Functions.DTOCW ( dDalsi ) ;
			// A business day runs from 06:00 to 06:00 the next morning. Example: D1 = 3rd and D2 =
			// 5th select the 3rd from 06:00, all of the 4th and 5th, and the 6th before 06:00.
			// Only the ZOPR table for D1's year is read.
			if ( nDni == 0.0 )
			{
				if ( cDatUct == "A" )
				{
					cSel = "SELECT DATUCT AS DATUM,CASUCT AS CAS,TOSK,KOD,NAZOV,PREDAJ,MNOZ,STOL,EAN,PPREDAJ,OSUCET,SPUHR FROM ZOPR" + cRok
						+" WHERE ( DATUCT=DateValue('" + cOd + "') AND CASUCT>='06:00:00' )"
						+"   OR ( DATUCT=DateValue('" + cDalsi + "') AND CASUCT<'06:00:00') ";
				}
				else
				{
					cSel = "SELECT DATUM,CAS,TOSK,KOD,NAZOV,PREDAJ,MNOZ,STOL,EAN,PPREDAJ,OSUCET,SPUHR FROM ZOPR" + cRok + " WHERE ( DATUM=DateValue('" + cOd + "') AND CAS>='06:00:00' )"
						+ "   OR ( DATUM=DateValue('" + cDalsi + "') AND CAS<'06:00:00') ";
				}
			}
			else if ( nDni == 1.0 )
			{
				if ( cDatUct == "A" )
				{
					cSel = "SELECT DATUCT AS DATUM,CASUCT AS CAS,TOSK,KOD,NAZOV,PREDAJ,MNOZ,STOL,EAN,PPREDAJ,OSUCET,SPUHR FROM ZOPR" + cRok
						+ " WHERE ( DATUCT=DateValue('" + cOd + "') AND CASUCT>='06:00:00' )"
						+ "   OR ( DATUCT=DateValue('" + cDalsi + "') AND CASUCT<'06:00:00') "
						+ " OR ( DATUCT=DateValue('" + cDo + "') ) ";
				}
				else
				{
					cSel = "SELECT DATUM,CAS,TOSK,KOD,NAZOV,PREDAJ,MNOZ,STOL,EAN,PPREDAJ,OSUCET,SPUHR FROM ZOPR" + cRok + " WHERE ( DATUM=DateValue('" + cOd + "') AND CAS>='06:00:00' )"
						+ "   OR ( DATUM=DateValue('" + cDalsi + "') AND CAS<'06:00:00') "
						+ " OR ( DATUM=DateValue('" + cDo + "') ) ";
				}
			}
			else
			{
				if ( cDatUct == "A" )
				{
					cSel = "SELECT DATUCT AS DATUM,CASUCT AS CAS,TOSK,KOD,NAZOV,PREDAJ,MNOZ,STOL,EAN,PPREDAJ,OSUCET,SPUHR FROM ZOPR" + cRok
						+ " WHERE ( DATUCT=DateValue('" + cOd + "') AND CASUCT>='06:00:00' )"
						+ "  OR ( DATUCT=DateValue('" + cDalsi + "') AND CASUCT<'06:00:00') "
						+ " OR ( DATUCT>DateValue('" + cOd + "') AND DATUCT<DateValue('" + cDalsi + "') ) ";
				}
				else
				{
					cSel = "SELECT DATUM,CAS,TOSK,KOD,NAZOV,PREDAJ,MNOZ,STOL,EAN,PPREDAJ,OSUCET,SPUHR FROM ZOPR" + cRok + " WHERE ( DATUM=DateValue('" + cOd + "') AND CAS>='06:00:00' )"
						+ "  OR ( DATUM=DateValue('" + cDalsi + "') AND CAS<'06:00:00') "
						+ " OR ( DATUM>DateValue('" + cOd + "') AND DATUM<DateValue('" + cDalsi + "') ) ";
				}
			}
			// SumPLU relies on this ordering, because it merges only consecutive rows with the
			// same TOSK and KOD.
			this.oVyb = Functions.gSQL.MSD ( cSel + " ORDER BY TOSK,KOD,DATUM,CAS" ) ;
			if ( this.oVyb.Rows.Count > 0 )
			{
				this.oPol = this.SumPLU ( this.oVyb ) ;
			}
			else
			{
				// The table is replaced with an empty one so PBOK_Click's loops and DoTXT still
				// find the expected columns.
				this.oPol = this.CreateTMPPLU ( ) ;
				MessageBox.Show ( "Ziadne udaje" ) ;
			}
			return this.oVyb ;
		}

		/// <summary>
		/// Merges consecutive rows sharing TOSK and KOD into one row. It requires at least one row
		/// and input sorted by those keys. Example: (qty 2, PREDAJ 1.50, PPREDAJ 2.00) plus (qty 1,
		/// PREDAJ 2.00, no PPREDAJ) give MNOZ 3, SPOLU 5.00, ZLAVA 0.50 and PREDAJ 2.00.
		/// </summary>
		private DataTable SumPLU ( DataTable oDt )
		{
			String cTosk , cKod , cNazov ;
			Decimal nZlavaPol , nCena , nMnoz ;
			DataRow oRowU ;
			DataTable oU = this.CreateTMPPLU ( ) ;
			Decimal nZlava = 0M ;
			Decimal nSpolu = 0M ;
			Decimal nPPredaj = 0M ;
			Decimal nOsUcty = 0M ;
			// The first row seeds the current key. The loop starts again at row 0, which matches
			// this key and is counted there.
			cTosk = oDt.Rows [ 0 ] [ "TOSK" ].ToString ( ).Trim ( ) ;
			cKod = oDt.Rows [ 0 ] [ "KOD" ].ToString ( ).Trim ( ) ;
			cNazov = oDt.Rows [ 0 ] [ "NAZOV" ].ToString ( ).Trim ( ) ;
			nZlavaPol = 0M ;
			if ( oDt.Rows [ 0 ] [ "PPREDAJ" ].ToString ( ).Trim ( ) != String.Empty )
			{
				try
				{
					nPPredaj = Convert.ToDecimal ( oDt.Rows [ 0 ] [ "PPREDAJ" ] ) ;
				}
				catch
				{
					nPPredaj = 0M ;
				}
			}
			// The group's reported price is PPREDAJ when positive, otherwise PREDAJ.
			if ( nPPredaj > 0M )
			{
				nCena = nPPredaj ;
			}
			else
			{
				nCena = Convert.ToDecimal ( oDt.Rows [ 0 ] [ "PREDAJ" ] ) ;
			}
			nMnoz = 0M ;
			nOsUcty = 0M ;
			PB1.Maximum = oDt.Rows.Count ;
			PB1.Value = 0.0 ;
			foreach ( DataRow oRow in oDt.Rows )
			{
				if ( oRow [ "TOSK" ].ToString ( ).Trim ( ) == cTosk && oRow [ "KOD" ].ToString ( ).Trim ( ) == cKod )
				{
					nMnoz += Convert.ToDecimal ( oRow [ "MNOZ" ] ) ;
					nSpolu += Convert.ToDecimal ( oRow [ "MNOZ" ] ) * Convert.ToDecimal ( oRow [ "PREDAJ" ] ) ;
					nZlavaPol = 0M ;
					if ( oRow [ "PPREDAJ" ].ToString ( ).Trim ( ) != String.Empty )
					{
						try
						{
							nPPredaj = Convert.ToDecimal ( oRow [ "PPREDAJ" ] ) ;
						}
						catch
						{
							nPPredaj = 0M ;
						}
						// Discount is PPREDAJ minus PREDAJ once per row, not scaled by quantity.
						if ( nPPredaj > 0M )
						{
							nZlavaPol = Convert.ToDecimal ( oRow [ "PPREDAJ" ] ) - Convert.ToDecimal ( oRow [ "PREDAJ" ] ) ;
							nZlava += nZlavaPol ;
						}
					}
					// Rows with OSUCET set and SPUHR empty add their value to OSUCTY.
					if ( oRow [ "OSUCET" ].ToString ( ).Trim ( ) != String.Empty && oRow [ "SPUHR" ].ToString ( ).Trim ( ) == String.Empty )
					{
						nOsUcty += Convert.ToDecimal ( oRow [ "MNOZ" ] ) * Convert.ToDecimal ( oRow [ "PREDAJ" ] ) ;
					}
				}
				else
				{
					// A key change writes out the finished group, then reseeds every accumulator
					// from the current row, which starts the new group.
					oRowU = oU.NewRow ( ) ;
					oRowU [ "TOSK" ] = cTosk ;
					oRowU [ "KOD" ] = cKod ;
					oRowU [ "NAZOV" ] = cNazov ;
					oRowU [ "MNOZ" ] = nMnoz ;
					oRowU [ "PREDAJ" ] = nCena ;
					oRowU [ "SPOLU" ] = nSpolu ;
					oRowU [ "ZLAVA" ] = nZlava ;
					oRowU [ "OSUCTY" ] = nOsUcty ;
					oU.Rows.Add ( oRowU ) ;
					cTosk = oRow [ "TOSK" ].ToString ( ).Trim ( ) ;
					cKod = oRow [ "KOD" ].ToString ( ).Trim ( ) ;
					cNazov = oRow [ "NAZOV" ].ToString ( ).Trim ( ) ;
					nMnoz = Convert.ToDecimal ( oRow [ "MNOZ" ] ) ;
					nCena = Convert.ToDecimal ( oRow [ "PREDAJ" ] ) ;
					nSpolu = Convert.ToDecimal ( oRow [ "MNOZ" ] ) * Convert.ToDecimal ( oRow [ "PREDAJ" ] ) ;
					nZlava = 0M ;
					if ( oRow [ "PPREDAJ" ].ToString ( ).Trim ( ) != String.Empty )
					{
						try
						{
							nPPredaj = Convert.ToDecimal ( oRow [ "PPREDAJ" ] ) ;
						}
						catch
						{
							nPPredaj = 0M ;
						}
						nZlava = 0M ;
						if ( nPPredaj > 0M )
						{
							nZlavaPol = Convert.ToDecimal ( oRow [ "PPREDAJ" ] ) - Convert.ToDecimal ( oRow [ "PREDAJ" ] ) ;
							nZlava += nZlavaPol ;
							nCena = nPPredaj ;
						}
					}
					nOsUcty = 0M ;
					if ( oRow [ "OSUCET" ].ToString ( ).Trim ( ) != String.Empty && oRow [ "SPUHR" ].ToString ( ).Trim ( ) == String.Empty )
					{
						nOsUcty = Convert.ToDecimal ( oRow [ "MNOZ" ] ) * Convert.ToDecimal ( oRow [ "PREDAJ" ] ) ;
					}
				}
				PB1.Value = PB1.Value + 1.0 ;
				Functions.DoEvents ( ) ;
			}
			// The last group is never followed by a key change, so it is written out here.
			oRowU = oU.NewRow ( ) ;
			oRowU [ "TOSK" ] = cTosk ;
			oRowU [ "KOD" ] = cKod ;
			oRowU [ "NAZOV" ] = cNazov ;
			oRowU [ "MNOZ" ] = nMnoz ;
			oRowU [ "PREDAJ" ] = nCena ;
			oRowU [ "SPOLU" ] = nSpolu ;
			oRowU [ "ZLAVA" ] = nZlava ;
			oRowU [ "OSUCTY" ] = nOsUcty ;
			oU.Rows.Add ( oRowU ) ;
			return oU ;
		}

		/// <summary>
		/// Builds the single combined report. cText goes to RE with names unconverted; cTlac uses
		/// Functions.UniTo852 names and is written to PRHLPLU.TXT.
		/// </summary>
		private void DoTXT ( DataTable oDt )
		{
			String cText = "" ;
			String cTlac = "" ;
			String cCr = Environment.NewLine ;
			String cOd = Functions.DTOCW ( D1.SelectedDate.Value ) ;
			String cDo = Functions.DTOCW ( D2.SelectedDate.Value ) ;
			String cNazov = "" ;
			Decimal nSpolu = 0M ;
			Decimal nZlava = 0M ;
			Decimal nOsUcty = 0M ;
			cText = "Prehlad PLU: " + cCr + "OD: " + cOd + " DO: " + cDo + cCr ;
			cText = cText + "-----------------------------------------" + cCr ;
			cText = cText + "SK KOD NAZOV                 MNOZ    Cena" + cCr ;
			cText = cText + "-----------------------------------------" + cCr ;
			// Both texts share the header; from here on they are built in parallel.
			cTlac = cText ;
			PB1.Maximum = oDt.Rows.Count ;
			PB1.Value = 0.0 ;
			foreach ( DataRow oRow in oDt.Rows )
			{
				if ( oRow [ "NAZOV" ].ToString ( ).Trim ( ).Length > 20 )
				{
					cNazov = oRow [ "NAZOV" ].ToString ( ).Trim ( ).Substring ( 0 , 20 ) ;
				}
				else
				{
					cNazov = oRow [ "NAZOV" ].ToString ( ).PadRight ( 20 ) ;
				}
				cText = cText + oRow [ "TOSK" ].ToString ( ).PadRight ( 3 ) + oRow [ "KOD" ].ToString ( ).PadRight ( 3 ) + cNazov + Convert.ToDecimal ( oRow [ "MNOZ" ] ).ToString ( "F1" ).PadLeft ( 7 ) + Convert.ToDecimal ( oRow [ "PREDAJ" ] ).ToString ( "F2" ).PadLeft ( 7 ) + cCr ;
				cTlac = cTlac + oRow [ "TOSK" ].ToString ( ).PadRight ( 3 ) + oRow [ "KOD" ].ToString ( ).PadRight ( 3 ) + Functions.UniTo852 ( cNazov ) + Convert.ToDecimal ( oRow [ "MNOZ" ] ).ToString ( "F1" ).PadLeft ( 7 ) + Convert.ToDecimal ( oRow [ "PREDAJ" ] ).ToString ( "F2" ).PadLeft ( 7 ) + cCr ;
				// The grand totals come from the SPOLU, ZLAVA and OSUCTY values that SumPLU
				// produced.
				nSpolu = nSpolu + Convert.ToDecimal ( oRow [ "SPOLU" ] ) ;
				nZlava = nZlava + Convert.ToDecimal ( oRow [ "ZLAVA" ] ) ;
				nOsUcty += Convert.ToDecimal ( oRow [ "OSUCTY" ] ) ;
			}
			cText = cText + "-----------------------------------------" + cCr ;
			cText = cText + "SPOLU v sume             " + nSpolu.ToString ( "F2" ).PadLeft ( 15 ) + cCr ;
			if ( nZlava > 0M )
			{
				cText = cText + "-----------------------------------------" + cCr ;
				cText = cText + " Zlavy                   " + nZlava.ToString ( "F2" ).PadLeft ( 15 ) + cCr ;
				cText = cText + "-----------------------------------------" + cCr ;
			}
			if ( nOsUcty > 0M )
			{
				cText = cText + " Osobne uty              " + nOsUcty.ToString ( "F2" ).PadLeft ( 15 ) + cCr ;
				cText = cText + "-----------------------------------------" + cCr ;
			}
			// The closing SPOLU subtracts only OSUCTY; discounts are listed but not subtracted.
			// This line appears only when either amount is positive.
			if ( nZlava > 0M || nOsUcty > 0M )
			{
				cText = cText + "SPOLU                    " + ( nSpolu - nOsUcty ).ToString ( "F2" ).PadLeft ( 15 ) + cCr ;
				cText = cText + "-----------------------------------------" + cCr ;
			}
			this.RE.Text = cText + cCr ;
			cTlac = cTlac + "-----------------------------------------" + cCr ;
			cTlac = cTlac + "SPOLU v sume             " + nSpolu.ToString ( "F2" ).PadLeft ( 15 ) + cCr ;
			cTlac = cTlac + "-----------------------------------------" + cCr ;
			if ( nZlava > 0M )
			{
				cTlac = cTlac + " Zlavy                   " + nZlava.ToString ( "F2" ).PadLeft ( 15 ) + cCr ;
				cTlac = cTlac + "-----------------------------------------" + cCr ;
			}
			if ( nOsUcty > 0M )
			{
				cTlac = cTlac + " Osobne uty              " + nOsUcty.ToString ( "F2" ).PadLeft ( 15 ) + cCr ;
				cTlac = cTlac + "-----------------------------------------" + cCr ;
			}
			if ( nZlava > 0M || nOsUcty > 0M )
			{
				cTlac = cTlac + "SPOLU                    " + ( nSpolu - nOsUcty ).ToString ( "F2" ).PadLeft ( 15 ) + cCr ;
				cTlac = cTlac + "-----------------------------------------" + cCr ;
			}
			cTlac = cTlac + cCr + cCr + cCr + cCr + cCr + cCr + cCr ;
			// The file goes to the process's current directory, not Functions.gWD; the seven extra
			// line breaks above pad the end of the printout.
			File.WriteAllText ( Directory.GetCurrentDirectory ( ) + "\\PRHLPLU.TXT" , cTlac , Encoding.GetEncoding ( "iso-8859-1" ) ) ;
		}

		/// <summary>
		/// The one column layout shared by oVyb's initial value, oPol and SumPLU's output.
		/// </summary>
		private DataTable CreateTMPPLU ( )
		{
			DataTable oT = new DataTable ( ) ;
			oT.Columns.Add ( new DataColumn ( "TOSK" , typeof ( String ) ) ) ;
			oT.Columns.Add ( new DataColumn ( "KOD" , typeof ( String ) ) ) ;
			oT.Columns.Add ( new DataColumn ( "NAZOV" , typeof ( String ) ) ) ;
			oT.Columns.Add ( new DataColumn ( "MNOZ" , typeof ( Decimal ) ) ) ;
			oT.Columns.Add ( new DataColumn ( "PREDAJ" , typeof ( Decimal ) ) ) ;
			oT.Columns.Add ( new DataColumn ( "SPOLU" , typeof ( Decimal ) ) ) ;
			oT.Columns.Add ( new DataColumn ( "EAN" , typeof ( String ) ) ) ;
			oT.Columns.Add ( new DataColumn ( "ZLAVA" , typeof ( Decimal ) ) ) ;
			oT.Columns.Add ( new DataColumn ( "OSUCTY" , typeof ( Decimal ) ) ) ;
			return oT ;
		}

		/// <summary>
		/// Sends the prepared report to the PUCET destination with File.Copy. LATIN2.TXT goes
		/// first, then the report, then STRIH.TXT if it exists, so the copy order is the output
		/// order.
		/// </summary>
		private void PBTL_Click ( object sender , RoutedEventArgs e )
		{
			String cPucet = "" ;
			Byte [ ] bytes = Encoding.ASCII.GetBytes ( "\x1bt\x12" ) ;
			cPucet = Functions.oIni.GetString ( "MAIN" , "PUCET" , "" ) ;
			// A PUCET value shorter than 3 characters after trimming is rejected before anything
			// is copied.
			if ( cPucet.Trim ( ).Length < 3 )
			{
				MessageBox.Show ( "Nie je nastaveny port pre tlac." ) ;
				return ;
			}
			// LATIN2.TXT is created once from the fixed byte sequence above and reused afterwards.
			if ( !File.Exists ( Functions.gWD + "LATIN2.TXT" ) )
			{
				File.WriteAllBytes ( Functions.gWD + "LATIN2.TXT" , bytes ) ;
			}
			// CBV having items means setup mode, where the selected entry's file is printed;
			// otherwise the single combined report is used.
			if ( this.CBV.Items.Count > 0 )
			{
				if ( this.CBV.SelectedIndex < 0 )
				{
					return ;
				}
				String cNazov = this.CBV.SelectedValue.ToString ( ).Trim ( ) ;
				if ( File.Exists ( Functions.gWD + cNazov + "PLU.TXT" ) )
				{
					File.Copy ( Functions.gWD + "LATIN2.TXT" , cPucet ) ;
					File.Copy ( Functions.gWD + cNazov + "PLU.TXT" , cPucet ) ;
				}
			}
			else
			{
				if ( File.Exists ( Directory.GetCurrentDirectory ( ) + "\\PRHLPLU.TXT" ) )
				{
					File.Copy ( Functions.gWD + "LATIN2.TXT" , cPucet ) ;
					File.Copy ( Functions.gWD + "PRHLPLU.TXT" , cPucet ) ;
				}
			}
			// STRIH.TXT is optional and is sent last, even when no report file was copied.
			if ( File.Exists ( Functions.gWD + "STRIH.TXT" ) )
			{
				File.Copy ( Functions.gWD + "STRIH.TXT" , cPucet ) ;
			}
		}
	}
}
