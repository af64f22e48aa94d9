/*
 * Holds the XmlGlobal_Global entries that are serialized as repeated "Global" elements. Each
 * constructor and the setter store a new list, so later additions or removals on the source list
 * do not affect this one, though the entries themselves are shared.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion
{
	public class XmlGlobal_Globals
	{
		// Properties.
		private List<XmlGlobal_Global> globals;
		[XmlElement(typeof(XmlGlobal_Global), ElementName = "Global")]
		public List<XmlGlobal_Global> Globals
		{
			get { return globals; }
			// Passing a null value makes the List constructor throw.
			set { globals = new List<XmlGlobal_Global>(value); }
		}

		// Constructors.
		public XmlGlobal_Globals()
		{
			Init_Global_Globals(null);
		}

		public XmlGlobal_Globals(List<XmlGlobal_Global> pGlobals)
		{
			Init_Global_Globals(pGlobals);
		}

		private void Init_Global_Globals(List<XmlGlobal_Global> pGlobals)
		{
			if (pGlobals != null)
				globals = new List<XmlGlobal_Global>(pGlobals);
			else
				globals = new List<XmlGlobal_Global>();
		}

		public XmlGlobal_Globals(XmlGlobal_Globals pCopy)
		{
			if (pCopy != null)
				globals = new List<XmlGlobal_Global>(pCopy.Globals);
			else
				Init_Global_Globals(null);
		}


		// Standard Methods.
		public override string ToString()
		{
			return ToString(0);
		}

		public string ToString(int tabLevel)
		{

			string wString = "";

			if (globals != null)
			{
				// A tabbed "Globals" header is written first, then each entry rendered at
				// tabLevel+1 and appended directly, with no separator added here.
				wString += GTGlobal.StringManager.AddTab(tabLevel) + "Globals";
				foreach (XmlGlobal_Global wGlobal in globals)				
				{
					wString += wGlobal.ToString(tabLevel+1);
				}
			}

			return wString;
			
		}



	}
}
