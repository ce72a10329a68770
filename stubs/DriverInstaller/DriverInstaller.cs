// STAND-IN: the serial adapter maker's Windows driver installer (CDM_x64.exe / CDM_x86.exe) that AASW14 runs
// once at its first start. The real installer can't be had here. This one installs nothing and exits 0, so the
// first start records DriversInstalled and no later start runs it.
namespace DriverInstaller
{
    static class Program
    {
        static int Main()
        {
            return 0;
        }
    }
}
