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
		protected DataTable oVyb ;
		protected DataTable oPol ;
		protected List < Denprhl > oDenP ;
		public PLU ( )
		{
			this.InitializeComponent ( ) ;
		}

		private void Window_Loaded ( object sender , RoutedEventArgs e )
		{
			String S1 = Functions.oIni.GetString ( "PLU" , "DATOD" , "" ) ;
			if ( S1 == String.Empty )
			{
				this.D1.SelectedDate = DateTime.Today ;
			}
			else
			{
				this.D1.SelectedDate = Functions.CTODW ( S1 ) ;
			}
			S1 = Functions.oIni.GetString ( "PLU" , "DATDO" , "" ) ;
			if ( S1 == String.Empty )
			{
				this.D2.SelectedDate = DateTime.Today ;
			}
			else
			{
				this.D2.SelectedDate = Functions.CTODW ( S1 ) ;
			}
			Functions.InitAccgSQL ( ) ;
			this.oVyb = this.CreateTPMPLU ( ) ;
			this.oPol = this.CreateTPMPLU ( ) ;
			this.CBV.IsEnabled = false ;
			if ( Functions.gSQL.IsTable ( "PRHLSETUP" ) )
			{
				DataTable O1 = Functions.gSQL.MSD ( "SELECT * FROM PRHLSETUP" ) ;
				if ( O1.Rows.Count > 0 )
				{
					foreach ( DataRow oRow in O1.Rows )
					{
						this.CBV.Items.Add ( oRow [ "NAZOV" ].ToString ( ).Trim ( ) ) ;
					}
				}
			}
		}

		private void PBOK_Click ( object sender , RoutedEventArgs e )
		{
			if ( D1.SelectedDate == null || D2.SelectedDate == null )
			{
				return ;
			}
			String S3 = Environment.NewLine ;
			String S1 = Functions.DTOCW ( D1.SelectedDate.Value ) ;
			String S2 = Functions.DTOCW ( D2.SelectedDate.Value ) ;
			DataTable O2 ;
			String S5 = "" ;
			Decimal D3 = new Decimal ( ) ;
			String R = "" ;
			R = "Prehlad PLU: " + S3 + "OD: " + S1 ;
			R = R + " DO: " + S2 + S3 + "-----------------------------------------" + S3 ;
			R = R + "SK KOD NAZOV                 MNOZ    Cena" + S3 ;
			R = R + "-----------------------------------------" + S3 ;
			if ( D1.SelectedDate > D2.SelectedDate )
			{
				MessageBox.Show ( "Zle zadaný dátum." ) ;
			}
			else
			{
				this.oDenP = new List < Denprhl > ( ) ;
				if ( Functions.gSQL.IsTable ( "PRHLSETUP" ) )
				{
					O2 = Functions.gSQL.MSD ( "SELECT * FROM PRHLSETUP" ) ;
					if ( O2.Rows.Count > 0 )
					{
						foreach ( DataRow oRow in O2.Rows )
						{
							this.oDenP.Add ( new Denprhl ( oRow [ "NAZOV" ].ToString ( ).Trim ( ) , oRow [ "TLTOSK" ].ToString ( ).Trim ( ) , R ) ) ;
						}
					}
				}
				Functions.oIni.WriteString ( "PLU" , "DATOD" , Functions.DTOCW ( this.D1.SelectedDate.Value ) ) ;
				Functions.oIni.WriteString ( "PLU" , "DATDO" , Functions.DTOCW ( this.D2.SelectedDate.Value ) ) ;
				this.SelectData ( ) ;
				if ( this.oDenP.Count > 0 )
				{
					foreach ( DataRow oRow in this.oPol.Rows )
					{
						foreach ( Denprhl oRowN in this.oDenP )
						{
							if ( Functions.KodVZozname ( oRowN.VTOSK , oRow [ "TOSK" ].ToString ( ) ) )
							{
								if ( oRow [ "NAZOV" ].ToString ( ).Trim ( ).Length > 20 )
								{
									S5 = oRow [ "NAZOV" ].ToString ( ).Trim ( ).Substring ( 0 , 20 ) ;
								}
								else
								{
									S5 = oRow [ "NAZOV" ].ToString ( ).PadRight ( 20 ) ;
								}
								oRowN.XTEXT = oRowN.XTEXT + oRow [ "TOSK" ].ToString ( ).PadRight ( 3 ) + oRow [ "KOD" ].ToString ( ).PadRight ( 3 ) + Functions.UniTo852 ( S5 ) + Convert.ToDecimal ( oRow [ "MNOZ" ] ).ToString ( "F1" ).PadLeft ( 7 ) + Convert.ToDecimal ( oRow [ "PREDAJ" ] ).ToString ( "F2" ).PadLeft ( 7 ) + S3 ;
								oRowN.SUMA = oRowN.SUMA + Convert.ToDecimal ( oRow [ "SPOLU" ] ) ;
								try
								{
									D3 = Convert.ToDecimal ( oRow [ "ZLAVA" ] ) ;
								}
								catch
								{
									D3 = new Decimal ( ) ;
								}
								oRowN.ZLAVA = oRowN.ZLAVA + D3 ;
							}
						}
					}
					foreach ( Denprhl oDen in this.oDenP )
					{
						String X2 = "-----------------------------------------" + S3 ;
						X2 = X2 + "Celkom    " + oDen.SUMA.ToString ( "F2" ) + S3 ;
						X2 = X2 + "Zlavy     " + oDen.ZLAVA.ToString ( "F" ) + S3 ;
						X2 = X2 + "SUMA      " + ( oDen.SUMA - oDen.ZLAVA ).ToString ( "F2" ) + S3 ;
						File.WriteAllText ( Functions.gWD + oDen.NAZOV.Trim ( ) + "PLU.TXT" , ( oDen.XTEXT + X2 + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine ) , Encoding.GetEncoding ( "iso-8859-1" ) ) ;
					}
					this.CBV.IsEnabled = true ;
					this.CBV.SelectedIndex = -1 ;
					this.CBV.SelectedIndex = 0 ;
				}
				else
				{
					this.DoTXT ( this.oPol ) ;
				}
			}
		}

		private void CBV_SelectionChanged ( object sender , System.Windows.Controls.SelectionChangedEventArgs e )
		{
			String S1 = "" ;
			if ( this.CBV.SelectedIndex < 0 )
			{
				return ;
			}
			S1 = this.CBV.SelectedValue.ToString ( ).Trim ( ) ;
			if ( File.Exists ( Functions.gWD + S1 + "PLU.TXT" ) )
			{
				this.RE.Text = File.ReadAllText ( Functions.gWD + S1 + "PLU.TXT" , Encoding.GetEncoding ( "iso-8859-1" ) ) ;
				Functions.DoEvents ( ) ;
			}
		}

		private DataTable SelectData ( )
		{
			String S1 = "" ;
			Double D1 = ( this.D2.SelectedDate.Value - this.D1.SelectedDate.Value ).TotalDays ;
			String S2 = Functions.DTOCW ( this.D1.SelectedDate.Value ) ;
			String S3 = Functions.DTOCW ( this.D2.SelectedDate.Value ) ;
			DateTime D2 = DateTime.Today ;
			String D3 = "" ;
			String S6 = this.D1.SelectedDate.Value.Year.ToString ( ).Trim ( ) ;
			String S4 = Functions.oIni.GetString ( "PRHLPLU" , "DATUCT" , "N" ) ;
			String S5 = "ZOPR" ;
			Functions.UpravCas ( S6 ) ;
			D2 = this.D2.SelectedDate.Value.AddDays ( 1.0 ) ;
			D3 = Functions.DTOCW ( D2 ) ;
			if ( D1 == 0.0 )
			{
				if ( S4 == "A" )
				{
					S1 = "SELECT DATUCT AS DATUM,CASUCT AS CAS,TOSK,KOD,NAZOV,PREDAJ,MNOZ,STOL,EAN,PPREDAJ,OSUCET,SPUHR FROM " + S5 + S6
						+" WHERE ( DATUCT=DateValue('" + S2 + "') AND CASUCT>='06:00:00' )"
						+"   OR ( DATUCT=DateValue('" + D3 + "') AND CASUCT<'06:00:00') ";
				}
				else
				{
					S1 = "SELECT DATUM,CAS,TOSK,KOD,NAZOV,PREDAJ,MNOZ,STOL,EAN,PPREDAJ,OSUCET,SPUHR FROM " + S5 + S6 + " WHERE ( DATUM=DateValue('" + S2 + "') AND CAS>='06:00:00' )"
						+ "   OR ( DATUM=DateValue('" + D3 + "') AND CAS<'06:00:00') ";
				}
			}
			else if ( D1 == 1.0 )
			{
				if ( S4 == "A" )
				{
					S1 = "SELECT DATUCT AS DATUM,CASUCT AS CAS,TOSK,KOD,NAZOV,PREDAJ,MNOZ,STOL,EAN,PPREDAJ,OSUCET,SPUHR FROM " + S5 + S6
						+ " WHERE ( DATUCT=DateValue('" + S2 + "') AND CASUCT>='06:00:00' )"
						+ "   OR ( DATUCT=DateValue('" + D3 + "') AND CASUCT<'06:00:00') "
						+ " OR ( DATUCT=DateValue('" + S3 + "') ) ";
				}
				else
				{
					S1 = "SELECT DATUM,CAS,TOSK,KOD,NAZOV,PREDAJ,MNOZ,STOL,EAN,PPREDAJ,OSUCET,SPUHR FROM " + S5 + S6 + " WHERE ( DATUM=DateValue('" + S2 + "') AND CAS>='06:00:00' )"
						+ "   OR ( DATUM=DateValue('" + D3 + "') AND CAS<'06:00:00') "
						+ " OR ( DATUM=DateValue('" + S3 + "') ) ";
				}
			}
			else
			{
				if ( S4 == "A" )
				{
					S1 = "SELECT DATUCT AS DATUM,CASUCT AS CAS,TOSK,KOD,NAZOV,PREDAJ,MNOZ,STOL,EAN,PPREDAJ,OSUCET,SPUHR FROM " + S5 + S6
						+ " WHERE ( DATUCT=DateValue('" + S2 + "') AND CASUCT>='06:00:00' )"
						+ "  OR ( DATUCT=DateValue('" + D3 + "') AND CASUCT<'06:00:00') "
						+ " OR ( DATUCT>DateValue('" + S2 + "') AND DATUCT<DateValue('" + D3 + "') ) ";
				}
				else
				{
					S1 = "SELECT DATUM,CAS,TOSK,KOD,NAZOV,PREDAJ,MNOZ,STOL,EAN,PPREDAJ,OSUCET,SPUHR FROM " + S5 + S6 + " WHERE ( DATUM=DateValue('" + S2 + "') AND CAS>='06:00:00' )"
						+ "  OR ( DATUM=DateValue('" + D3 + "') AND CAS<'06:00:00') "
						+ " OR ( DATUM>DateValue('" + S2 + "') AND DATUM<DateValue('" + D3 + "') ) ";
				}
			}
			this.oVyb = Functions.gSQL.MSD ( S1 + " ORDER BY TOSK,KOD,DATUM,CAS" ) ;
			if ( this.oVyb.Rows.Count > 0 )
			{
				this.oPol = this.SumPLU ( this.oVyb ) ;
			}
			else
			{
				this.oPol = this.CreateTPMPLU ( ) ;
				MessageBox.Show ( "Ziadne udaje" ) ;
			}
			return this.oVyb ;
		}

		private DataTable SumPLU ( DataTable oDt )
		{
			String S1 , S2 , S3 ;
			Decimal D1 , D2 , D3 ;
			DataRow ro ;
			DataTable oU = this.CreateTPMPLU ( ) ;
			Decimal D4 = new Decimal ( ) ;
			Decimal D5 = new Decimal ( ) ;
			Decimal D6 = new Decimal ( ) ;
			Decimal D7 = new Decimal ( ) ;
			S1 = oDt.Rows [ 0 ] [ "TOSK" ].ToString ( ).Trim ( ) ;
			S2 = oDt.Rows [ 0 ] [ "KOD" ].ToString ( ).Trim ( ) ;
			S3 = oDt.Rows [ 0 ] [ "NAZOV" ].ToString ( ).Trim ( ) ;
			D1 = new Decimal ( ) ;
			if ( oDt.Rows [ 0 ] [ "PPREDAJ" ].ToString ( ).Trim ( ) != String.Empty )
			{
				try
				{
					D6 = Convert.ToDecimal ( oDt.Rows [ 0 ] [ "PPREDAJ" ] ) ;
				}
				catch
				{
					D6 = new Decimal ( ) ;
				}
			}
			if ( D6 > 0M )
			{
				D2 = D6 ;
			}
			else
			{
				D2 = Convert.ToDecimal ( oDt.Rows [ 0 ] [ "PREDAJ" ] ) ;
			}
			D3 = new Decimal ( ) ;
			D7 = new Decimal ( ) ;
			PB1.Maximum = oDt.Rows.Count ;
			PB1.Value = 0.0 ;
			foreach ( DataRow oRow in oDt.Rows )
			{
				if ( oRow [ "TOSK" ].ToString ( ).Trim ( ) == S1 && oRow [ "KOD" ].ToString ( ).Trim ( ) == S2 )
				{
					D3 += Convert.ToDecimal ( oRow [ "MNOZ" ] ) ;
					D5 += Convert.ToDecimal ( oRow [ "MNOZ" ] ) * Convert.ToDecimal ( oRow [ "PREDAJ" ] ) ;
					D1 = new Decimal ( ) ;
					if ( oRow [ "PPREDAJ" ].ToString ( ).Trim ( ) != String.Empty )
					{
						try
						{
							D6 = Convert.ToDecimal ( oRow [ "PPREDAJ" ] ) ;
						}
						catch
						{
							D6 = new Decimal ( ) ;
						}
						if ( D6 > 0M )
						{
							D1 = Convert.ToDecimal ( oRow [ "PPREDAJ" ] ) - Convert.ToDecimal ( oRow [ "PREDAJ" ] ) ;
							D4 += D1 ;
						}
					}
					if ( oRow [ "OSUCET" ].ToString ( ).Trim ( ) != String.Empty && oRow [ "SPUHR" ].ToString ( ).Trim ( ) == String.Empty )
					{
						D7 += Convert.ToDecimal ( oRow [ "MNOZ" ] ) * Convert.ToDecimal ( oRow [ "PREDAJ" ] ) ;
					}
				}
				else
				{
					ro = oU.NewRow ( ) ;
					ro [ "TOSK" ] = S1 ;
					ro [ "KOD" ] = S2 ;
					ro [ "NAZOV" ] = S3 ;
					ro [ "MNOZ" ] = D3 ;
					ro [ "PREDAJ" ] = D2 ;
					ro [ "SPOLU" ] = D5 ;
					ro [ "ZLAVA" ] = D4 ;
					ro [ "OSUCTY" ] = D7 ;
					oU.Rows.Add ( ro ) ;
					S1 = oRow [ "TOSK" ].ToString ( ).Trim ( ) ;
					S2 = oRow [ "KOD" ].ToString ( ).Trim ( ) ;
					S3 = oRow [ "NAZOV" ].ToString ( ).Trim ( ) ;
					D3 = Convert.ToDecimal ( oRow [ "MNOZ" ] ) ;
					D2 = Convert.ToDecimal ( oRow [ "PREDAJ" ] ) ;
					D5 = Convert.ToDecimal ( oRow [ "MNOZ" ] ) * Convert.ToDecimal ( oRow [ "PREDAJ" ] ) ;
					D4 = new Decimal ( ) ;
					if ( oRow [ "PPREDAJ" ].ToString ( ).Trim ( ) != String.Empty )
					{
						try
						{
							D6 = Convert.ToDecimal ( oRow [ "PPREDAJ" ] ) ;
						}
						catch
						{
							D6 = new Decimal ( ) ;
						}
						D4 = new Decimal ( ) ;
						if ( D6 > 0M )
						{
							D1 = Convert.ToDecimal ( oRow [ "PPREDAJ" ] ) - Convert.ToDecimal ( oRow [ "PREDAJ" ] ) ;
							D4 += D1 ;
							D2 = D6 ;
						}
					}
					D7 = new Decimal ( ) ;
					if ( oRow [ "OSUCET" ].ToString ( ).Trim ( ) != String.Empty && oRow [ "SPUHR" ].ToString ( ).Trim ( ) == String.Empty )
					{
						D7 = Convert.ToDecimal ( oRow [ "MNOZ" ] ) * Convert.ToDecimal ( oRow [ "PREDAJ" ] ) ;
					}
				}
				PB1.Value = PB1.Value + 1.0 ;
				Functions.DoEvents ( ) ;
			}
			ro = oU.NewRow ( ) ;
			ro [ "TOSK" ] = S1 ;
			ro [ "KOD" ] = S2 ;
			ro [ "NAZOV" ] = S3 ;
			ro [ "MNOZ" ] = D3 ;
			ro [ "PREDAJ" ] = D2 ;
			ro [ "SPOLU" ] = D5 ;
			ro [ "ZLAVA" ] = D4 ;
			ro [ "OSUCTY" ] = D7 ;
			oU.Rows.Add ( ro ) ;
			return oU ;
		}

		private void DoTXT ( DataTable oDt )
		{
			String oT = "" ;
			String Boot = "" ;
			String S1 = Environment.NewLine ;
			String S2 = Functions.DTOCW ( D1.SelectedDate.Value ) ;
			String S3 = Functions.DTOCW ( D2.SelectedDate.Value ) ;
			String T = "" ;
			Decimal D3 ;
			D3 = new Decimal ( ) ;
			Decimal D4 ;
			D4 = new Decimal ( ) ;
			Decimal D5 ;
			D5 = new Decimal ( ) ;
			oT = "Prehlad PLU: " + S1 + "OD: " + S2 + " DO: " + S3 + S1 ;
			oT = oT + "-----------------------------------------" + S1 ;
			oT = oT + "SK KOD NAZOV                 MNOZ    Cena" + S1 ;
			oT = oT + "-----------------------------------------" + S1 ;
			Boot = oT ;
			PB1.Maximum = oDt.Rows.Count ;
			PB1.Value = 0.0 ;
			foreach ( DataRow oRow in oDt.Rows )
			{
				if ( oRow [ "NAZOV" ].ToString ( ).Trim ( ).Length > 20 )
				{
					T = oRow [ "NAZOV" ].ToString ( ).Trim ( ).Substring ( 0 , 20 ) ;
				}
				else
				{
					T = oRow [ "NAZOV" ].ToString ( ).PadRight ( 20 ) ;
				}
				oT = oT + oRow [ "TOSK" ].ToString ( ).PadRight ( 3 ) + oRow [ "KOD" ].ToString ( ).PadRight ( 3 ) + T + Convert.ToDecimal ( oRow [ "MNOZ" ] ).ToString ( "F1" ).PadLeft ( 7 ) + Convert.ToDecimal ( oRow [ "PREDAJ" ] ).ToString ( "F2" ).PadLeft ( 7 ) + S1 ;
				Boot = Boot + oRow [ "TOSK" ].ToString ( ).PadRight ( 3 ) + oRow [ "KOD" ].ToString ( ).PadRight ( 3 ) + Functions.UniTo852 ( T ) + Convert.ToDecimal ( oRow [ "MNOZ" ] ).ToString ( "F1" ).PadLeft ( 7 ) + Convert.ToDecimal ( oRow [ "PREDAJ" ] ).ToString ( "F2" ).PadLeft ( 7 ) + S1 ;
				D3 = D3 + Convert.ToDecimal ( oRow [ "SPOLU" ] ) ;
				D4 = D4 + Convert.ToDecimal ( oRow [ "ZLAVA" ] ) ;
				D5 += Convert.ToDecimal ( oRow [ "OSUCTY" ] ) ;
			}
			oT = oT + "-----------------------------------------" + S1 ;
			oT = oT + "SPOLU v sume             " + D3.ToString ( "F2" ).PadLeft ( 15 ) + S1 ;
			if ( D4 > 0M )
			{
				oT = oT + "-----------------------------------------" + S1 ;
				oT = oT + " Zlavy                   " + D4.ToString ( "F2" ).PadLeft ( 15 ) + S1 ;
				oT = oT + "-----------------------------------------" + S1 ;
			}
			if ( D5 > 0M )
			{
				oT = oT + " Osobne uty              " + D5.ToString ( "F2" ).PadLeft ( 15 ) + S1 ;
				oT = oT + "-----------------------------------------" + S1 ;
			}
			if ( D4 > 0M || D5 > 0M )
			{
				oT = oT + "SPOLU                    " + ( D3 - D5 ).ToString ( "F2" ).PadLeft ( 15 ) + S1 ;
				oT = oT + "-----------------------------------------" + S1 ;
			}
			this.RE.Text = oT + S1 ;
			Boot = Boot + "-----------------------------------------" + S1 ;
			Boot = Boot + "SPOLU v sume             " + D3.ToString ( "F2" ).PadLeft ( 15 ) + S1 ;
			Boot = Boot + "-----------------------------------------" + S1 ;
			if ( D4 > 0M )
			{
				Boot = Boot + " Zlavy                   " + D4.ToString ( "F2" ).PadLeft ( 15 ) + S1 ;
				Boot = Boot + "-----------------------------------------" + S1 ;
			}
			if ( D5 > 0M )
			{
				Boot = Boot + " Osobne uty              " + D5.ToString ( "F2" ).PadLeft ( 15 ) + S1 ;
				Boot = Boot + "-----------------------------------------" + S1 ;
			}
			if ( D4 > 0M || D5 > 0M )
			{
				Boot = Boot + "SPOLU                    " + ( D3 - D5 ).ToString ( "F2" ).PadLeft ( 15 ) + S1 ;
				Boot = Boot + "-----------------------------------------" + S1 ;
			}
			Boot = Boot + S1 + S1 + S1 + S1 + S1 + S1 + S1 ;
			File.WriteAllText ( Directory.GetCurrentDirectory ( ) + "\\PRHLPLU.TXT" , Boot , Encoding.GetEncoding ( "iso-8859-1" ) ) ;
		}

		private DataTable CreateTPMPLU ( )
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

		private void PBTL_Click ( object sender , RoutedEventArgs e )
		{
			String S1 = "" ;
			Byte [ ] bytes = Encoding.ASCII.GetBytes ( "\x1bt\x12" ) ;
			S1 = Functions.oIni.GetString ( "MAIN" , "PUCET" , "" ) ;
			if ( S1.Trim ( ).Length < 3 )
			{
				MessageBox.Show ( "Nie je nastaveny port pre tlac." ) ;
				return ;
			}
			if ( !File.Exists ( Functions.gWD + "LATIN2.TXT" ) )
			{
				File.WriteAllBytes ( Functions.gWD + "LATIN2.TXT" , bytes ) ;
			}
			if ( this.CBV.Items.Count > 0 )
			{
				if ( this.CBV.SelectedIndex < 0 )
				{
					return ;
				}
				String S2 = this.CBV.SelectedValue.ToString ( ).Trim ( ) ;
				if ( File.Exists ( Functions.gWD + S2 + "PLU.TXT" ) )
				{
					File.Copy ( Functions.gWD + "LATIN2.TXT" , S1 ) ;
					File.Copy ( Functions.gWD + S2 + "PLU.TXT" , S1 ) ;
				}
			}
			else
			{
				if ( File.Exists ( Directory.GetCurrentDirectory ( ) + "\\PRHLPLU.TXT" ) )
				{
					File.Copy ( Functions.gWD + "LATIN2.TXT" , S1 ) ;
					File.Copy ( Functions.gWD + "PRHLPLU.TXT" , S1 ) ;
				}
			}
			if ( File.Exists ( Functions.gWD + "STRIH.TXT" ) )
			{
				File.Copy ( Functions.gWD + "STRIH.TXT" , S1 ) ;
			}
		}
	}
}
