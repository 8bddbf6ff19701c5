using System;
using Xunit;

namespace eKasaPrhl.Tests
{
    public class FunctionsTests
    {
        [Fact]
        public void DatesOfSqlFiltersAndSettingsRoundTrip()
        {
            Assert.Equal("05/03/2026", Functions.DTOCW(new DateTime(2026, 3, 5)));
            Assert.Equal(new DateTime(2026, 3, 5), Functions.CTODW("05/03/2026"));
            Assert.Equal(new DateTime(2026, 3, 5), Functions.CTODW("5.3.2026 10:20:00"));
            Assert.Equal(new DateTime(), Functions.CTODW("5/3/2026"));
        }

        [Fact]
        public void SetupKeyInTskMatchesPickerTitle()
        {
            // TLOBJSetup writes Right("000" + ID, 3) to TSK.POZ2; WVybTSKTl compares POZ2 with
            // its title, StrZero(ID, 3).
            Assert.Equal(Functions.StrZero(7, 3), Functions.Right("000" + "7", 3));
            Assert.Equal(Functions.StrZero(42, 3), Functions.Right("000" + "42", 3));
        }

        [Fact]
        public void GroupCodeMatchesOnlyWholeEntriesOfTheSetupList()
        {
            // TLTOSK of PRHLSETUP as the picker joins it or as typed by hand; TOSK of a ZOPR row.
            Assert.True(Functions.KodVZozname("1,12", "1"));
            Assert.True(Functions.KodVZozname("01, 02", "02 "));
            Assert.False(Functions.KodVZozname("12", "1"));
            Assert.False(Functions.KodVZozname("12", "2"));
            Assert.False(Functions.KodVZozname("", ""));
        }

        [Fact]
        public void UniTo852MapsSlovakLettersAndKeepsOthers()
        {
            string cRet = Functions.UniTo852("Žltý kôň");
            Assert.Equal(new[] { 166, 'l', 't', 236, ' ', 'k', 147, 229 }, Array.ConvertAll(cRet.ToCharArray(), c => (int)c));
        }
    }
}
