using System.Windows;

namespace eKasaPrhl
{
    public partial class App : Application
    {
    }
}
