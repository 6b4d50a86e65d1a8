/*
 * Installer component, picked up by the .NET install tooling through RunInstaller, that records
 * two demo document paths in an INI file and then launches the installed program. The constructor
 * hooks handlers to eight install, rollback, commit and uninstall events, but only the
 * after-install handler has a body. That handler builds the paths from the target directory, and
 * WriteIniData stores them through the Win32 profile-string API in a folder that GetAppDirectory
 * creates and caches.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;//创建INI文件,写入INI文件时会用到

namespace SetupCpn
{
	[RunInstaller(true)]
	public class InstallerCpn:System.Configuration.Install.Installer
	{
		/// <summary>
		/// Nothing here assigns components, so Dispose skips it while it stays null.
		/// </summary>
		private System.ComponentModel.IContainer components=null;
		//声明使用WindowsAPI来操作INI文件的函数
		[System.Runtime.InteropServices.DllImport("kernel32")]
		private static extern long WritePrivateProfileString(string section,string key,string val,string filePath);
		[DllImport("kernel32")]
		private static extern int GetPrivateProfileString(string section,string key,string  def,StringBuilder retVal,int size,string filePath);
		 	
		protected override void Dispose(bool disposing)
		{			
			if(disposing&&components!=null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.BeforeUninstall+=new System.Configuration.Install.InstallEventHandler(this.InstallerCpn_BeforeUninstall);
			this.Committed+=new System.Configuration.Install.InstallEventHandler(this.InstallerCpn_Committed);
			this.BeforeRollback+=new System.Configuration.Install.InstallEventHandler(this.InstallerCpn_BeforeRollback);
			this.Committing+=new System.Configuration.Install.InstallEventHandler(this.InstallerCpn_Committing);
			this.BeforeInstall+=new System.Configuration.Install.InstallEventHandler(this.InstallerCpn_BeforeInstall);
			this.AfterUninstall+=new System.Configuration.Install.InstallEventHandler(this.InstallerCpn_AfterUninstall);
			this.AfterRollback+=new System.Configuration.Install.InstallEventHandler(this.InstallerCpn_AfterRollback);
			this.AfterInstall+=new System.Configuration.Install.InstallEventHandler(this.InstallerCpn_AfterInstall);

		}

		/// <summary>
		/// An empty value means the folder path has not been built yet.
		/// </summary>
		private static string mAppDirectory="";
		private static string GetAppDirectory()
		{
			// The first call builds the path with a trailing backslash and creates the folder;
			// later calls return the cached string.
			if( mAppDirectory.Equals("") )
			{
				mAppDirectory=Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+"\\HyperNova"+"\\";
				DirectoryInfo dirInfo=new DirectoryInfo(mAppDirectory);
				dirInfo.Create();
			}
			return mAppDirectory;
		}

		private static void WriteIniData(string Key,string Value)
		{
			String iniFilePath=GetAppDirectory()+"SuperCycleItems.ini";
			string section="---SETINGS---";
			WritePrivateProfileString(section,Key,Value,iniFilePath);
		}


		public InstallerCpn()
		{
			InitializeComponent();		
		}


		private void InstallerCpn_AfterInstall(object sender, System.Configuration.Install.InstallEventArgs e)
		{
 			// The "targ" parameter must exist and end with a backslash, because file names are
 			// appended to it directly.
 			string targetDirectory=Context.Parameters["targ"].ToString();
			string fileHtml=targetDirectory+"演示文档"+"\\"+"极超记忆自述-Html.mem_html";
			string filePdf=targetDirectory+"演示文档"+"\\"+"极超记忆自述（紧凑单列）PDF.mem_pdf";
			WriteIniData("FILE-Html",fileHtml);
			WriteIniData("FILE-Pdf",filePdf);


			string app=targetDirectory+"HyperMemory.exe";
			// Starts the program without waiting for it to exit.
			System.Diagnostics.Process.Start(app);
		}

		private void InstallerCpn_AfterRollback(object sender, System.Configuration.Install.InstallEventArgs e)
		{
		}

		private void InstallerCpn_AfterUninstall(object sender, System.Configuration.Install.InstallEventArgs e)
		{
		}

		private void InstallerCpn_BeforeInstall(object sender, System.Configuration.Install.InstallEventArgs e)
		{		
		}

		private void InstallerCpn_BeforeRollback(object sender, System.Configuration.Install.InstallEventArgs e)
		{
		}

		private void InstallerCpn_BeforeUninstall(object sender, System.Configuration.Install.InstallEventArgs e)
		{
		}

		private void InstallerCpn_Committed(object sender, System.Configuration.Install.InstallEventArgs e)
		{
		}

		private void InstallerCpn_Committing(object sender, System.Configuration.Install.InstallEventArgs e)
		{
		}




	}
}
