// Stand-in for the SQL Server Compact 4.0 runtime installer (SSCERuntime_x86-RUS.exe / SSCERuntime_x64-RUS.exe),
// a Windows setup program that can't be had here: it only says what it is and exits.
using System;

namespace SSCERuntime
{
    internal static class Program
    {
        static void Main()
        {
            Console.WriteLine("SSCERuntime stand-in: the SQL Server Compact 4.0 runtime installer is not available here, nothing is installed.");
        }
    }
}
