/*
 * Checks that GFIniFile makes its XML file on construction, that GFSaveXML writes rows ordered by
 * section, and that SeekRowIndex finds a row by section and key, returning -1 when either is
 * absent or cased differently.
 */
using System;
using System.Data;
using System.IO;
using Xunit;

namespace eKasaPrhl.Tests
{
    public class GFIniFileTests
    {
        [Fact]
        public void SavedRowsAreSortedBySectionAndFoundByUpperCaseKey()
        {
            // A unique temp name keeps runs apart, and the finally block deletes the file even
            // when an assertion fails.
            string cFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".XML");
            try
            {
                GFIniFile oIni = new GFIniFile(cFile);
                Assert.True(File.Exists(cFile));

                DataTable oDt = oIni.CreateDt();
                // Rows go in out of order so the sorted save shows.
                oDt.Rows.Add(null, "PLU", "DATOD", "05/03/2026");
                oDt.Rows.Add(null, "MAIN", "PUCET", "LPT1");
                oDt.Rows.Add(null, "EXCEL", "FILENAME", "C:\\POLOZKY.XLSX");
                oIni.GFSaveXML(oDt);

                DataTable oRd = oIni.CreateDt();
                oRd.ReadXml(cFile);
                Assert.Equal(new[] { "EXCEL", "MAIN", "PLU" }, new[] { oRd.Rows[0]["SEKCIA"], oRd.Rows[1]["SEKCIA"], oRd.Rows[2]["SEKCIA"] });
                Assert.Equal("LPT1", oRd.Rows[1]["OBSAH"]);

                Assert.Equal(1, oIni.SeekRowIndex(oRd, "MAIN", "PUCET"));
                Assert.Equal(-1, oIni.SeekRowIndex(oRd, "MAIN", "PORT"));
                // Lower-case arguments miss, so lookups must use upper case.
                Assert.Equal(-1, oIni.SeekRowIndex(oRd, "main", "pucet"));
            }
            finally
            {
                File.Delete(cFile);
            }
        }
    }
}
