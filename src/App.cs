/*
 * Holds the program-wide static state: file paths in the work directory, font and timer defaults,
 * the loaded configuration, an in-memory log and per-block change flags. InitPaths derives the
 * script, configuration, task-list and backup paths from DirWork. It therefore has to run after
 * DirWork is set and before Backuping, which copies those three files into DirBackup. AddLog adds
 * timestamped lines to LogText, and Backuping and the reminder form both use these shared statics.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;

using NugLib;


namespace IxdaVan
{


	public class App
	{

		#region init strings, public objects, filenames

	  // klice v registry
	  internal static string MyVersion="0.99";
	  /// <summary>
	  /// Built once when the type is initialized, so changing MyVersion later at runtime does not
	  /// update it.
	  /// </summary>
	  internal static string MyVersionFull="IxdaVan v"+MyVersion;

	  internal static string AppRegPath="Software\\Britetix\\DalsanoTaskMan";
	  internal static string Reg_DirWork="DirWork";

	  internal static string Reg_AppFont    ="AppFont";
	  internal static string Reg_AppFontSize="AppFontSize";

	  internal static string Reg_TimerMain="TimerMain";
	  internal static string Reg_TimerSave="TimerSave";

		internal static string Reg_Backup="BackupSys";


	  /// <summary>
	  /// Default task-list file name. InitPaths appends it to DirWork only when FileTaskList is
	  /// still empty.
	  /// </summary>
	  internal static string __TaskList="TASK_2007.txt";

		// release path - dobre pro nastavení
	  internal static string PathRelease=@"D:\ITS\DalsanoTaskMan\";

	  internal static string DirWork;
		internal static string DirBackup;

	  internal static string FileScript;
	  internal static string FileCfgTemp;
	  internal static string FileTaskList="";
		public static TempItem SelectedTemp=null;

	  // fonty
	  internal static string AppFontFamily=CfgFontFamily;
	  internal static int    AppFontSize=CfgFontSize;
	  internal const  string CfgFontFamily="Lucida Console";
	  internal const  int    CfgFontSize=10;

		public static CfgItem MyCfg;
		public static decimal uniTempId;
		public static decimal TotalSize;

	  // timer nastaveni
	  internal static int setTimerMain=5;
	  internal static int setTimerSave=15;

		public static string SetScript;

		internal static bool BackupSystem=false;
		internal static bool CanBackupSystem=false;

		
		internal static string LogText=string.Empty;

		#endregion

		#region events: nowEvent list + Add2Log + funkcni objekty

		/// <summary>
		/// Form_Event removes its event's ID from this list on either button. ArrayList.Remove
		/// matches with Equals, so a boxed decimal of equal value is removed.
		/// </summary>
		internal static ArrayList nowEvents;

		
		/// <summary>
		/// Prepends rather than appends, so LogText reads newest first. Each entry holds the short
		/// date, the long time and then the message, and entries are separated by CRLF.
		/// </summary>
		internal static void AddLog(string str)
		{
			string S=string.Format("{0} {1}: {2}",DateTime.Now.ToShortDateString(),DateTime.Now.ToLongTimeString(),str);	
			LogText=string.Format("{0}\r\n{1}",S,LogText);
		}

		#endregion



	  #region paths + reg settings + is_changed
		internal static void InitPaths()
		{
	    // The file names below are joined to DirWork by plain concatenation, so they depend on the
	    // form Lib.RepairDirPath gives the directory. Only the backup folder is built with
	    // PathCombine.
	    App.DirWork=Lib.RepairDirPath(App.DirWork);
	    App.FileScript=  DirWork+@"viontaskman.txt";
	    App.FileCfgTemp= DirWork+@"viontaskman.dat";
			App.DirBackup=NLTexts.PathCombine(DirWork,"vtm_backups");
					
	    // A task-list path set before this call is kept; only an empty value gets the default
	    // under DirWork.
	    if (App.FileTaskList=="") App.FileTaskList  = DirWork+__TaskList;

		}

	  internal static void LoadRegCfg()
	  { 
			// Only the font size is reset to its built-in default; no value is read here.
			App.AppFontSize=App.CfgFontSize;
		}

	  internal static void SaveRegCfg()
	  { 
		}
	
	
	
		#region daty, data changed ?

		private static ArrayList _dataChanged;

		/// <summary>
		/// A block that was never marked, including one beyond the end of the list, reads as
		/// unchanged.
		/// </summary>
		public static bool IsChanged(int dataBlock)
		{
			if (_dataChanged==null) return false;
			if (_dataChanged.Count<=dataBlock) return false;

			return (bool)_dataChanged[dataBlock];
	  }

		public static void DataChanged(int dataBlock) 
		{ 
			// The list is created on first use and padded with false up to dataBlock, so marking
			// block 3 first gives false, false, false, true. Nothing here clears a flag.
			if (_dataChanged==null) _dataChanged=new ArrayList();
			while (_dataChanged.Count<=dataBlock)  _dataChanged.Add(false);
			_dataChanged[dataBlock]=true;
		}
		#endregion

		#endregion


		#region helper : get timespan from string

		public static TimeSpan GetTimeSpan(string str)
		{
			TimeSpan ret=TimeSpan.MinValue;
			try 
			{ 
				// TimeSpan.Parse reads "0:45" as 45 minutes but rejects hour values of 24 and
				// above, such as "24:00" or "168:00", which then go to the catch.
				ret=TimeSpan.Parse(str); 
			}
			catch
			{ 
				// The fallback keeps only the hours before the first colon and drops the minutes,
				// so "168:00" gives 168 hours. If those hours do not parse as an int, 24 hours is
				// used.
				int i=str.IndexOf(":");
				string S=str.Substring(0,i);
				int h=24; 
				try { h=int.Parse(S); } catch {}
				ret=TimeSpan.FromHours(h); 
			}
			return ret;
		}

		#endregion



		#region backups

		/// <summary>
		/// Total byte size of the last successful backup in this run. The value -1 means there has
		/// been none yet, which turns off the size check.
		/// </summary>
		private static int backup_sizes=-1;
		

		private static string GetNowBackupName(string filename,bool always)
		{
			DateTime dt=DateTime.Now;
			// The hourly name is the zero-padded year, month and day, an underscore and the hour.
			// Repeated backups within the same hour share a name, and File.Copy with overwrite
			// replaces the earlier copy. With always set, minutes, a plus sign and unpadded
			// seconds are added, so hour 9, minute 5, second 7 gives a prefix ending "_0905+7".
			string pref=string.Format("{0:0000}{1:00}{2:00}_{3:00}",dt.Year,dt.Month,dt.Day,dt.Hour);
			if (always) pref=string.Format("{0:0000}{1:00}{2:00}_{3:00}{4:00}+{5}",dt.Year,dt.Month,dt.Day,dt.Hour,dt.Minute,dt.Second);
			// Only the file-name part of the source path is kept, and it is joined to the prefix
			// with a double underscore.
			filename=NLTexts.GetOnlyFile(filename);
			return string.Format("{0}__{1}",pref,filename);
		}

		public static bool Backuping(bool always_new_backup)
		{
			ArrayList AL=new ArrayList();
			AL.Add(App.FileCfgTemp);
			AL.Add(App.FileTaskList);
			AL.Add(App.FileScript);

			int sizes=0;
			foreach (string str in AL)
			{
				System.IO.FileInfo fi=new System.IO.FileInfo(str);
				if (fi.Exists) sizes+=((int)fi.Length); // a missing file is reported by the copy below
			}

			// Guards against backing up truncated files. If the last backup totalled 10000 bytes
			// and the files now total 4000, which is below 5000, the user is warned and asked
			// whether to abort. Answering yes logs the abort and returns false without copying
			// anything.
			if (App.backup_sizes!=-1 && sizes<App.backup_sizes/2)
			{
				StringBuilder sb=new StringBuilder("UPOZORNĚNÍ - aktuální soubory mají podezřele malou velikost, můžou být chybné.\r\n");
				sb.Append("Následující okamžik budete vyzváni k pokračování nebo zrušení procesu současné zálohy.\r\n");
				sb.Append("Nejbezpečnější rešení je zkontrolovat přítomnost a velikost datových souborů (v pracovním adresáři), případně je zálohovat (zkopírovat) ručně do jiného adresáře.\r\n\r\n");
				sb.Append("Další informace na www.britetix.example v sekci VTM.");

				NLWinForms.MessageWarning(sb.ToString());

				if (NLWinForms.MessageAnoNe("Přerušit proces této zálohy ???","UPOZORNĚNÍ",false))
				{
					AddLog("Záloha byla přerušena uživatelem !");
					return false;
				}

			}

			StringBuilder sbErr=new StringBuilder();			
			// Each file is copied on its own, so one failing copy does not stop the others. Errors
			// are gathered and reported together.
			foreach (string str in AL)
			{
				string filename=GetNowBackupName(str,always_new_backup);
				string pathf=NLTexts.PathCombine(DirBackup,filename);
				try
				{
					System.IO.File.Copy(str,pathf,true);
				}
				catch(System.Exception exc)
				{ sbErr.AppendFormat("Chyba u zálohování souboru: {0}, exc.: {1}\r\n",str,exc.Message); }
			}

			if (sbErr.Length>0)
			{
				string mess="Během zálohování došlo k těmto chybám:\r\n\r\n"+sbErr.ToString();
				NLWinForms.MessageError(mess);
				AddLog(mess);
				return false;
			}

			// The reference size is updated only after every copy has succeeded, so a failed or
			// aborted backup keeps comparing against the last good total.
			App.backup_sizes=sizes;
			AddLog("VTM zalohovano.");

			return true;

		}

		public static void Backup_TestOlders()
		{
		}

		#endregion


	}
}
