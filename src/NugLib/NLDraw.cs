// NugLib: the maker's helper library, which is not to be had; written here with only the members IxdaVan calls.
using System;
using System.Drawing;

namespace NugLib
{
	/// <summary>
	/// Barvy (knihovna NugLib, jen to, co IxdaVan vola)
	/// </summary>
	public class NLDraw
	{
		/// <summary>
		/// "#rrggbb" na barvu
		/// </summary>
		public static Color HexStringToColor(string hex)
		{
			return ColorTranslator.FromHtml(hex);
		}
	}
}
