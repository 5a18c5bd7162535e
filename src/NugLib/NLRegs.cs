// NugLib: the maker's helper library, which is not to be had; written here with only the members IxdaVan calls.
using System;
using Microsoft.Win32;

namespace NugLib
{
	/// <summary>
	/// Nastaveni v registry pod HKEY_CURRENT_USER (knihovna NugLib, jen to, co IxdaVan vola)
	/// </summary>
	public class NLRegs
	{
		private string regPath;

		public NLRegs(string path)
		{
			regPath = path;
		}

		/// <summary>
		/// Ulozena hodnota, String.Empty kdyz neni
		/// </summary>
		public string LoadReg(string name)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath))
			{
				object val = key == null ? null : key.GetValue(name);
				return val == null ? String.Empty : val.ToString();
			}
		}

		/// <summary>
		/// Ulozi hodnotu jako text (cisla a bool se ctou zpet pres Parse)
		/// </summary>
		public void SaveReg(string name, object value)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regPath))
			{
				key.SetValue(name, value.ToString());
			}
		}
	}
}
