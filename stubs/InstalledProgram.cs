// Stand-in for HyperMemory.exe, the program that SetupCpn installs and starts: it says that it
// started and does nothing else.
class InstalledProgram
{
	static void Main()
	{
		System.Console.WriteLine("HyperMemory.exe started");
	}
}
