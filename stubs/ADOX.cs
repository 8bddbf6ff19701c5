// Stand-in for the COM interop assembly of "Microsoft ADO Ext. for DDL and Security" (ADOX),
// which no package registry serves and which a COM reference cannot build on these machines.
// It holds only what AccMDBServer.CreateDatabase calls and hands the call on to the real COM
// object by its ProgID, so the file is made wherever the Access Database Engine is installed.
using System;
using System.Reflection;

namespace ADOX
{
    public class Catalog
    {
        public object Create(string ConnectString)
        {
            Type oTyp = Type.GetTypeFromProgID("ADOX.Catalog", true);
            object oCat = Activator.CreateInstance(oTyp);
            return oTyp.InvokeMember("Create", BindingFlags.InvokeMethod, null, oCat, new object[] { ConnectString });
        }
    }
}
