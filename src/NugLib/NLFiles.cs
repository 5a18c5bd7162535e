// NugLib: the maker's helper library, which is not to be had; written here with only the members IxdaVan calls.
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;

namespace NugLib
{
	/// <summary>
	/// Cteni a zapis souboru (knihovna NugLib, jen to, co IxdaVan vola)
	/// </summary>
	public class NLFiles
	{
		public static string LoadTextFile(string path)
		{
			return File.ReadAllText(path, Encoding.Default);
		}

		public static void SaveFile(string path, string text)
		{
			File.WriteAllText(path, text, Encoding.Default);
		}

		/// <summary>
		/// Nacte serializovany objekt, null kdyz soubor neni
		/// </summary>
		public static object LoadBinaryFile(string path)
		{
			if (!File.Exists(path))
				return null;

			using (FileStream fs = File.OpenRead(path))
			{
				return new BinaryFormatter().Deserialize(fs);
			}
		}

		public static void SaveBinaryFile(string path, object obj)
		{
			using (FileStream fs = File.Create(path))
			{
				new BinaryFormatter().Serialize(fs, obj);
			}
		}
	}
}
