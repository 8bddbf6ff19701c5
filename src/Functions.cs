/*
 * Holds process-wide state and the helpers the rest of the program calls: the database path in
 * gMDBFullNaz, the shared AccMDBServer connection in gSQL and the licence status text in gMessage.
 * gSQL must be created by InitAccgSQL or InitGSQL before GetPWD, InitPWD, UpravCas or ZalPredaj
 * run, because each of them queries or changes tables through it. Table layouts are built as small
 * DataTables whose rows describe fields (name, type letter, length, decimals) through
 * GetStructTable and Faadd, then passed to gSQL.ZalTab to create the real table. CheckLicence
 * reads a key file through LCTest, LCDekoduj and LCDecrypt, compares the decrypted serial number
 * and the encoded expiry with the caller's values, and leaves any warning in gMessage. The
 * remaining members format values as SQL literals, pad, cut and convert strings and dates, read
 * and write files, remap characters to single-byte codes and style WPF data grids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows;
using System.Data;
using System.Windows.Threading;
using System.IO.Compression;
using System.Windows.Controls;

using System.Windows.Media;
using eKasaPrhl;

public static class Functions
{
    /// <summary>
    /// Full path of the database file. InitAccgSQL and InitGSQL pass it to the AccMDBServer
    /// constructor, so it must be set before either of them is called.
    /// </summary>
    public static string gMDBFullNaz;
    /// <summary>
    /// Shared connection used by every database helper here. It stays null until InitAccgSQL or
    /// InitGSQL runs, so a call to GetPWD, InitPWD or UpravCas before that fails with a null
    /// reference.
    /// </summary>
    public static AccMDBServer gSQL;
    public static string gWD;
    public static GFIniFile oIni;
    public static string gWorkDir;
    /// <summary>
    /// Holds the licence warning text set by CheckLicence. It is empty when 30 or more days remain
    /// and holds an expiry notice otherwise. A failed file or serial check returns before this is
    /// set, so in that case it keeps its earlier value.
    /// </summary>
    public static string gMessage;
    public static string gOsobUcty;
    public static string gRok;


    /// <summary>
    /// Creates the shared connection only on the first call. Later calls keep the existing gSQL, so
    /// changing gMDBFullNaz afterwards has no effect here. InitGSQL is the method that replaces the
    /// connection.
    /// </summary>
    public static void InitAccgSQL()
    {
        if (gSQL == null)
        {
            gSQL = new AccMDBServer(gMDBFullNaz);
            if (gSQL == null)
            {
                Application.Current.Shutdown();
            }
        }
    }
    /// <summary>
    /// Encodes a string as decimal numbers: each character's code plus its 1-based position, each
    /// number followed by the '\x0014' separator. Example: "AB" gives 65+1=66 and 66+2=68, so the
    /// result is "66\x001468\x0014". The output always ends with a separator, and an empty input
    /// returns an empty string. MyDecrypt reverses it, and PWDS stores passwords in this form.
    /// </summary>
    public static string MyCrypt(string cPWD)
    {
        string cCrypt = "";
        int nStep = 0;
        string cCh = '\x0014'.ToString();
        string xx = cPWD;
        foreach (char c in xx)
        {
            nStep++;
            // nStep is raised before it is used, so the first character is shifted by 1, not 0.
            // MyDecrypt counts the same way.
            cCrypt += (Asc(c.ToString()) + nStep).ToString() + cCh;
        }
        return cCrypt;

    }

    /// <summary>
    /// Reverses MyCrypt. It splits on the '\x0014' separator and subtracts from each number its
    /// position among the non-empty pieces. Example: "66\x001468\x0014" splits into "66", "68" and
    /// a trailing empty piece, giving 66-1=65 'A' and 68-2=66 'B'.
    /// </summary>
    public static string MyDecrypt(string cPWD)
    {
        string cDeCrypt = "";
        int nStep = 0;
        string[] cTxt = cPWD.Split(Convert.ToChar('\x0014'));
        foreach (string c in cTxt)
        {
            // Empty pieces, such as the one after the final separator, are skipped without
            // advancing nStep, so positions stay aligned with MyCrypt's.
            if (c != string.Empty)
            {
                nStep++;
                // A piece that is not an integer makes Convert.ToInt16 throw. A result outside 0
                // to 255 makes CHR throw, because CHR converts through a byte.
                cDeCrypt += CHR(Convert.ToInt16(c) - nStep);
            }
        }
        return cDeCrypt;
    }

    /// <summary>
    /// Returns the decoded password of one of the three fixed accounts ADMIN, ZLAVY or OBSLUHA. The
    /// name is trimmed and upper-cased first, so "  admin" matches ADMIN, and any other name yields
    /// an empty string. All three rows are read and decoded on every call before the switch. If any
    /// one of them is missing, Rows[0] throws even when a different account was requested.
    /// </summary>
    public static string GetPWD(string xUser)
    {
        string cUser = xUser.Trim().ToUpper();

        DataTable dt = gSQL.MSD("SELECT * FROM PWDS WHERE USNAME='ADMIN'");
        string cPWD = "";
        string cPWDADMIN = MyDecrypt(dt.Rows[0]["PWD"].ToString().Trim());

        dt = gSQL.MSD("SELECT * FROM PWDS WHERE USNAME='ZLAVY'");
        string cPWDZLAVY = MyDecrypt(dt.Rows[0]["PWD"].ToString().Trim());

        dt = gSQL.MSD("SELECT * FROM PWDS WHERE USNAME='OBSLUHA'");
        string cPWDOBSLUHA = MyDecrypt(dt.Rows[0]["PWD"].ToString().Trim());

        switch (cUser)
        {
            case ("ADMIN"):
                cPWD = cPWDADMIN;
                break;
            case ("ZLAVY"):
                cPWD = cPWDZLAVY;
                break;
            case ("OBSLUHA"):
                cPWD = cPWDOBSLUHA;
                break;
        }
        return cPWD;
    }
    /// <summary>
    /// Decides whether receipt printing may go on under the licence. The key file must exist in the
    /// current directory. The serial number that LCTest decrypts from it must equal cSerialN,
    /// ignoring case and outer spaces. Then the expiry date from the file is compared with the date
    /// in xDate. A failed file or serial check shows a message box and returns false at once; only
    /// the date check writes gMessage.
    /// </summary>
    public static bool CheckLicence(string xDate, string cSerialN)
    {
        bool lRet = true;
        // The key file is looked up in the process's current directory, not by an absolute path,
        // so the directory the program was started from matters.
        if (!File.Exists(Directory.GetCurrentDirectory() + "\\ECRSLKEY.lic"))
        {
            System.Windows.MessageBox.Show("V pracovnom priečinku nie je súbor s licenčným kľúčom. ", "Neplatná licencia.");
            lRet = false;
            return lRet;
        }

        List<string> posLic = new List<string>();
        // LCTest's list holds the serial number at index 0 and the expiry date as DD/MM/YYYY at
        // index 1. The checks below rely on that order.
        posLic = LCTest();

        if (cSerialN.ToUpper().Trim() != posLic[0].ToUpper().Trim())
        {
            System.Windows.MessageBox.Show("Nesúhlasí výrobne číslo v eKase s ličeným kľučom. Tlač bločkov bude blokovaná." + cSerialN.ToUpper() + "  <>  " + posLic[0].ToUpper() , "Neplatná licencia.");
            lRet = false;
            return lRet;
        }

        // xDate is read as the day in its first two characters, the month in the next two, and the
        // year in the last four after trimming. DDMMYYYY therefore becomes the ten-character
        // DD/MM/YYYY form that CTODW parses by position.
        string cDat = xDate.Substring(0, 2) + "/" + xDate.Substring(2, 2) + "/" + Functions.Right(xDate.Trim(), 4);
        DateTime dDnes = Functions.CTODW(cDat);
        DateTime dPlatnost = Functions.CTODW(posLic[1]);
        // Whole days left until expiry. A negative value means the licence has already expired; 0
        // means today is the last valid day.
        int nDiff = (dPlatnost - dDnes).Days;
        string cDescr;
        // There are three bands. Fewer than zero days refuses. 0 to 29 days allows printing with a
        // countdown message; for example, 12 days left gives a notice containing 12. Thirty or
        // more days allows printing with an empty message.
        if (nDiff < 0)
        {
            cDescr = "Platnost licencie skončila.";
            lRet = false;
        }
        else
        {
            if (nDiff < 30)
            {
                cDescr = "Platnosti licencie končí o " + nDiff.ToString() + " dní.";
                lRet = true;
            }
            else
            {
                cDescr = "";
                lRet = true;
            }
        }
        gMessage = cDescr;
        return lRet;
    }
    /// <summary>
    /// Turns the base64 serial text from the key file into a plain string. The bytes are decrypted
    /// with a 32-byte key and a 16-byte IV, both derived by Rfc2898DeriveBytes (PBKDF2) from the
    /// fixed passphrase and salt. The result is read as UTF-16 text.
    /// </summary>
    public static string LCDekoduj(string cipherText)
    {
        string passwordHash = "LICENSE_PASSPHRASE";
        byte[] saltVal = Encoding.ASCII.GetBytes("12345678");
        byte[] bytesToBeDecrypted = System.Convert.FromBase64String(cipherText);
        System.Security.Cryptography.Rfc2898DeriveBytes key = new System.Security.Cryptography.Rfc2898DeriveBytes(passwordHash, saltVal);

        // Both arguments come from the same derivation object, and its GetBytes calls continue one
        // output stream. The key takes the first 32 bytes and the IV the next 16, so swapping the
        // two calls changes both values and decryption fails.
        byte[] bytesDecrypted = LCDecrypt(bytesToBeDecrypted, key.GetBytes(32), key.GetBytes(16));

        // If LCDecrypt returned null after a failure, GetString throws here instead of returning
        // text.
        string result = Encoding.Unicode.GetString(bytesDecrypted);
        return result;
    }

    /// <summary>
    /// Runs cipherData through a Rijndael decryptor, using the algorithm's default mode and
    /// padding, and returns the plain bytes. It returns null if anything in the try block throws,
    /// such as a wrong key or bad padding.
    /// </summary>
    public static byte[] LCDecrypt(byte[] cipherData, byte[] Key, byte[] IV)
    {
        MemoryStream msDecrypt = new MemoryStream();
        System.Security.Cryptography.CryptoStream csDecrypt = null;

        try
        {
            System.Security.Cryptography.Rijndael RijndaelAlg = System.Security.Cryptography.Rijndael.Create();
            RijndaelAlg.Key = Key;
            RijndaelAlg.IV = IV;
            // In write mode the crypto stream decrypts whatever is written into it and passes the
            // plain bytes on to msDecrypt.
            csDecrypt = new System.Security.Cryptography.CryptoStream(msDecrypt, RijndaelAlg.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
            csDecrypt.Write(cipherData, 0, cipherData.Length);
            // Decrypts the last block and removes its padding. Without this call the tail of the
            // plain text would be missing from ToArray.
            csDecrypt.FlushFinalBlock();
            return msDecrypt.ToArray();
        }
        catch
        {
            return null;
        }
        finally
        {
            // Runs after the return value has already been taken, so closing the stream here does
            // not lose the result.
            csDecrypt.Close();
        }
    }

    /// <summary>
    /// Parses the key file into a two-item list: the decrypted serial number first, then the expiry
    /// date as DD/MM/YYYY. The file is read as follows: after the first "123" come two digits
    /// giving a length N, then N characters of base64 cipher text, then three characters for year,
    /// month and day.
    /// </summary>
    public static List<string> LCTest()
    {
        List<string> posItems = new List<string>();
        string cText = File.ReadAllText(Directory.GetCurrentDirectory() + "\\ECRSLKEY.lic", Encoding.Default);
        // IndexOf returns -1 when "123" is absent, so parsing would then start at index 2.
        int nPos = cText.IndexOf("123") + 3;
        // Example: if these two characters are "44", the next 44 characters form the cipher text
        // and the three date characters follow right after them.
        int nDlZK = Convert.ToInt16(cText.Substring(nPos, 2));
        string cZK = cText.Substring(nPos + 2, nDlZK);
        string cDat = cText.Substring(nPos + 2 + nDlZK, 3);
        string cSN  = LCDekoduj(cZK);

        // Each date character is read as its code minus 49, so a character with code 49+n gives n,
        // and the year adds 2000 to that. Example: code 55 in the month position gives month 6,
        // and code 59 in the day position gives day 10.
        int nRok = Asc(cDat.Substring(0,1)) - 49 + 2000;
        int nMesiac = Asc(cDat.Substring(1, 1)) - 49;
        int nDen = Asc(cDat.Substring(2, 1)) - 49;

        // Formats the numbers the way CTODW reads ten-character dates, padding the day and month
        // to two digits.
        cDat  = Functions.StrZero(nDen,2) +   "/" + Functions.StrZero(nMesiac,2)+ "/" + nRok.ToString();
        posItems.Add(cSN);
        posItems.Add(cDat);
        return posItems;


    }

    /// <summary>
    /// For the given year suffix, pads short time texts with one leading zero. It does this in the
    /// CAS column of UCTY+xRok and in the CAS and CASUCT columns of ZoPr+xRok and ZUCT+xRok. Each
    /// table is touched only if it exists. Example: "9:15:00" (7 characters) becomes "09:15:00".
    /// Each run adds only one zero, so a 6-character value needs two runs to reach 8.
    /// </summary>
    public static void UpravCas(string xRok)
    {
        if (gSQL.IsTable("UCTY" + xRok))
        {
            gSQL.MSQ("Update ucty" + xRok + " set CAS='0'+CAS WHERE Len(TRIM(CAS))<8");
        }
        if (gSQL.IsTable("ZoPr" + xRok)) 
        {
            gSQL.MSQ("Update ZoPr" + xRok + " set CAS='0'+CAS WHERE Len(TRIM(CAS))<8");
            gSQL.MSQ("Update ZoPr" + xRok + " set CASUCT='0'+CASUCT WHERE Len(TRIM(CASUCT))<8");
        }
        if (gSQL.IsTable("ZUCT" + xRok)) 
        {
            gSQL.MSQ("Update ZUCT" + xRok + " set CAS='0'+CAS WHERE Len(TRIM(CAS))<8");
            gSQL.MSQ("Update ZUCT" + xRok + " set CASUCT='0'+CASUCT WHERE Len(TRIM(CASUCT))<8");
        }
        
    }

    /// <summary>
    /// Returns the date as a quoted 'DD/MM/YYYY' literal for SQL text; the initial "NULL_DATE" is
    /// always overwritten. Day and month are padded by keeping the last two characters of "00" plus
    /// the number: day 5 gives "005" and then "05". The year is not padded.
    /// </summary>
    public static string DateTime2SQL(DateTime dDat)
    {
        string cRetVal = "NULL_DATE";
        string cPomD = "00";

        cPomD = "00" + dDat.Day.ToString().Trim();
        string cD = cPomD.Substring(cPomD.Length - 2);
        cPomD = "00" + dDat.Month.ToString().Trim();
        string cM = cPomD.Substring(cPomD.Length - 2);
        string cR = dDat.Year.ToString().Trim();
        cRetVal = "'" + cD + "/" + cM + "/" + cR + "'";
        return cRetVal;
    }
    public static void DataTableFunc()
    {
    }
    /// <summary>
    /// Describes the PWDS table as one row per field (name, type letter, length, decimals), in the
    /// order the fields are added. The type letters and sizes pass unchanged to gSQL.ZalTab, which
    /// builds the table from them.
    /// </summary>
    public static DataTable StructPWDS()
    {
        DataTable dt = GetStructTable();
        Faadd(dt, "ID", "N", 6, 0);
        Faadd(dt, "USNAME", "C", 30, 0);
        Faadd(dt, "PWD", "C", 250, 0);
        Faadd(dt, "POZ", "C", 30, 0);
        return dt;
    }
    /// <summary>
    /// Creates and seeds PWDS only when the table is missing, so passwords changed later survive
    /// restarts. Each of the three accounts that GetPWD expects gets a default code stored through
    /// MyCrypt, and only ADMIN gets 'ALL' in POZ. ID is not inserted and is left to the database.
    /// </summary>
    public static void InitPWD()
    {
        if (!gSQL.IsTable("PWDS"))
        {
            gSQL.ZalTab("PWDS", Functions.StructPWDS(),true);
            gSQL.MSQ("INSERT INTO PWDS (USNAME,PWD,POZ) VALUES ('ADMIN','"+MyCrypt("9999")+"','ALL')");
            gSQL.MSQ("INSERT INTO PWDS (USNAME,PWD,POZ) VALUES ('ZLAVY','"+MyCrypt("1111")+"','')");
            gSQL.MSQ("INSERT INTO PWDS (USNAME,PWD,POZ) VALUES ('OBSLUHA','"+MyCrypt("0000")+"','')");
        }
    }
    /// <summary>
    /// Layout with a numeric ID, a three-character KOD, a 50-character NAZOV and several short text
    /// columns. It is built the same way as StructPWDS.
    /// </summary>
    public static DataTable StructTSK()
    {
        DataTable dt = GetStructTable();
        Faadd(dt, "ID", "N", 6, 0);
        Faadd(dt, "KOD", "C", 3, 0);
        Faadd(dt, "NAZOV", "C", 50, 0);
        Faadd(dt, "TLOBJ", "C", 2, 0);
        Faadd(dt, "POZ1", "C", 20, 0);
        Faadd(dt, "POZ2", "C", 20, 0);
        Faadd(dt, "NADISP", "C", 2, 0);
        Faadd(dt, "NAMESYM", "C", 20, 0);
        return dt;
    }
    /// <summary>
    /// Item layout in which MNOZ, PREDAJ and DAKO are numeric with two decimals; the last argument
    /// of Faadd is that decimal count. KOD is three characters wide here.
    /// </summary>
    public static DataTable StructTovar()
    {
        DataTable dt = GetStructTable();
        Faadd(dt, "ID", "N", 6, 0);
        Faadd(dt, "TOSK", "C", 3, 0);
        Faadd(dt, "KOD", "C", 3, 0);
        Faadd(dt, "NAZOV", "C", 50, 0);
        Faadd(dt, "MNOZ", "N", 10, 2);
        Faadd(dt, "PREDAJ", "N", 10, 2);
        Faadd(dt, "DAKO", "N", 6, 2);
        Faadd(dt, "ZLAVA", "C", 3, 0);
        Faadd(dt, "TLOBJ", "C", 3, 0);
        Faadd(dt, "POZ1", "C", 20, 0);
        Faadd(dt, "POZ2", "C", 20, 0);
        Faadd(dt, "NADISP", "C", 2, 0);
        Faadd(dt, "PKOD", "C", 20, 0);
        Faadd(dt, "KODPROD", "C", 20, 0);
        Faadd(dt, "MJ", "C", 10, 0);
        Faadd(dt, "RECEPT", "C", 20, 0);
        
        return dt;
    }
    
    /// <summary>
    /// Layout whose TLTOSK column, at 240 characters, is by far its widest; the other columns after
    /// the numeric ID are short texts.
    /// </summary>
    public static DataTable StructDT()
    {
        DataTable dt = GetStructTable();
        Faadd(dt, "ID", "N", 6, 0);
        Faadd(dt, "NAZOV", "C", 20, 0);
        Faadd(dt, "PORT", "C", 5, 0);
        Faadd(dt, "TLTOSK", "C", 240, 0);
        Faadd(dt, "STRIH", "C", 5, 0);
        Faadd(dt, "TCPIP", "C", 15, 0);
        Faadd(dt, "POZ", "C", 50, 0);
        Faadd(dt, "OWIDTH", "C", 20, 0);

        return dt;
    }
    
    /// <summary>
    /// Layout with the date column DATUM, an eight-character CAS (the width UpravCas pads times
    /// to), and five-digit numeric POZX, POZY, SIRKA and VYSKA.
    /// </summary>
    public static DataTable StructGS()
    {
        DataTable dt = GetStructTable();
        Faadd(dt, "ID", "N", 6, 0);
        Faadd(dt, "DATUM", "D", 8, 0);
        Faadd(dt, "CAS", "C", 8, 0);
        Faadd(dt, "NAZITEM", "C", 9, 0);
        Faadd(dt, "DRUH", "C", 2, 0);
        Faadd(dt, "NAZCHAR", "C", 2, 0);
        Faadd(dt, "NAZNUM", "N", 2, 0);
        Faadd(dt, "POZX", "N", 5, 0);
        Faadd(dt, "POZY", "N", 5, 0);
        Faadd(dt, "SIRKA", "N", 5, 0);
        Faadd(dt, "VYSKA", "N", 5, 0);
        return dt;
    }
    /// <summary>
    /// Per-document layout. Its money columns SUMA, HOTOVOST, KREDIT and SEK have twelve digits
    /// with two decimals. FISPKP uses the 'M' type letter, which appears only here and in
    /// StructPredaj.
    /// </summary>
    public static DataTable StructUcty()
    {
        DataTable dt = GetStructTable();
        Faadd(dt, "ID", "N", 6, 0);
        Faadd(dt, "DOKLAD", "N", 6, 0);
        Faadd(dt, "DATUM", "D", 8, 0);
        Faadd(dt, "CAS", "C", 8, 0);
        Faadd(dt, "SUMA", "N", 12, 2);
        Faadd(dt, "STOL", "C", 3, 0);
        Faadd(dt, "SPUHR", "C", 1, 0);
        Faadd(dt, "CASNIK", "C", 20, 0);
        Faadd(dt, "ZLAVA", "C", 10, 0);
        Faadd(dt, "ZLAVKAR", "C", 15, 0);
        Faadd(dt, "HOTOVOST", "N", 12, 2);
        Faadd(dt, "KREDIT", "N", 12, 2);
        Faadd(dt, "SEK", "N", 12, 2);
        Faadd(dt, "POZ", "C", 30, 0);
        Faadd(dt, "FISDOK", "C", 15, 0);
        Faadd(dt, "FISUID", "C", 40, 0);
        Faadd(dt, "FISPKP", "M", 8, 0);
        Faadd(dt, "FISOKP", "C", 50, 0);
        Faadd(dt, "EKASADAT", "C", 20, 0);
        Faadd(dt, "IDTRANSAC", "C", 20, 0);
        return dt;
    }
    /// <summary>
    /// A narrower variant of StructUcty with fewer columns. FISDOK is 69 characters wide here
    /// instead of 15, and STOL is 10 instead of 3.
    /// </summary>
    public static DataTable StructUcty1()
    {
        DataTable dt = GetStructTable();
        Faadd(dt, "ID", "N", 6, 0);
        Faadd(dt, "FISDOK", "C", 69, 0);
        Faadd(dt, "DATUM", "D", 8, 0);
        Faadd(dt, "CAS", "C", 8, 0);
        Faadd(dt, "SUMA", "N", 12, 2);
        Faadd(dt, "ZLAVA", "C", 20, 0);
        Faadd(dt, "STOL", "C", 10, 0);
        Faadd(dt, "KODKL", "C", 20, 0);
        return dt;
    }
    /// <summary>
    /// The largest layout, used by ZalPredaj. Each row repeats document fields also found in
    /// StructUcty (DOKLAD, DATUM, CAS, ZLAVA, ZLAVKAR, the FIS columns) next to item fields such as
    /// KOD, NAZOV, MNOZ and PREDAJ. KOD is 15 characters wide here, against 3 in StructTovar.
    /// </summary>
    public static DataTable StructPredaj()
    {
        DataTable dt = GetStructTable();
        Faadd(dt, "ID", "N", 6, 0);
        Faadd(dt, "DOKLAD", "N", 6, 0);
        Faadd(dt, "DATUM", "D", 8, 0);
        Faadd(dt, "CAS", "C", 8, 0);
        Faadd(dt, "KODKL", "C", 20, 0);
        Faadd(dt, "MENO", "C", 30, 0);
        Faadd(dt, "TOSK", "C", 4, 0);
        Faadd(dt, "KOD", "C", 15, 0);
        Faadd(dt, "NAZOV", "C", 50, 0);
        Faadd(dt, "MNOZ", "N", 10, 2);
        Faadd(dt, "PREDAJ", "N", 10, 2);
        Faadd(dt, "PPREDAJ", "N", 10, 2);
        Faadd(dt, "STOL", "C", 3, 0);
        Faadd(dt, "SPUHR", "C", 1, 0);
        Faadd(dt, "UZAVER", "C", 5, 0);
        Faadd(dt, "CELKUZ", "C", 9, 0); 
        Faadd(dt, "DAKO", "N", 6, 2);
        Faadd(dt, "EAN", "C", 29, 0);
        Faadd(dt, "PSTOL", "C", 3, 0);
        Faadd(dt, "CPRESUN", "C", 8, 0);
        Faadd(dt, "CUCTU", "C", 8, 0);
        Faadd(dt, "DATUCT", "D", 8, 0);
        Faadd(dt, "CASUCT", "C", 8, 0);
        Faadd(dt, "CSTORNA", "C", 8, 0);
        Faadd(dt, "MJ", "C", 5, 0);
        Faadd(dt, "ZLAVA", "C", 10, 0);
        Faadd(dt, "ZLAVKAR", "C", 15, 0);
        Faadd(dt, "FISDOK", "C", 15, 0);
        Faadd(dt, "FISUID", "C", 40, 0);
        Faadd(dt, "FISPKP", "M", 8, 0);
        Faadd(dt, "FISOKP", "C", 50, 0);
        Faadd(dt, "IDTRANSAC", "C", 20, 0);
        Faadd(dt, "OBJROZ", "N", 6, 0);
        Faadd(dt, "TLAC", "C", 1, 0);
        Faadd(dt, "GCPC", "C", 5, 0);
        Faadd(dt, "OSUCET", "C", 15, 0);
        return dt;
    }
    /// <summary>
    /// StructUPA, StructOBJ and StructPUcet share the item columns TOSK, KOD, NAZOV, MNOZ, PREDAJ,
    /// STOL and DAKO, and differ in the extra columns that follow.
    /// </summary>
    public static DataTable StructUPA()
    {
        DataTable dt = GetStructTable();
        Faadd(dt, "ID", "N", 6, 0);
        Faadd(dt, "TOSK", "C", 3, 0);
        Faadd(dt, "KOD", "C", 3, 0);
        Faadd(dt, "NAZOV", "C", 50, 0);
        Faadd(dt, "MNOZ", "N", 10, 2);
        Faadd(dt, "PREDAJ", "N", 10, 2);
        Faadd(dt, "STOL", "C", 3, 0);
        Faadd(dt, "DAKO", "N", 6, 2);
        Faadd(dt, "DATUM", "D", 8, 0);
        Faadd(dt, "CAS", "C", 8, 0);
        Faadd(dt, "IDTRANSAC", "C", 20, 0);
        return dt;
    }
    public static DataTable StructOBJ()
    {
        DataTable dt = GetStructTable();
        Faadd(dt, "ID", "N", 6, 0);
        Faadd(dt, "TOSK", "C", 3, 0);
        Faadd(dt, "KOD", "C", 3, 0);
        Faadd(dt, "NAZOV", "C", 50, 0);
        Faadd(dt, "MNOZ", "N", 10, 2);
        Faadd(dt, "PREDAJ", "N", 10, 2);
        Faadd(dt, "STOL", "C", 3, 0);
        Faadd(dt, "DAKO", "N", 6, 2);
        Faadd(dt, "TLAC", "C", 1, 0);
        Faadd(dt, "GCPC", "C", 5, 0);
        Faadd(dt, "DATUM", "D", 8, 0);
        Faadd(dt, "CAS", "C", 8, 0);
        Faadd(dt, "MENO", "C", 30, 0);
        return dt;
    }
    /// <summary>
    /// This is the only one of these layouts that widens CAS to 10 characters; the others use 8.
    /// </summary>
    public static DataTable StructPUcet()
    {
        DataTable dt = GetStructTable();
        Faadd(dt, "ID", "N", 6, 0);
        Faadd(dt, "TOSK", "C", 3, 0);
        Faadd(dt, "KOD", "C", 3, 0);
        Faadd(dt, "NAZOV", "C", 50, 0);
        Faadd(dt, "MNOZ", "N", 10, 2);
        Faadd(dt, "PREDAJ", "N", 10, 2);
        Faadd(dt, "PPREDAJ", "N", 10, 2);
        Faadd(dt, "DAKO", "N", 6, 2);
        Faadd(dt, "MJ", "C", 10, 0);
        Faadd(dt, "DATUM", "D", 8, 0);
        Faadd(dt, "CAS", "C", 10, 0);
        Faadd(dt, "STOL", "C", 3, 0);
        Faadd(dt, "TLAC", "C", 1, 0);
        Faadd(dt, "GCPC", "C", 5, 0);
        Faadd(dt, "MENO", "C", 30, 0);
        return dt;
    }
    /// <summary>
    /// Contains StructGS's columns in the same order, plus SUMA and POPIS at the end.
    /// </summary>
    public static DataTable StructZozGS()
    {
        DataTable dt = GetStructTable();
        Faadd(dt, "ID", "N", 6, 0);
        Faadd(dt, "DATUM", "D", 8, 0);
        Faadd(dt, "CAS", "C", 8, 0);
        Faadd(dt, "NAZITEM", "C", 9, 0);
        Faadd(dt, "DRUH", "C", 2, 0);
        Faadd(dt, "NAZCHAR", "C", 2, 0);
        Faadd(dt, "NAZNUM", "N", 2, 0);
        Faadd(dt, "POZX", "N", 5, 0);
        Faadd(dt, "POZY", "N", 5, 0);
        Faadd(dt, "SIRKA", "N", 5, 0);
        Faadd(dt, "VYSKA", "N", 5, 0);
        Faadd(dt, "SUMA", "N", 12, 2);
        Faadd(dt, "POPIS", "C", 30, 0);
        return dt;
    }
    /// <summary>
    /// ZLAVA is numeric here (5 digits, 2 decimals), while the other layouts store ZLAVA as text.
    /// </summary>
    public static DataTable StructZlavKar()
    {
        DataTable dt = GetStructTable();
        Faadd(dt, "ID", "N", 6, 0);
        Faadd(dt, "KODK", "C", 10, 0);
        Faadd(dt, "ZLAVA", "N", 5, 2);
        Faadd(dt, "MENO", "C", 30, 0);
        Faadd(dt, "PRIEZ", "C", 50, 0);
        Faadd(dt, "TITUL", "C", 10, 0);
        Faadd(dt, "TEL", "C", 30, 0);
        Faadd(dt, "EMAIL", "C", 30, 0);
        Faadd(dt, "POHLAV", "C", 5, 0);
        Faadd(dt, "MESTO", "C", 30, 0);
        Faadd(dt, "ULICA", "C", 30, 0);
        Faadd(dt, "PSC", "C", 10, 0);
        Faadd(dt, "DATNAR", "D", 8, 0);
        Faadd(dt, "POZ1", "C", 30, 0);
        Faadd(dt, "POZ2", "C", 30, 0);
        
        return dt;
    }
    
    public static DataTable StructTMPXLS()
    {
        DataTable dt = GetStructTable();
        Faadd(dt, "ID", "N", 6, 0);
        Faadd(dt, "FISUID", "C", 40, 0);
        Faadd(dt, "NAZOV", "C", 40, 0);
        Faadd(dt, "MNOZ", "N", 10, 2);
        Faadd(dt, "DAKO", "N", 6, 2);
        Faadd(dt, "SI", "C", 20, 0);
        Faadd(dt, "PREDAJ", "N", 10, 2);
        Faadd(dt, "TYP", "C", 20, 0);
        Faadd(dt, "POZ", "C", 30, 0);
        return dt;
    }
    /// <summary>
    /// Creates the empty meta-table that the Struct methods fill: position 0 is ID, 1 NAZOV, 2 TYP,
    /// 3 LEN and 4 DEC. Faadd writes by these positions, so the order of the Add calls here must
    /// not change.
    /// </summary>
    public static DataTable GetStructTable()
    {
        DataTable dt = new DataTable();
        DataColumn c = new DataColumn("ID",typeof(Int32));
        dt.Columns.Add(c);
        c = new DataColumn("NAZOV", typeof(string));
        dt.Columns.Add(c);
        c = new DataColumn("TYP", typeof(string));
        dt.Columns.Add(c);
        c = new DataColumn("LEN", typeof(Int32));
        dt.Columns.Add(c);
        c = new DataColumn("DEC", typeof(Int32));
        dt.Columns.Add(c);
        return dt;
    }
    /// <summary>
    /// Appends one field description as a new row, so fields appear in the order of the calls.
    /// Values are set by positions 1 to 4, which leaves ID at position 0 as DBNull. Names are not
    /// checked for repeats.
    /// </summary>
    public static void Faadd(DataTable oDt, string cNaz,string cTyp, int nLen , int nDec)
    {
        DataRow oRow1;
        oRow1 = oDt.NewRow();
        
        oRow1[1] = cNaz;
        oRow1[2] = cTyp;
        oRow1[3] = nLen;
        oRow1[4] = nDec;
        oDt.Rows.Add(oRow1);
    }

    /// <summary>
    /// Creates a table named cNaz with the StructPredaj layout, passing true as ZalTab's third
    /// argument, just as InitPWD does.
    /// </summary>
    public static void ZalPredaj(string cNaz)
    {
        Functions.gSQL.ZalTab(cNaz, StructPredaj(),true);
    }
    /// <summary>
    /// Returns a new sorted array without entries that are empty or only spaces; the kept entries
    /// are not trimmed. List.Sort uses the default string comparer, which depends on the current
    /// culture. A null entry makes Trim throw.
    /// </summary>
    public static string[] SortString(string[] aString)
    {
        List <string> lstString = new List<string>();
        foreach (string cItem in aString)
        {
            if (cItem.Trim().Length > 0) { lstString.Add(cItem); }
        }
        lstString.Sort();
        aString = lstString.ToArray(); 
        return aString;
    }

    /// <summary>
    /// Loads one worksheet of a workbook file into a DataTable through the ACE OLE DB provider. The
    /// sheet is chosen by the fixed name in cSheet, and the rows come back sorted by F2, the second
    /// column.
    /// </summary>
    public static DataTable OleDBExcel(string cFileName, int nSheet)
    {
        string strconn = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + cFileName + ";Extended Properties='Excel 8.0;HDR=NO;IMEX=1';";
        System.Data.OleDb.OleDbConnection con = new System.Data.OleDb.OleDbConnection(strconn);
        //HDR       -	YES = 1. riadok v tabulke pouzit ako nazov stlpcov,  No - pouzit nazvy F1-Fn
        //IMEX = 1  -   vynuluj formatovanie Cell nepretypuj hodnotu

        string cSheet = "Položky dokladu";
        con.Open();
        System.Data.OleDb.OleDbDataReader reader;
        System.Data.OleDb.OleDbCommand cmd;
        DataTable dt;
        // The '$' after the sheet name addresses the whole worksheet for this provider. With
        // HDR=NO the columns are named F1, F2 and so on, which is why the sort names F2.
        string cSQL = "SELECT * FROM [" + cSheet + "$] ORDER BY F2";
        cmd = new System.Data.OleDb.OleDbCommand(cSQL, con);
        reader = cmd.ExecuteReader();
        dt = new DataTable();
        dt.Load(reader);
        reader.Close();
        con.Close();

        return dt;


    }


    /// <summary>
    /// Creates a table named ExcelData with nColumnCount string columns called COLUMN001, COLUMN002
    /// and onward, numbered from 1. A zero or negative count gives no columns. Past 999 the number
    /// simply grows wider, as in COLUMN1000.
    /// </summary>
    public static DataTable CreateDataTable(int nColumnCount)
    {
        DataTable dtExc = new DataTable("ExcelData");
        int nCnt = 1;
        while (nCnt <= nColumnCount)
        {
            dtExc.Columns.Add(new DataColumn("COLUMN" + StrZero(nCnt, 3), typeof(string)));
            nCnt++;
        }
        return dtExc;
    }
    /// <summary>
    /// Always builds a new connection into gSQL, replacing any existing one, whereas InitAccgSQL
    /// keeps an existing connection.
    /// </summary>
    public static void InitGSQL()
    {
        gSQL = new AccMDBServer(gMDBFullNaz);
    }
    /// <summary>
    /// Wraps the trimmed text in single quotes for SQL text. Quotes inside the value pass through
    /// unchanged; TestUA is the helper here that doubles them. String2SQL produces the same result.
    /// </summary>
    public static string Str2S(string cVal)
    {
        return "'" + cVal.Trim() + "'";
    }
    public static string Int2S(int nVal)
    {
        return nVal.ToString().Trim();
    }
    /// <summary>
    /// decimal.ToString follows the current culture, so a comma separator is turned into a dot. For
    /// example, 12.5 under a comma culture prints "12,5" and is returned as "12.5".
    /// </summary>
    public static string Dec2S(decimal nVal)
    {
        return nVal.ToString().Trim().Replace(',', '.');
    }
    /// <summary>
    /// Returns a quoted DD/MM/YYYY built by DTOCW, the same text DateTime2SQL produces.
    /// </summary>
    public static string Dat2S(DateTime dDat)
    {
        return "'" + Functions.DTOCW(dDat) + "'";
    }
    public static string String2SQL(string xVal)
    {
        return "'" + xVal.Trim() + "'";
    }

    /// <summary>
    /// Fixed-point text with exactly nDec decimals and a dot separator. For example, 3.14159 with
    /// nDec 2 gives "3.14", and 7 with nDec 2 gives "7.00".
    /// </summary>
    public static string Decimal2SQL(decimal xVal, int nDec)
    {

        return xVal.ToString("F" + nDec.ToString().Trim()).Replace(",", ".");
    }

    /// <summary>
    /// Keeps the decimal's own scale, so 1.50m gives "1.50" and 2m gives "2".
    /// </summary>
    public static string Decimal2SQL(decimal xVal)
    {
        return xVal.ToString().Replace(",", ".");
    }
    public static string Int2SQL(int xVal)
    {
        return xVal.ToString().Trim();
    }

    public static void InfoBox(string Caption, string Message)
    {
        System.Windows.MessageBox.Show(Message, Caption);
    }

    /// <summary>
    /// Asks a yes/no question with a warning icon. It returns the text "Ano" for Yes and "Nie" for
    /// any other result, so callers must compare against these exact strings.
    /// </summary>
    public static string TextBoxAN(string cCaption, string cMessage)
    {
        string cRetVal;
        if (System.Windows.MessageBox.Show(cMessage, cCaption, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning) == System.Windows.MessageBoxResult.Yes)
        {
            cRetVal = "Ano";
        }
        else
        {
            cRetVal = "Nie";
        }
        return cRetVal;
    }
    /// <summary>
    /// Space(3) returns three spaces, built through Replicate.
    /// </summary>
    public static string Space(int nPoc)
    {
        return Replicate(" ", nPoc);
    }
    /// <summary>
    /// Concatenates cZnak nPoc times; a zero or negative count returns an empty string. cZnak may
    /// be longer than one character: ("ab", 3) gives "ababab".
    /// </summary>
    public static string Replicate(string cZnak, int nPoc)
    {
        int nCnt = 1;
        string cRetval = "";
        while (nCnt <= nPoc)
        {
            cRetval = cRetval + cZnak;
            nCnt++;
        }
        return cRetval;
    }
    /// <summary>
    /// Returns the UTF-16 code of a one-character string, so values above 255 are possible.
    /// Convert.ToChar(string) accepts exactly one character, and an empty or longer string throws
    /// FormatException.
    /// </summary>
    public static int Asc(string xChar)
    {
        int nRetVal = Convert.ToChar(xChar);
        return nRetVal;
    }

    public static string AllTrim(string cVal)
    {
        return cVal.Trim();
    }
    public static string Upper(string cVal)
    {
        return cVal.ToUpper();
    }
    /// <summary>
    /// Takes nPoc characters from a 1-based start: ("ABCDE", 2, 3) gives "BCD". A start of 0 is
    /// treated like 1, and a range past the end throws.
    /// </summary>
    public static string Substr(string cText, int nStart, int nPoc)
    {
        if (nStart > 0) { nStart--; }
        string cRetVal = cText.Substring(nStart, nPoc);
        return cRetVal;
    }
    /// <summary>
    /// Returns the last nPoc characters; a count larger than the string's length throws.
    /// </summary>
    public static string Right(string cText, int nPoc)
    {
        return cText.Substring(cText.Length - nPoc, nPoc);
    }

    /// <summary>
    /// The sought text comes first, and the result is 0-based, unlike Substr's start. AT("C",
    /// "ABC") is 2, and the result is -1 when the text is absent.
    /// </summary>
    public static int AT(string cSearch, string cTarget)
    {
        return cTarget.IndexOf(cSearch);
    }

    public static bool KodVZozname(string cZoznam, string cKod)
    {
        // The code must equal one whole entry of the comma-separated list, spaces aside; an
        // empty code is in no list.
        cKod = cKod.Trim();
        // Example: in "A, BC" the code "BC" matches, but "B" does not.
        return cKod.Length > 0 && cZoznam.Split(',').Any(cVal => cVal.Trim() == cKod);
    }

    /// <summary>
    /// Formats with fixed decimals, then left-pads to nLength: 3.5 with length 8 and 2 decimals
    /// gives "    3.50". A longer result is returned uncut, and the decimal separator follows the
    /// current culture.
    /// </summary>
    public static string Str(decimal nNum, int nLength, int nDec)
    {
        string cRetVal = nNum.ToString("F" + nDec.ToString().Trim());
        string cSpace = cRetVal.PadLeft(nLength);
        return cSpace;
    }
    public static string StrTran(string cTarget, string cSearch, string cReplace)
    {
        return cTarget.Replace(cSearch, cReplace);
    }
    /// <summary>
    /// Follows the process's current directory, which can change at run time. The trailing
    /// backslash lets callers append a file name directly.
    /// </summary>
    public static string WorkDir()
    {
        string cWD = Directory.GetCurrentDirectory() + "\\";
        return cWD;
    }

    /// <summary>
    /// Creates or overwrites the file; WriteAllText writes UTF-8 without a byte-order mark.
    /// </summary>
    public static void MemoWrit(string cPath, string cContent)
    {
        System.IO.File.WriteAllText(cPath, cContent);
    }

    /// <summary>
    /// Reads the whole file, honouring a byte-order mark if one is present and otherwise reading
    /// UTF-8.
    /// </summary>
    public static string MemoRead(string cPath)
    {
        return System.IO.File.ReadAllText(cPath);
    }

    /// <summary>
    /// Centres the text. The free space is counted from the trimmed length, but the untrimmed cVal
    /// is placed between two equal runs of nSpc/2 spaces. With an odd gap the result stays one
    /// character short: "AB" in 5 gives nSpc 3 and one space on each side, so " AB " has length 4.
    /// Text whose trimmed form is longer than nDl is cut to its first nDl characters.
    /// </summary>
    public static string PadCenter(string cVal, int nDl)
    {
        int nSpc, nSpcL, nCnt;
        string cSpcL;
        string cRet = "";
        if (cVal.Trim().Length <= nDl)
        {
            nSpc = nDl - cVal.Trim().Length;
            nSpcL = nSpc / 2;
            nCnt = 1;
            while (nCnt <= nSpcL)
            {
                cRet = cRet + " ";
                nCnt++;
            }
            cSpcL = cRet;
            cRet = cSpcL + cVal + cSpcL;
            // Outer spaces in cVal can push the result past nDl, and in that case one leading
            // character is dropped. Example: " AB" in 4 builds "  AB " (length 5) and returns " AB
            // ".
            if (cRet.Length > nDl) { cRet = cRet.Substring(1); }
        }
        else
        {
            cRet = cVal.Substring(0, nDl);
        }
        return cRet;
    }

    /// <summary>
    /// Right-pads with spaces to nLength; longer text is kept whole.
    /// </summary>
    public static string Pad(string xText, int nLength)
    {
        return xText.PadRight(nLength, ' ');
    }
    /// <summary>
    /// StrZero(7, 3) gives "007". Wider numbers are not cut, and a negative number gets zeros
    /// before its sign: (-5, 3) gives "0-5".
    /// </summary>
    public static string StrZero(int nNum, int nLength)
    {
        string cRetVal = nNum.ToString().Trim();
        return cRetVal.PadLeft(nLength, '0');
    }
    /// <summary>
    /// Same result as MemoWrit: a StreamWriter opened with only a path overwrites the file in UTF-8
    /// without a mark, and the using block flushes and closes it.
    /// </summary>
    public static void MemoWritSr(string cPath, string cContent)
    {
        using (System.IO.StreamWriter theFile = new System.IO.StreamWriter(cPath))
        {
            theFile.Write(cContent);
        }
    }
    /// <summary>
    /// Reads the whole file through a StreamReader, which detects a byte-order mark and otherwise
    /// reads UTF-8. The using block releases the file before the method returns.
    /// </summary>
    public static string MemoReadSr(string cPath)
    {
        string cRetVal;
        using (System.IO.StreamReader theFile = new System.IO.StreamReader(cPath))
        {
            cRetVal = theFile.ReadToEnd();
        }
        return cRetVal;
    }
    /// <summary>
    /// Creates the directory and any missing parent directories; a directory that already exists is
    /// not an error.
    /// </summary>
    public static System.IO.DirectoryInfo DirMake(string cDir)
    {
        return System.IO.Directory.CreateDirectory(cDir);
    }
    public static bool IsFile(string cPath)
    {
        return System.IO.File.Exists(cPath);
    }
    /// <summary>
    /// Prepares text for a quoted SQL literal by writing two single quotes in place of each double
    /// quote (code 34) or single quote (code 39), so it's becomes it''s. Encoding.ASCII turns any
    /// non-ASCII character into '?', which matches neither code, so such characters are copied
    /// unchanged.
    /// </summary>
    public static string TestUA(string cVal)
    {
        int nCnt, nDl;
        string cRetVal = "";
        nDl = cVal.Length;
        nCnt = 0;
        while (nCnt <= nDl - 1)
        {
            string cCh = cVal.Substring(nCnt, 1);
            byte[] bLCh = Encoding.ASCII.GetBytes(cCh);
            if (bLCh[0] == 34 || bLCh[0] == 39)
            {
                cRetVal = cRetVal + "''";
            }
            else
            {
                cRetVal = cRetVal + cCh;
            }
            nCnt++;
        }
        return cRetVal;
    }
    /// <summary>
    /// Returns the current time in the current culture's long time pattern.
    /// </summary>
    public static string Time()
    {
        string cRet = DateTime.Now.ToLongTimeString();
        return cRet;
    }
    public static DateTime ToDay()
    {
        return DateTime.Today;
    }
    /// <summary>
    /// Builds DD/MM/YYYY with a padding trick: "00" plus the number, cut at the number's length,
    /// keeps the last two digits. Day "5" gives "005" from index 1, which is "05", and day "15"
    /// gives "0015" from index 2, which is "15". DTOCW builds the same text.
    /// </summary>
    public static string DTOC(DateTime dDat)
    {
        string cPom = "";
        string cPom2 = "";
        cPom = dDat.Day.ToString().Trim();
        cPom = ("00" + cPom).Substring(cPom.Length);
        cPom2 = dDat.Month.ToString().Trim();
        cPom2 = ("00" + cPom2).Substring(cPom2.Length);
        string cPom3 = dDat.Year.ToString();
        string cRetVal = cPom + "/" + cPom2 + "/" + cPom3;
        return cRetVal;
    }
    public static string DTOCW(DateTime dDat)
    {
        string cPom = "";
        string cPom2 = "";
        cPom = dDat.Day.ToString().Trim();
        cPom = ("00" + cPom).Substring(cPom.Length);
        cPom2 = dDat.Month.ToString().Trim();
        cPom2 = ("00" + cPom2).Substring(cPom2.Length);
        string cPom3 = dDat.Year.ToString();
        string cRetVal = cPom + "/" + cPom2 + "/" + cPom3;
        return cRetVal;
    }
    /// <summary>
    /// Parses a date string in one of two ways, chosen by its length. With exactly 10 characters,
    /// day, month and year are read at fixed positions, whatever characters sit at positions 2 and
    /// 5. With more than 10, the digits before the first dot give the day, the digits before the
    /// second dot the month, and the digits after that the year. A string shorter than 10 returns
    /// DateTime's default value.
    /// </summary>
    public static DateTime CTODW(string cDat)
    {
        int nDl = cDat.Length;
        int nPoc = 0;
        string cPom = "";
        DateTime dDate;
        int nD=0, nM=0, nR=0;
        if (nDl == 10)
        {
            // DD / MM / YYYY
            // 01 / 23 / 4567
            nD = Convert.ToInt16(cDat.Substring(0, 2));
            nM = Convert.ToInt16(cDat.Substring(3, 2));
            nR = Convert.ToInt16(cDat.Substring(6, 4));
            // An impossible day or month, such as month 13, makes the DateTime constructor throw.
            dDate = new DateTime(nR, nM, nD);
        }
        else
            if (nDl > 10)
            {
                // Walks every character. After the loop, cPom holds the digits that came after the
                // second dot; the first four become the year, so a trailing time is ignored, and
                // fewer than four digits make Substring throw.
                for (int nInd = 0; nInd <= nDl - 1; nInd++)
                {
                    string cCh = cDat.Substring(nInd, 1);
                    if (cCh != ".")
                    {
                        // Only digits are collected, so spaces after a dot, as in D. M. YYYY, are
                        // dropped.
                        if (char.IsDigit(cCh, cCh.Length - 1)) { cPom = cPom + cCh; };
                    }
                    else
                    {
                        nPoc++;
                        if (nPoc == 1)
                        {
                            nD = Convert.ToInt16(cPom);
                            cPom = "";
                        }
                        else
                            if (nPoc == 2)
                            {
                                nM = Convert.ToInt16(cPom);
                                cPom = "";
                            }
                    }
                }
                // RRRR
                nR = Convert.ToInt16(cPom.Substring(0, 4));
                dDate = new DateTime(nR, nM, nD);
            }
            else
            {
                dDate = new DateTime();
            }
        return dDate;
    }
    /// <summary>
    /// Uses a 24-hour HH with the tt designator appended, so an afternoon time reads like "14:05:09
    /// PM" in a culture that has designators.
    /// </summary>
    public static string MTime()
    {
        string cRet = DateTime.Now.ToString("HH:mm:ss tt");
        return cRet;
    }
    /// <summary>
    /// Converts through a byte, so only 0 to 255 are accepted and other values throw
    /// OverflowException. The result is the char with that same code, and both remap helpers build
    /// their output from it.
    /// </summary>
    public static string CHR(int nVal)
    {
        string cRet = "";
        byte bt = Convert.ToByte(nVal);
        cRet = Convert.ToChar(bt).ToString();
        return cRet;
    }
    /// <summary>
    /// Performs the same conversion as CHR but returns the char itself.
    /// </summary>
    public static Char MyChar(int nVal)
    {
        Char cRet;
        byte bt = Convert.ToByte(nVal);
        cRet = Convert.ToChar(bt);
        return cRet;
    }
    public static string Ansi2Lat2(string pText)
    {

        int i = 0;
        string cT = pText.Trim();
        string cPom, cRet;
        int nDl = cT.Length - 1;
        cRet = "";
        for (i = 0; i <= nDl; i++)
        {
            cPom = cT.Substring(i, 1);
            if (cPom == "ü") { cRet = cRet + CHR(129); continue; }
            else
                if (cPom == "é") { cRet = cRet + CHR(130); continue; }
                else
                    if (cPom == "ä") { cRet = cRet + CHR(132); continue; }
                    else
                        if (cPom == "ù") { cRet = cRet + CHR(133); continue; }
                        else
                            if (cPom == "ë") { cRet = cRet + CHR(137); continue; }
                            else
                                if (cPom == "Õ") { cRet = cRet + CHR(138); continue; }
                                else
                                    if (cPom == "õ") { cRet = cRet + CHR(139); continue; }
                                    else
                                        if (cPom == "Ä") { cRet = cRet + CHR(142); continue; }
                                        else
                                            if (cPom == "É") { cRet = cRet + CHR(144); continue; }
                                            else
                                                if (cPom == "Å") { cRet = cRet + CHR(145); continue; }
                                                else
                                                    if (cPom == "å") { cRet = cRet + CHR(146); continue; }
                                                    else
                                                        if (cPom == "ô") { cRet = cRet + CHR(147); continue; }
                                                        else
                                                            if (cPom == "ö") { cRet = cRet + CHR(148); continue; }
                                                            else
                                                                if (cPom == "¼") { cRet = cRet + CHR(149); continue; }
                                                                else
                                                                    if (cPom == "¾") { cRet = cRet + CHR(150); continue; }
                                                                    else
                                                                        if (cPom == "Ö") { cRet = cRet + CHR(153); continue; }
                                                                        else
                                                                            if (cPom == "Ü") { cRet = cRet + CHR(154); continue; }
                                                                            else
                                                                                if (cPom == "\u008D") { cRet = cRet + CHR(155); continue; }
                                                                                else
                                                                                    if (cPom == "\u009D") { cRet = cRet + CHR(156); continue; }
                                                                                    else
                                                                                        if (cPom == "è") { cRet = cRet + CHR(159); continue; }
                                                                                        else
                                                                                            if (cPom == "á") { cRet = cRet + CHR(160); continue; }
                                                                                            else
                                                                                                if (cPom == "í") { cRet = cRet + CHR(161); continue; }
                                                                                                else
                                                                                                    if (cPom == "ó") { cRet = cRet + CHR(162); continue; }
                                                                                                    else
                                                                                                        if (cPom == "ú") { cRet = cRet + CHR(163); continue; }
                                                                                                        else
                                                                                                            if (cPom == "Ž") { cRet = cRet + CHR(166); continue; }
                                                                                                            else
                                                                                                                if (cPom == "ž") { cRet = cRet + CHR(167); continue; }
                                                                                                                else
                                                                                                                    if (cPom == "È") { cRet = cRet + CHR(172); continue; }
                                                                                                                    else
                                                                                                                        if (cPom == "Á") { cRet = cRet + CHR(181); continue; }
                                                                                                                        else
                                                                                                                            if (cPom == "Ì") { cRet = cRet + CHR(183); continue; }
                                                                                                                            else
                                                                                                                                if (cPom == "Ï") { cRet = cRet + CHR(210); continue; }
                                                                                                                                else
                                                                                                                                    if (cPom == "Ë") { cRet = cRet + CHR(211); continue; }
                                                                                                                                    else
                                                                                                                                        if (cPom == "ï") { cRet = cRet + CHR(212); continue; }
                                                                                                                                        else
                                                                                                                                            if (cPom == "Ò") { cRet = cRet + CHR(213); continue; }
                                                                                                                                            else
                                                                                                                                                if (cPom == "Í") { cRet = cRet + CHR(214); continue; }
                                                                                                                                                else
                                                                                                                                                    if (cPom == "ì") { cRet = cRet + CHR(216); continue; }
                                                                                                                                                    else
                                                                                                                                                        if (cPom == "Ù") { cRet = cRet + CHR(222); continue; }
                                                                                                                                                        else
                                                                                                                                                            if (cPom == "Ó") { cRet = cRet + CHR(224); continue; }
                                                                                                                                                            else
                                                                                                                                                                if (cPom == "Ô") { cRet = cRet + CHR(226); continue; }
                                                                                                                                                                else
                                                                                                                                                                    if (cPom == "ò") { cRet = cRet + CHR(229); continue; }
                                                                                                                                                                    else
                                                                                                                                                                        if (cPom == "Š") { cRet = cRet + CHR(230); continue; }
                                                                                                                                                                        else
                                                                                                                                                                            if (cPom == "š") { cRet = cRet + CHR(231); continue; }
                                                                                                                                                                            else
                                                                                                                                                                                if (cPom == "À") { cRet = cRet + CHR(232); continue; }
                                                                                                                                                                                else
                                                                                                                                                                                    if (cPom == "Ú") { cRet = cRet + CHR(233); continue; }
                                                                                                                                                                                    else
                                                                                                                                                                                        if (cPom == "à") { cRet = cRet + CHR(234); continue; }
                                                                                                                                                                                        else
                                                                                                                                                                                            if (cPom == "ý") { cRet = cRet + CHR(236); continue; }
                                                                                                                                                                                            else
                                                                                                                                                                                                if (cPom == "Ý") { cRet = cRet + CHR(237); continue; }
                                                                                                                                                                                                else
                                                                                                                                                                                                    if (cPom == "§") { cRet = cRet + CHR(245); continue; }
                                                                                                                                                                                                    else
                                                                                                                                                                                                        if (cPom == "Ø") { cRet = cRet + CHR(252); continue; }
                                                                                                                                                                                                        else
                                                                                                                                                                                                            if (cPom == "ø") { cRet = cRet + CHR(253); continue; }
                                                                                                                                                                                                            else
                                                                                                                                                                                                            {
                                                                                                                                                                                                                cRet = cRet + cPom; continue;
                                                                                                                                                                                                            }


        }


        return cRet;
    }
    /// <summary>
    /// Lets the WPF dispatcher process queued work in the middle of a running method. A nested
    /// frame is pushed, and ExitFrames is queued at Background priority to end it. Work at higher
    /// priority, such as input and rendering, runs first, so the call returns once the queue has
    /// drained down to Background. Event handlers may therefore run re-entrantly during this call.
    /// </summary>
    public static void DoEvents()
    {
        DispatcherFrame frame = new DispatcherFrame();
        Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrames), frame);
        // Blocks here, running the dispatcher loop, until ExitFrames sets Continue to false.
        Dispatcher.PushFrame(frame);
    }
    /// <summary>
    /// Dispatcher callback that stops the frame passed in by DoEvents. It returns null because the
    /// callback type must return an object.
    /// </summary>
    public static object ExitFrames(object f)
    {
        ((DispatcherFrame)f).Continue = false;

        return null;
    }
    /// <summary>
    /// Returns the named field of the grid's selected row as text. With nothing selected it shows a
    /// message and returns an empty string. DateTime values become DD.MM.YYYY with dots, unlike the
    /// slashes of DTOC; other values are the trimmed ToString output, so DBNull gives an empty
    /// string. The selected item must be a DataRowView, meaning the grid is bound to a DataView;
    /// otherwise the cast throws.
    /// </summary>
    public static string BXSW(System.Windows.Controls.DataGrid oDg, string cFieldName)
    {
        DataRowView row = (DataRowView)oDg.SelectedItem;
        string cPom = "";
        DateTime dDate;
        string cPom1 = "";
        if (row == null)
        {
            MessageBox.Show("Nie je vybrany riadok tabulky.");
        }
        else
        {
            if (row[cFieldName].GetType() == typeof(System.DateTime))
            {
                dDate = Convert.ToDateTime(row[cFieldName]);
                cPom1 = dDate.Day.ToString().Trim();
                // Example: day 5 becomes "05", and month 3 then adds ".03".
                if (cPom1.Length == 1)
                {
                    cPom = "0" + cPom1;
                }
                else
                {
                    cPom = cPom1;
                }
                cPom1 = dDate.Month.ToString().Trim();
                if (cPom1.Length == 1)
                {
                    cPom = cPom + ".0" + cPom1;
                }
                else
                {
                    cPom = cPom + "." + cPom1;
                }

                cPom = cPom + "." + dDate.Year.ToString().Trim();
            }
            else
            {
                cPom = row[cFieldName].ToString().Trim();
            }
        }
        return cPom;
    }
    /// <summary>
    /// Writes a gzip copy next to the file, named by cutting the last four characters off the file
    /// name and adding ".gz": data.mdb gives data.gz. Hidden files and files ending in .gz are
    /// skipped, though they are still opened for reading first. An existing file with the target
    /// name is overwritten. A name shorter than four characters makes Substring throw.
    /// </summary>
    public static void MCompress(FileInfo FI)
    {

        string cPomNaz = FI.Name.Substring(0, FI.Name.Length - 4);
        string sPomPath = FI.DirectoryName;
        string sPomCompPath = System.IO.Path.Combine(sPomPath, cPomNaz + ".gz");
        using (var oSourceStream = FI.OpenRead())
        {
            if ((File.GetAttributes(FI.FullName) & FileAttributes.Hidden) != FileAttributes.Hidden & FI.Extension != ".gz")
            {
                using (var oPomStream = File.Create(sPomCompPath))
                {
                    // The GZipStream is disposed before the file stream that contains it, so its
                    // final compressed data is written before the file closes.
                    using (var oCompStr = new GZipStream(oPomStream, CompressionMode.Compress))
                    {
                        oSourceStream.CopyTo(oCompStr);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Applies yellow-on-gray column headers and a fixed 23-pixel header height to the grid itself,
    /// unlike the two Style-returning variants below.
    /// </summary>
    public static void SetHeader(System.Windows.Controls.DataGrid oDG)
    {
        Style oSty = new Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));
        oSty.Setters.Add(new Setter(Control.ForegroundProperty, System.Windows.Media.Brushes.Yellow));
        oSty.Setters.Add(new Setter(Control.BackgroundProperty, System.Windows.Media.Brushes.Gray));
        oDG.ColumnHeaderStyle = oSty;
        oDG.ColumnHeaderHeight = 23;
    }
    /// <summary>
    /// Returns the same header colours plus right-aligned header content, for the caller to assign
    /// to a column's HeaderStyle or to a grid's ColumnHeaderStyle.
    /// </summary>
    public static Style SetHeader2Right()
    {
        Style oSty = new Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));
        oSty.Setters.Add(new Setter(Control.ForegroundProperty, System.Windows.Media.Brushes.Yellow));
        oSty.Setters.Add(new Setter(Control.BackgroundProperty, System.Windows.Media.Brushes.Gray));
        oSty.Setters.Add(new Setter(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Right));
        return oSty;
    }
    /// <summary>
    /// Centre-aligned counterpart of SetHeader2Right, with the same colours.
    /// </summary>
    public static Style SetHeader2Center()
    {
        Style oSty = new Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));
        oSty.Setters.Add(new Setter(Control.ForegroundProperty, System.Windows.Media.Brushes.Yellow));
        oSty.Setters.Add(new Setter(Control.BackgroundProperty, System.Windows.Media.Brushes.Gray));
        oSty.Setters.Add(new Setter(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center));
        return oSty;
    }
    /// <summary>
    /// Cell style that centres text. TextBlock.TextAlignment is an inherited attached property, so
    /// setting it on the cell reaches the TextBlock inside the cell.
    /// </summary>
    public static Style DataGridCellCenter()
    {
        Style cellStyle = new Style(typeof(DataGridCell));
        cellStyle.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
        return cellStyle;
    }
    /// <summary>
    /// Right-aligned cell style that also centres the cell vertically and sets a green background.
    /// </summary>
    public static Style DataGridCellRight()
    {
        Style cellStyle = new Style(typeof(DataGridCell));
        cellStyle.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Right));
        cellStyle.Setters.Add(new Setter(Control.VerticalAlignmentProperty, VerticalAlignment.Center));
        cellStyle.Setters.Add(new Setter(TextBlock.BackgroundProperty, System.Windows.Media.Brushes.Green));        
        return cellStyle;
    }
    /// <summary>
    /// Replaces each listed letter with the single char whose code is paired with it and copies all
    /// other characters unchanged. Unlike Ansi2Lat2, it does not trim, and it tests letters such as
    /// č and ľ where Ansi2Lat2 tests other characters. Several target codes match between the two
    /// tables; for example, á maps to 160 and ž to 167 in both.
    /// </summary>
    public static string UniTo852(string pText)
    {

        int i = 0;
        string cT = pText;
        string cPom, cRet;
        int nDl = cT.Length - 1;
        cRet = "";
        for (i = 0; i <= nDl; i++)
        {
            cPom = cT.Substring(i, 1);
            if (cPom == "ľ")
            {
                cRet = cRet + CHR(150);
                continue;
            }
            else
            if (cPom == "š")
            {
                cRet = cRet + CHR(231);
                continue;
            }
            else
            if (cPom == "č")
            {
                cRet = cRet + CHR(159);
                continue;
            }
            else
            if (cPom == "ť")
            {
                cRet = cRet + CHR(156);
                continue;
            }
            else
                if (cPom == "ž")
                {
                    cRet = cRet + CHR(167);
                    continue;
                }
                else
                    if (cPom == "ý")
                    {
                        cRet = cRet + CHR(236);
                        continue;
                    }
                    else
                        if (cPom == "á")
                        {
                            cRet = cRet + CHR(160);
                            continue;
                        }
                        else
                            if (cPom == "í")
                            {
                                cRet = cRet + CHR(161);
                                continue;
                            }
                            else
                                if (cPom == "é")
                                {
                                    cRet = cRet + CHR(130);
                                    continue;
                                }
                                else
                                    if (cPom == "ň")
                                    {
                                        cRet = cRet + CHR(229);
                                        continue;
                                    }
                                    else
                                        if (cPom == "ô")
                                        {
                                            cRet = cRet + CHR(147);
                                            continue;
                                        }
                                        else
                                            if (cPom == "ú")
                                            {
                                                cRet = cRet + CHR(163);
                                                continue;
                                            }

                                            else
                                                if (cPom == "ä")
                                                {
                                                    cRet = cRet + CHR(132);
                                                    continue;
                                                }
                                                else
                                                    if (cPom == "ó")
                                                    {
                                                        cRet = cRet + CHR(162);
                                                        continue;
                                                    }
                                                    else
                                                        if (cPom == "ď")
                                                        {
                                                            cRet = cRet + CHR(212);
                                                            continue;
                                                        }
                                                        else
                                                            if (cPom == "Ľ")
                                                            {
                                                                cRet = cRet + CHR(149);
                                                                continue;
                                                            }
                                                            else
                                                                if (cPom == "Š")
                                                                {
                                                                    cRet = cRet + CHR(230);
                                                                    continue;
                                                                }
                                                                else
                                                                    if (cPom == "Č")
                                                                    {
                                                                        cRet = cRet + CHR(172);
                                                                        continue;
                                                                    }
                                                                    else
                                                                        if (cPom == "Ť")
                                                                        {
                                                                            cRet = cRet + CHR(155);
                                                                            continue;
                                                                        }
                                                                        else
                                                                            if (cPom == "Ž")
                                                                            {
                                                                                cRet = cRet + CHR(166);
                                                                                continue;
                                                                            }
                                                                            else
                                                                                if (cPom == "Ý")
                                                                                {
                                                                                    cRet = cRet + CHR(237);
                                                                                    continue;
                                                                                }
                                                                                else
                                                                                    if (cPom == "Á")
                                                                                    {
                                                                                        cRet = cRet + CHR(181);
                                                                                        continue;
                                                                                    }
                                                                                    else
                                                                                        if (cPom == "Í")
                                                                                        {
                                                                                            cRet = cRet + CHR(214);
                                                                                            continue;
                                                                                        }
                                                                                        else
                                                                                            if (cPom == "É")
                                                                                            {
                                                                                                cRet = cRet + CHR(144);
                                                                                                continue;
                                                                                            }
                                                                                            else
                                                                                                if (cPom == "Ň")
                                                                                                {
                                                                                                    cRet = cRet + CHR(213);
                                                                                                    continue;
                                                                                                }
                                                                                                else
                                                                                                    if (cPom == "Ú")
                                                                                                    {
                                                                                                        cRet = cRet + CHR(233);
                                                                                                        continue;
                                                                                                    }

                                                                                                    else
                                                                                                        if (cPom == "Ď")
                                                                                                        {
                                                                                                            cRet = cRet + CHR(210);
                                                                                                            continue;
                                                                                                        }
                                                                                                        else
                                                                                                            if (cPom == "Ó")
                                                                                                            {
                                                                                                                cRet = cRet + CHR(224);
                                                                                                                continue;
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                cRet = cRet + cPom; continue;
                                                                                                            }


        }


        return cRet;
    }

}
