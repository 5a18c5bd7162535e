using System;
using NugLib;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace IxdaVan
{
	/// <summary>
	/// Knihovna pro kompilovani scriptu
	/// </summary>
	public class LibCompile
	{
		
		/// <summary>
		/// Pravidla
		/// </summary>
		public static ArrayList rules;
				
		/// <summary>
		/// Aktualni konstruktor
		/// </summary>
		public LibCompile()
		{
		}

		/// <summary>
		/// Kompilace scriptu
		/// </summary>
		public static void CompileScript()
		{
			// Rebuilds rules on each call; a malformed rule line throws out of here and leaves
			// rules partly filled.
			string scr = App.SetScript;
			
			rules = new ArrayList(); //nove pravidla
			ArrayList cmd = new ArrayList();

			// rozstrihany radky
			string[] lines = scr.Split('\r');
			foreach (string line in lines)
			{
								
				string nwLine = line.Replace("\n","").Replace("\t","");
				if (nwLine.Length < 2) continue;
				if (nwLine.StartsWith("//")) continue;
				// Spaces are dropped after the comment check, so arguments hold none; GetClearText
				// turns "_" into a space, so Error_text matches "Error text".
				nwLine = nwLine.Replace(" ","");
				cmd.Add(nwLine); // all lines
			}

			// zjisteni pravidel
			foreach (string item in cmd)
			{
				// Arguments are start, end, colour, style; "bold" in any case sets bold, and fewer
				// than four arguments throws.
				if (item.StartsWith("if_text"))
				{
					ArrayList zav = GetZavorky(item,",");
					RuleItem ru = new RuleItem((int)enRules.BetwenText);
					ru.StartText = GetClearText(zav[0]);
					ru.EndText = GetClearText(zav[1]);
					ru.TextBold = GetClearText(zav[3]).ToLower() == "bold" ? true : false;
					ru.TextCol = GetColor(GetClearText(zav[2]));
					rules.Add(ru); // nove pravidlo
				}
				if (item.StartsWith("if_short"))
				{
					ArrayList zav = GetZavorky(item,",");
					RuleItem ru = new RuleItem((int)enRules.FromText);
					ru.StartText = GetClearText(zav[0]);
					ru.Delka = (int)GetNumber(zav[1]);
					ru.TextBold = GetClearText(zav[3]).ToLower() == "bold" ? true : false;
					ru.TextCol = GetColor(GetClearText(zav[2]));
					rules.Add(ru); // nove pravidlo
				}
				if (item.StartsWith("if_toend"))
				{
					ArrayList zav = GetZavorky(item,",");
					RuleItem ru = new RuleItem((int)enRules.BetwenText2End);
					ru.StartText = GetClearText(zav[0]);
					ru.EndText = GetClearText(zav[1]);
					ru.TextBold = GetClearText(zav[3]).ToLower() == "bold" ? true : false;
					ru.TextCol = GetColor(GetClearText(zav[2]));
					rules.Add(ru); // nove pravidlo
				}
                if (item.StartsWith("set_event"))
                {
                    ArrayList zav = GetZavorky(item, ",");
                    RuleItem ru = new RuleItem((int)enRules.SetEvent);
                    ru.StartText = GetClearText(zav[0]);
                    ru.TextBold = true;
                    ru.TextCol = GetColor(GetClearText(zav[1]));
                    rules.Add(ru); // nove pravidlo
                }

			}
		}

		/// <summary>
		/// Ziska barvu v textovem nebo hex zapisu
		/// </summary>
		/// <param name="color">Barva jako text</param>
		/// <returns></returns>
		private static Color GetColor(string color)
		{
			Color res = Color.Black;
			if (color.StartsWith("#"))
			{
				res = NLDraw.HexStringToColor(color);
			}
			else
			{
				res = Color.FromName(color);
			}

			return res;
		}

		/// <summary>
		/// Zapise vse co se v zavorkach do pole oddeleny volanym splitterem
		/// </summary>
		/// <param name="ins">text</param>
		/// <param name="sep">splitter</param>
		private static ArrayList GetZavorky(string ins, string sep)
		{
			
			ArrayList zav = new ArrayList();
			
			// Takes the text between the first "(" and the next ")"; without them the list is
			// empty and the caller's indexing throws.
			int pos1 = ins.IndexOf("(");
			if (pos1 == -1) return zav;
			
			int pos2 = ins.IndexOf(")",pos1);
			if (pos2 <= pos1) return zav;
			
			string getzav = ins.Substring(pos1+1, pos2 - pos1 - 1);

			// jednosmerne predelani
			char c = char.Parse(sep);

			zav = new ArrayList(getzav.Split(c));
			return zav;
		}

		/// <summary>
		/// Vycistuje string, vsechny nepotrebne znaky
		/// </summary>
		/// <param name="strObj"></param>
		/// <returns></returns>
		private static string GetClearText(object strObj)
		{
			if (strObj == null) return string.Empty;
			
			string s = strObj.ToString();

			return s.Replace("\"","").Replace("_"," ");
		}

		/// <summary>
		/// Vrati ciselnou hodnotu depreciuje an to, co nemuze
		/// </summary>
		/// <param name="strObj"></param>
		/// <returns></returns>
		private static decimal GetNumber(object strObj)
		{
			decimal res = 0;
			try
			{
				// Null or unparsable input yields 0.
				res = decimal.Parse(strObj.ToString());
			}
			catch{}

			return res;
		}

		/// <summary>
		/// Zkoloruje dany text
		/// </summary>
		/// <param name="rtb"></param>
		/// <param name="poz"></param>
		/// <param name="len"></param>
		/// <param name="col"></param>
		/// <param name="bold"></param>
		private static void SetTCol(ref System.Windows.Forms.RichTextBox rtb, 
			int poz, int len, Color col, bool bold)
		{
			// Mono keeps the last length for the new start, which can collapse the selection below
			rtb.SelectionLength = 0;
			rtb.SelectionStart = poz;
			rtb.SelectionLength = len;
			rtb.SelectionColor = col;
			if (bold) // tucne jsou jen drivejsi verze
				rtb.SelectionFont = new Font(App.AppFontFamily,App.AppFontSize,FontStyle.Bold);
		}

		/// <summary>
		/// Nastavi puvodni barvy
		/// </summary>
		/// <param name="rtb"></param>
		/// <param name="poz"></param>
		/// <param name="len"></param>
		private static void SetTReset(ref System.Windows.Forms.RichTextBox rtb, 
			int poz, int len)
		{
			rtb.SelectionStart = poz;
			rtb.SelectionLength = len;
			rtb.SelectionColor = Color.Black;
			rtb.SelectionFont = new Font(App.AppFontFamily,App.AppFontSize);
		}

		/// <summary>
		/// Zasadni funkce kompilace, kde se zpracovava text a provadi se
		/// jakekoli pozadavky ktere jsou zde splneny
		/// </summary>
		/// <param name="rtb"></param>
		public static void ColorizedRtb(ref System.Windows.Forms.RichTextBox rtb)
		{
			// Editing is re-enabled at the end whatever ReadOnly was on entry.
			rtb.ReadOnly = true; // jakakoli editace znemoznena
			rtb.ResumeLayout(false);

			bool RunCycle = true;
			int Poz = 0;
			int Poz2 = 0;

			// uprava textu
			string t = rtb.Text.Replace("\r","");
			SetTReset(ref rtb,0,t.Length);
			rtb.Text = t;

			int TextLen = t.Length;

			// omezeni delky pro hledani vodorovne
			int Locate1= t.IndexOf("~SYSTEM:END_COLOR"); 
			// Matches starting past the "~SYSTEM:END_COLOR" marker are not coloured.
			if (Locate1 != -1) TextLen = Locate1;

			// CompileScript must have filled rules. Rules run in list order, so a later rule
			// recolours an earlier rule's text.
			foreach (RuleItem ri in rules)
			{
				RunCycle = true;
				Poz = 0;
				
				do
				{
					if (Poz>TextLen) RunCycle = false;

					//back buffer
					string s1 = ri.StartText;
					string s2 = ri.EndText;
					if (ri.RuleId == (int)enRules.BetwenText2End) s2 = "\n";

					Poz = t.IndexOf(s1,Poz);
					if (Poz == -1 || Poz > TextLen) break;
					if ((ri.RuleId==(int)enRules.BetwenText)||(ri.RuleId==(int)enRules.BetwenText2End))
					{
						// Searching from Poz+1 lets the end text equal the start text. With start
						// at 10 and a one-character end at 15, the length is 6 and searching
						// resumes at 16.
						Poz2 = t.IndexOf(s2,Poz+1);
						if (Poz2 == -1) break;
						if (Poz2>Poz)
						{
							int Delka = Poz2-Poz+s2.Length;
							SetTCol(ref rtb,Poz,Delka,ri.TextCol, ri.TextBold);
							Poz = Poz + Delka;
						}
						else
							Poz = Poz + 1;
					}
					if (ri.RuleId==(int)enRules.SetEvent)
					{
						int Find1 = t.IndexOf("\n",Poz+1);
						if (Find1==-1)  Find1 = t.Length;
						
						try
						{
							// cela
							string z = t.Substring(Poz,Find1-Poz);
							// nazev udalosti
							string n = NLTexts.GetBetween(ref z,"\"","\"",false,true);	

							// prosazeni do tabulky udalosti

							string l = z.ToLower();
							char lC = Poz > 0 ? t[Poz-1] : ' '; // last char

							// Only a match that begins a line registers an event, and one at the
							// very start of the text is skipped.
							if (((Poz > 1))&&(lC < (char)32))
							{

								bool ok = false;

								EventItem ei = new EventItem();
								ei.ID = Environment.TickCount;
                                // The name-based IDStr is the duplicate key, so colouring again
                                // adds no second copy of an event.
                                ei.IDStr = string.Format("event_title_{0}", n);
								ei.Nazev = n;
								ei.Text = "";
								ei.eventShow1 = 0;

								int FindTime1 = l.IndexOf("at");
								// Without "at", the text after the first space is a delay from
								// now, also stored as the period.
								if (FindTime1 == -1)
								{
									FindTime1 = l.IndexOf(" ");
									z = z.Remove(0,FindTime1+2);
									TimeSpan ts = App.GetTimeSpan(z);
									// je to jen za nejaky cas
									ei.TestEvent = DateTime.Now.AddMinutes(ts.TotalMinutes);
									ei.Event_period = ts;
									ok = true;
								}
								else
								{
									z = z.Remove(0,FindTime1+3);
									DateTime dt = DateTime.MinValue;
									// An unparsable date leaves MinValue, which drops the event.
									try // zkousime cas
									{
										dt= DateTime.Parse(z);			
									}
									catch{}
									// priblizny cas
									ei.TestEvent = dt;
									ei.Event_period = TimeSpan.MinValue;
									ok = dt != DateTime.MinValue;

								}

								if (ok)
								{
									// existuje v historii?
									bool bFind = false;
									foreach (EventItem oldItem in App.MyCfg.events)
									{
										if (oldItem.IDStr == ei.IDStr)
										{
											bFind = true;
											break;
										}
									}
									if (!bFind)	
										App.MyCfg.events.Add(ei);
									
								}
							}


						}
						catch(Exception ex)
						{
							rtb.Text = rtb.Text.Insert(Poz+1,string.Format("EVENT_RCG_FAILURE: [{0}]: ",ex.Message));
						}

						Poz = Poz + 5;
					}
					if (ri.RuleId==(int)enRules.FromText)
					{
						SetTCol(ref rtb,Poz,ri.Delka,ri.TextCol, ri.TextBold);
						Poz = Poz + Math.Max(ri.Delka, 1); // a length of 0 (not a number) would find the same match forever
					}

					if (Poz > t.Length) RunCycle = false;
			
				}while(RunCycle);


			}

			rtb.SelectionStart = 0;
			rtb.SelectionLength = 0;
			rtb.ReadOnly = false; // povoleni editace
            rtb.ResumeLayout();
		}
	}
}
