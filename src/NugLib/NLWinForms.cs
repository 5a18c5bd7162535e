// NugLib: the maker's helper library, which is not to be had; written here with only the members IxdaVan calls.
using System;
using System.Windows.Forms;

namespace NugLib
{
	/// <summary>
	/// Zpravy uzivateli (knihovna NugLib, jen to, co IxdaVan vola)
	/// </summary>
	public class NLWinForms
	{
		public static void MessageWarning(string text)
		{
			MessageBox.Show(text, "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static void MessageError(string text)
		{
			MessageBox.Show(text, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Otazka Ano / Ne, vraci true pro Ano
		/// </summary>
		public static bool MessageAnoNe(string text, string caption, bool warn)
		{
			MessageBoxIcon icon = warn ? MessageBoxIcon.Warning : MessageBoxIcon.Question;
			return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, icon) == DialogResult.Yes;
		}
	}
}
