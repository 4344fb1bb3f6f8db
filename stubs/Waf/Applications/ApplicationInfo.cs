// Replaces System.Waf.Applications.ApplicationInfo of the WPF Application Framework (WAF): the
// running program's product name and version.
using System.Reflection;

namespace System.Waf.Applications
{
    public static class ApplicationInfo
    {
        private static Assembly Program => Assembly.GetEntryAssembly() ?? typeof(ApplicationInfo).Assembly;

        public static string ProductName =>
            Program.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? Program.GetName().Name;

        public static string Version => Program.GetName().Version.ToString();
    }
}
