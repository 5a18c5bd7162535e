using System;
using System.Xml.Serialization;

namespace IxdaVan
{
	/// <summary>
	/// Summary description for Lib.
	/// </summary>
	public class Lib
	{

		/// <summary>
		/// Exception message
		/// </summary>
		public static string ExceptionMessage;

		/// <summary>
		/// Empty
		/// </summary>
		/// <param name="str">A string to be checked for empty</param>
		/// <returns>True if string isn't null and isn't empty</returns>
		public static bool NotEmpty(string str)
		{
			// Null and "" count as empty; whitespace-only text counts as not empty.
			return (str!=null)&&(str!=string.Empty);
		}

		// it repairs path so it ends with a "\"
		public static string RepairDirPath(string path)
		{
			// A null path throws; a\b becomes a\b\, while a\b\ is returned unchanged.
			if (!path.EndsWith("\\"))
				path = string.Format("{0}\\",path);

			return path;
		}


	}
}
