// Stand-in for Windows' InstallUtil.exe: runs the [RunInstaller(true)] installers of one assembly,
// with each /name=value in Context.Parameters.
// Usage: mono InstallUtil.exe [/u] [/name=value ...] path/SetupCpn.dll
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;

/// <summary>
/// Takes each RunInstaller(true) installer through its own install and commit, or uninstall,
/// stopping at the first failure; InstallUtil.exe instead installs all before committing any and
/// rolls all back on failure.
/// </summary>
class InstallUtil
{
	static void Run(Installer installer, IDictionary state, params string[] steps)
	{
		foreach (string step in steps)
		{
			try
			{
				typeof(Installer).GetMethod(step, BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic).Invoke(installer, new object[] { state });
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}
	}

	static int Main(string[] args)
	{
		bool uninstall = false;
		string file = null;
		InstallContext context = new InstallContext();
		foreach (string arg in args)
		{
			if (arg == "/u")
				uninstall = true;
			else if (arg.StartsWith("/"))
			{
				string[] pair = arg.Substring(1).Split(new char[] { '=' }, 2);
				context.Parameters[pair[0]] = pair.Length > 1 ? pair[1] : "";
			}
			else
				file = arg;
		}
		foreach (Type type in Assembly.LoadFrom(file).GetTypes())
		{
			RunInstallerAttribute run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
			if (!typeof(Installer).IsAssignableFrom(type) || run == null || !run.RunInstaller)
				continue;
			Installer installer = (Installer)Activator.CreateInstance(type);
			installer.Context = context;
			IDictionary state = new Hashtable();
			try
			{
				if (uninstall)
					Run(installer, state, "OnBeforeUninstall", "Uninstall", "OnAfterUninstall");
				else
					Run(installer, state, "OnBeforeInstall", "Install", "OnAfterInstall", "OnCommitting", "Commit", "OnCommitted");
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.Message);
				if (!uninstall)
					Run(installer, state, "OnBeforeRollback", "Rollback", "OnAfterRollback");
				return 1;
			}
		}
		Console.WriteLine(uninstall ? "The uninstall completed." : "The install completed.");
		return 0;
	}
}
