// NugLib: the maker's helper library, which is not to be had; written here with only the members IxdaVan calls.
using System;

namespace NugLib
{
	/// <summary>
	/// Prace s texty a cestami (knihovna NugLib, jen to, co IxdaVan vola)
	/// </summary>
	public class NLTexts
	{
		/// <summary>
		/// Spoji adresar a soubor oddelovacem "\", pokud jim adresar uz nekonci
		/// </summary>
		public static string PathCombine(string dir, string file)
		{
			if (dir.EndsWith("\\"))
				return dir + file;

			return String.Format("{0}\\{1}", dir, file);
		}

		/// <summary>
		/// Vrati jen jmeno souboru za poslednim "\" nebo "/"
		/// </summary>
		public static string GetOnlyFile(string path)
		{
			return path.Substring(path.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
		}

		/// <summary>
		/// Vrati text mezi start a end (s withTags i s nimi), String.Empty kdyz tam neni.
		/// S cut vyrizne nalezeny usek i se znaky start a end z text.
		/// </summary>
		public static string GetBetween(ref string text, string start, string end, bool withTags, bool cut)
		{
			int poz1 = text.IndexOf(start);
			if (poz1 == -1) return String.Empty;

			int poz2 = text.IndexOf(end, poz1 + start.Length);
			if (poz2 == -1) return String.Empty;

			int delka = poz2 + end.Length - poz1;
			string res = withTags ? text.Substring(poz1, delka) : text.Substring(poz1 + start.Length, poz2 - poz1 - start.Length);
			if (cut) text = text.Remove(poz1, delka);

			return res;
		}
	}
}
