using System.Collections;
using System.Configuration.Install;
using System.Reflection;

namespace InstallerCommit
{
    /// <summary>
    /// Commits InstallerHelper as an installer would, with the installer's parameters given on
    /// the command line, such as /DEMODATABASEISSELECTED=1 /OriginalDatabase=/media/setup/App.msi.
    /// </summary>
    public static class Program
    {
        static void Main(string[] args)
        {
            Commit(args);
        }

        public static void Commit(string[] args)
        {
            using (InstallerHelper.InstallerHelper installer = new InstallerHelper.InstallerHelper())
            {
                // The installer hands its parameters over as /NAME=value.
                installer.Context = new InstallContext();
                foreach (string arg in args)
                {
                    string[] parameter = arg.TrimStart('/').Split(new[] { '=' }, 2);
                    installer.Context.Parameters[parameter[0]] = parameter.Length > 1 ? parameter[1] : "";
                }
                // Installer.Commit raises these two events on Windows, but does nothing under Mono,
                // so they are raised the way Mono's installutil does.
                foreach (string step in new[] { "OnCommitting", "OnCommitted" })
                {
                    typeof(Installer).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(installer, new object[] { new Hashtable() });
                }
            }
        }
    }
}
