/*
 * Defines the data objects: text-styling rules, stored text items, a serializable configuration
 * holding lists of those items and of events, and the event records shown by the reminder dialog.
 * TempItem, CfgItem and EventItem are marked Serializable. The TempItem and CfgItem constructors
 * pre-allocate their collections and 20-slot arrays, while EventItem's arrays and lists stay null.
 */
using System;
using System.Collections;
using System.Drawing;

using NugLib;

namespace IxdaVan
{
	#region *********  objekty: pravidla, vlozky a eventy

		public class RuleItem
	{

		public string StartText,EndText;
		public Color TextCol;
		public bool TextBold;
		public int Delka;
		public int RuleId;

		public RuleItem(int id)
		{
			RuleId=id;
			// Text colour defaults to black; the other fields keep their zero defaults.
			this.TextCol=Color.Black;
		}

	}



	[Serializable]
	public class TempItem
	{

		// trvaly data


		public decimal tempId;
		public string  tempName;
		public string  tempRem;
		public int     tempPoz;
		public int     tempRel;
		public int     tempStatus;
		public string  fileName;
		
		public bool    saved,changed,status;
		public string Content,Content2,Content3;
		public int size;
		public DateTime dcreated,dchanged;
		public TimeSpan  timeSpan;

		// volitelny data
		public string fn;
		public ArrayList al;
		public int[]      dataInt;
		public string[]   dataStr;
		public DateTime[] dataDate;

		public TempItem()
		{
			// The contents start empty rather than null, so RefreshSize can read their lengths
			// right after construction.
			this.Content=string.Empty;
			this.Content2=string.Empty;
			this.Content3=string.Empty;
			this.al=new ArrayList();
			this.dataInt=new int[20]; 
			this.dataStr=new string[20]; 
			this.dataDate=new DateTime[20]; 
		}

		/// <summary>
		/// The size counts characters of the three contents, not bytes, and is current only after
		/// this method is called.
		/// </summary>
		public void RefreshSize()
		{ this.size=Content.Length+Content2.Length+Content3.Length; }

		/// <summary>
		/// An item counts as external when fileName is neither null nor empty.
		/// </summary>
		public bool IsExternal()
		{ return (this.fileName!=null && this.fileName!=string.Empty); }

	}

	[Serializable]
	public class CfgItem
	{
		public int app_width,app_height,app_x,app_y;
		public int app_stav,app_stav2,app_stav3;


		public int[]      dataInt;
		public string[]   dataStr;
		public DateTime[] dataDate;
		public ArrayList  dataArr;

		public string Strx1,Strx2,Strx3;

		public ArrayList temps;
		public ArrayList events;

		public CfgItem()
		{ 
			this.dataArr=new ArrayList();
			this.dataInt=new int[20]; 
			this.dataStr=new string[20]; 
			this.dataDate=new DateTime[20]; 

			this.temps=new ArrayList();
			this.events=new ArrayList();
		}
		
		
		/// <summary>
		/// Sums the cached size of either the external items (hddFiles true) or the rest. With an
		/// external item of 100 and internal items of 50 and 30, true gives 100 and false gives 80.
		/// Every entry in temps must be a TempItem, or the foreach cast throws.
		/// </summary>
		public int GetTempsSize(bool hddFiles)
		{
			int sz=0;
			foreach (TempItem ti in this.temps)
			{ 
				if (hddFiles) if (ti.IsExternal()) sz+=ti.size;
				if (!hddFiles) if (!ti.IsExternal()) sz+=ti.size;
			}
			return sz;
		}


	}

	[Serializable]
	public class EventItem
	{
		public decimal ID,ID2,ID3;
		public string IDStr,IDStr2;

		public int eventTyp,eventPrior,eventPrior2,eventPrior3;
		public int eventShow1,eventShow2,eventShow3;
		public int eventImg,eventImg2,eventImg3;
		/// <summary>
		/// Form_Event sets eventX to "clear_event" when the event is done and to an empty string
		/// when it is rescheduled.
		/// </summary>
		public string eventX,eventX2,eventX3,eventX4;
		public string Text,Text2;
		public string Nazev,Pozn;
		public bool Running;
		public int Status;

		public int[]      dataInt;
		public string[]   dataStr;
		public DateTime[] dataDate;
		public ArrayList  dataArr,dataArr2;

		public DateTime CreatedEvent,StartEvent,StartEvent2,StartEvent3,TestEvent,TestEvent2;

		public TimeSpan Event_period,Event_period2,Event_period3,Event_periodOld;

		/// <summary>
		/// Only Running and CreatedEvent are set here. The arrays and lists stay null and must be
		/// allocated before use.
		/// </summary>
		public EventItem()
		{
			this.Running=false;
			this.CreatedEvent=DateTime.Now;
		}
	}

	#endregion
	
	
}
