/*
 * Forms the serializable "Body" root, which has a Crc attribute and six child sections: globals,
 * screen saver, pictures, animations, languages and fonts. Every constructor and setter stores a
 * new section object built from the given value through that section's copy constructor, not the
 * value itself. The remaining methods read and write global variables, which are XmlGlobal_Global
 * entries whose value is the Default string. Each lookup uses an exact name match, and the first
 * match wins. Missing names give a sentinel value: "", null or -1.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion
{
	[XmlRoot("Body")]	
	public class XmlGlobal_Body
	{
		// Attributes.
		private int crc;
		/// <summary>
		/// Crc is only stored here. The constructors without a CRC argument set it to 0.
		/// </summary>
		[XmlAttribute(AttributeName = "Crc")]
		public int Crc
		{
			get { return crc; }
			set { crc = value; }
		}

		// Properties
		private XmlGlobal_Globals globals;
		[XmlElement(typeof(XmlGlobal_Globals), ElementName = "Globals")]
		public XmlGlobal_Globals Globals {

			get { return globals;}
			// The setter stores a new XmlGlobal_Globals built from the value, which copies the
			// list but shares its XmlGlobal_Global items. A null value gives an empty list. The
			// setters that follow use the same wrap-on-set pattern for their sections.
			set { globals = new XmlGlobal_Globals(value);	}
		}

		private XmlGlobal_ScreenSaver screenSaver;
		[XmlElement(typeof(XmlGlobal_ScreenSaver), ElementName = "ScreenSaver")]
		public XmlGlobal_ScreenSaver ScreenSaver
		{

			get { return screenSaver; }
			set { screenSaver = new XmlGlobal_ScreenSaver(value); }
		}

		private XmlGlobal_Pictures pictures;
		[XmlElement(typeof(XmlGlobal_Pictures), ElementName = "Pictures")]
		public XmlGlobal_Pictures Pictures
		{
			get { return pictures; }
			set { pictures = new XmlGlobal_Pictures(value); }
		}

		private XmlGlobal_Animations animations;
		[XmlElement(typeof(XmlGlobal_Animations), ElementName = "Animations")]
		public XmlGlobal_Animations Animations
		{
			get { return animations; }
			set { animations = new XmlGlobal_Animations(value); }
		}

		private XmlCommon_Languages languages;
		[XmlElement(typeof(XmlCommon_Languages), ElementName = "Languages")]
		public XmlCommon_Languages Languages
		{
			get { return languages; }
			set { languages = new XmlCommon_Languages(value); }
		}

		private XmlGlobal_Fonts fonts;
		[XmlElement(typeof(XmlGlobal_Fonts), ElementName = "Fonts")]
		public XmlGlobal_Fonts Fonts
		{
			get { return fonts; }
			set { fonts = new XmlGlobal_Fonts(value); }
		}




	

		// Constructors.
		public XmlGlobal_Body()
		{
			// XmlSerializer needs a public parameterless constructor. This one builds every
			// section from null.
			Init_Global_Body(0, null, null, null, null, null, null);
		}

		public XmlGlobal_Body(int pCrc)
		{
			Init_Global_Body(pCrc, null, null, null, null, null, null);
		}

		public XmlGlobal_Body(XmlGlobal_Globals pGlobals, XmlGlobal_ScreenSaver pScreenSaver, XmlGlobal_Pictures pPictures, XmlGlobal_Animations pAnimations, XmlCommon_Languages pLanguages, XmlGlobal_Fonts pFonts)
		{
			Init_Global_Body(0, pGlobals, pScreenSaver, pPictures, pAnimations, pLanguages, pFonts);
		}

		public XmlGlobal_Body(int pCrc, XmlGlobal_Globals pGlobals, XmlGlobal_ScreenSaver pScreenSaver, XmlGlobal_Pictures pPictures, XmlGlobal_Animations pAnimations, XmlCommon_Languages pLanguages, XmlGlobal_Fonts pFonts)
		{
			Init_Global_Body(pCrc, pGlobals, pScreenSaver, pPictures, pAnimations, pLanguages, pFonts);
		}

		/// <summary>
		/// Every section, including a null argument, goes through its copy constructor, so the body
		/// never stores the caller's section objects.
		/// </summary>
		private void Init_Global_Body(int pCrc, XmlGlobal_Globals pGlobals, XmlGlobal_ScreenSaver pScreenSaver, XmlGlobal_Pictures pPictures, XmlGlobal_Animations pAnimations, XmlCommon_Languages pLanguages, XmlGlobal_Fonts pFonts)
		{
			crc = pCrc;

			globals = new XmlGlobal_Globals(pGlobals);
			screenSaver = new XmlGlobal_ScreenSaver(pScreenSaver);
			pictures = new XmlGlobal_Pictures(pPictures);
			animations = new XmlGlobal_Animations(pAnimations);
			languages = new XmlCommon_Languages(pLanguages);
			fonts = new XmlGlobal_Fonts(pFonts);
		}

		public XmlGlobal_Body(XmlGlobal_Body pCopy)
		{
			// The copy reads the source through its properties and wraps each section again, so
			// the two bodies hold separate section objects.
			if (pCopy != null)
			{
				crc = pCopy.Crc;
				globals = new XmlGlobal_Globals(pCopy.Globals);
				screenSaver = new XmlGlobal_ScreenSaver(pCopy.ScreenSaver);
				pictures = new XmlGlobal_Pictures(pCopy.Pictures);
				animations = new XmlGlobal_Animations(pCopy.Animations);
				languages = new XmlCommon_Languages(pCopy.Languages);
				fonts = new XmlGlobal_Fonts(pCopy.Fonts);
			}
			else
				Init_Global_Body(0, null, null, null, null, null, null);
		}




		// Standard Methods.
		public override string ToString()
		{
			return ToString(0);
		}

		/// <summary>
		/// The header line carries no tab. Each non-null section is added on its own line and given
		/// the same tabLevel for its own indentation.
		/// </summary>
		public string ToString(int tabLevel)
		{
			string wString = "";
			wString = "Body: Crc=" + Crc.ToString();

			if (globals != null)
				wString += System.Environment.NewLine + globals.ToString(tabLevel);
			
			if (screenSaver != null)
				wString += System.Environment.NewLine + screenSaver.ToString(tabLevel);

			if (pictures != null)
				wString += System.Environment.NewLine + pictures.ToString(tabLevel);
			
			if (animations != null)
				wString += System.Environment.NewLine + animations.ToString(tabLevel);

			if (languages != null)
				wString += System.Environment.NewLine + languages.ToString(tabLevel);
	
			if (fonts != null)
				wString += System.Environment.NewLine + fonts.ToString(tabLevel);
			
			return wString;
		}


		/********************
		XmlGlobal_Body.GetGlobals_String(string)
		Retrieves a value of a Global variable of String type.
		********************/
		public String GetGlobals_String(String pVariableName)
		{
			// Returns "" when there is no globals list or no variable with that name.
			String wToSet = "";
			if (Globals != null && Globals.Globals != null)
			{
				foreach (XmlGlobal_Global g in Globals.Globals)
				{
					if (g.Name == pVariableName)
					{
						wToSet = g.Default;
						break;
					}
				}
			}
			return wToSet;
		}

		/// <summary>
		/// Checks existence only, so a variable whose Default is "" still counts.
		/// </summary>
		public bool HasGlobals(String pVariableName)
		{
			bool wHasGlobals = false;
			if (Globals != null && Globals.Globals != null)
			{
				foreach (XmlGlobal_Global g in Globals.Globals)
				{
					if (g.Name == pVariableName)
					{
						wHasGlobals = true;
						break;
					}
				}
			}
			return wHasGlobals;
		}

		/********************
		XmlGlobal_Body.GetGlobals_Version(string)
		Retrieves a value of a Global variable of Version type.
		********************/
		public FlexibleVersion GetGlobals_Version(String pVariableName)
		{
			// Returns null when the name is absent. Otherwise the FlexibleVersion is built from
			// the Default text.
			FlexibleVersion wToSet = null;
			if (Globals != null && Globals.Globals != null)
			{
				foreach (XmlGlobal_Global g in Globals.Globals)
				{
					if (g.Name == pVariableName)
					{
						wToSet = new FlexibleVersion(g.Default);
						break;
					}
				}
			}
			return wToSet;
		}


		/********************
		XmlGlobal_Body.GetGlobals_ListInt(string)
		Retrieves a value of a Global variable of List<int> type.
		********************/
		public List<int> GetGlobals_ListInt(String pVariableName)
		{
			// Returns null when the name is absent or its Default is "". Otherwise the Default is
			// split on commas and empty pieces are skipped. For example, "1, 2,,3" gives [1,2,3].
			// int.Parse allows the leading spaces but throws on any non-numeric piece.
			List<int> wToSet = null;
			String[] wValues = null;

			if (Globals != null && Globals.Globals != null)
			{
				foreach (XmlGlobal_Global g in Globals.Globals)
				{
					if (g.Name == pVariableName)
					{
						if (g.Default != "")
						{
							wValues = g.Default.Split(',');
							if (wValues != null)
							{
								wToSet = new List<int>();
								for (int i = 0; i < wValues.Length; i++)
								{
									if (wValues[i] != "," && wValues[i] != "")
										wToSet.Add(int.Parse(wValues[i]));
								}
							}
						}
						break;
					}
				}
			}
			return wToSet;
		}
		
		
		/********************
		XmlGlobal_Body.GetGlobals_ListBool(string)
		Retrieves a value of a Global variable of List<bool> type.
		********************/
		public List<bool> GetGlobals_ListBool(String pVariableName)
		{
			List<bool> wToSet = null;
			String[] wValues = null;

			if (Globals != null && Globals.Globals != null)
			{
				foreach (XmlGlobal_Global g in Globals.Globals)
				{
					if (g.Name == pVariableName)
					{
						if (g.Default != "")
						{
							wValues = g.Default.Split(',');
							if (wValues != null)
							{
								wToSet = new List<bool>();
								for (int i = 0; i < wValues.Length; i++)
								{
									// Each piece is trimmed of spaces and upper-cased. Only "0"
									// and "FALSE" give false, and anything else gives true, so "1,
									// false, x" gives [true,false,true].
									if (wValues[i] != "," && wValues[i] != "")
										wToSet.Add(wValues[i].ToUpper().TrimStart(' ').TrimEnd(' ') == "0" || wValues[i].ToUpper().TrimStart(' ').TrimEnd(' ') == "FALSE" ? false : true);
								}
							}
						}
						break;
					}
				}
			}
			return wToSet;
		}


		/********************
		XmlGlobal_Body.GetGlobals_Int64(string)
		Retrieves a value of a Global variable of Int64 type.
		********************/
		public Int64 GetGlobals_Int64(String pVariableName)
		{
			// Returns -1 when the name is absent or its Default is "", so a stored -1 looks the
			// same as a missing variable. Int64.Parse throws on text that is not a number.
			Int64 wToSet = -1;
			if (Globals != null && Globals.Globals != null)
			{
				foreach (XmlGlobal_Global g in Globals.Globals)
				{
					if (g.Name == pVariableName)
					{
						if (g.Default != "")
							wToSet = Int64.Parse(g.Default);
						break;
					}
				}
			}
			return wToSet;
		}

		/********************
		XmlGlobal_Body.GetGlobals_Int(string)
		Retrieves a value of a Global variable of Int type.
		********************/
		public int GetGlobals_Int(String pVariableName)
		{
			// Same sentinel rules as the Int64 getter: -1 for absent or empty, and an exception
			// for text that is not a number.
			int wToSet = -1;
			if (Globals != null && Globals.Globals != null)
			{
				foreach (XmlGlobal_Global g in Globals.Globals)
				{
					if (g.Name == pVariableName)
					{
						if (g.Default != "")
							wToSet = int.Parse(g.Default);
						break;
					}
				}
			}
			return wToSet;
		}

		/********************
		XmlGlobal_Body.GetGlobals_Int(string, int)
		Retrieves a value of a Global variable of Int type.
		********************/
		public int GetGlobals_Int(String pArrayName, int pArrayIndex)
		{
			// Reads an array that is either stored whole under pArrayName or split across
			// variables named pArrayName plus a three-digit suffix, then returns the element at
			// pArrayIndex, or -1 when out of range. For example, with Tbl000="1,2" and Tbl001="3",
			// the first pass adds 1 and 2, the second adds 3, and the third finds no Tbl002 and
			// stops, giving [1,2,3], so index 2 returns 3.
			List<int> wArray = null;
			String[] wArrayValues = null;
			int wArrayNextElement = 0;
			int wToSet = -1;
			bool wReadLoop;

			if (Globals != null && Globals.Globals != null)
			{
				do
				{
					wReadLoop = false;
					foreach (XmlGlobal_Global g in Globals.Globals)
					{
						if (g.Name == pArrayName)
						{
							if (wArray == null)
								wArray = new List<int>();
							// Unlike the list getters, empty pieces are not skipped here, so an
							// empty Default or a trailing comma makes int.Parse throw.
							wArrayValues = g.Default.Split(',');
							if (wArrayValues != null)
							{
								for (int i = 0; i < wArrayValues.Length; i++)
									wArray.Add(int.Parse(wArrayValues[i]));
							}
							break;
						}
						else if (g.Name.StartsWith(pArrayName + wArrayNextElement.ToString("000")))
						{
							if (wArray == null)
								wArray = new List<int>();
							wArrayValues = g.Default.Split(',');
							if (wArrayValues != null)
							{
								for (int i = 0; i < wArrayValues.Length; i++)
									wArray.Add(int.Parse(wArrayValues[i]));
							}
							// The next suffix comes from the last three characters of the matched
							// name plus one. wReadLoop then restarts the scan to look for that
							// name.
							wArrayNextElement = int.Parse(g.Name.Substring(g.Name.Length - 3)) + 1;
							wReadLoop = true;
							break;
						}
					}
				} while (wReadLoop == true);

				if (wArray != null && wArray.Count > pArrayIndex)
				{
					wToSet = wArray[pArrayIndex];
				}
			}
			return wToSet;
		}


		/********************
		XmlGlobal_Body.SetGlobals(string, int)
		Writes the value of a Global variable into its collection.
		********************/
		public void SetGlobals(String pVariableName, int pValueToSet)
		{
			if (Globals != null && Globals.Globals != null)
			{
				foreach (XmlGlobal_Global g in Globals.Globals)
				{
					if (g.Name == pVariableName)
					{
						// Only the first variable with the name is updated. An unknown name is
						// ignored, and no variable is created.
						g.Default = pValueToSet.ToString();
						break;
					}
				}
			}
		}


		/********************
		XmlGlobal_Body.SetGlobals(string, string)
		Writes the value of a Global variable into its collection.
		********************/
		public void SetGlobals(String pVariableName, String pValueToSet)
		{
			if (Globals != null && Globals.Globals != null)
			{
				foreach (XmlGlobal_Global g in Globals.Globals)
				{
					if (g.Name == pVariableName)
					{
						g.Default = pValueToSet;
						break;
					}
				}
			}
		}




		/********************
		XmlGlobal_Body.SetGlobals(string, List<int>)
		Writes the value of a Global variable into its collection.
		********************/
		public void SetGlobals(String pVariableName, List<int> pValuesToSet)
		{
			if (Globals != null && Globals.Globals != null)
			{
				foreach (XmlGlobal_Global g in Globals.Globals)
				{
					if (g.Name == pVariableName)
					{
						// The values are joined with ", ", so [3,7] is written as "3, 7", which
						// GetGlobals_ListInt reads back.
						g.Default = "";
						for (int i = 0; i < pValuesToSet.Count; i++)
						{
							if (g.Default != "")
								g.Default += ", ";
							g.Default += pValuesToSet[i].ToString();
						}
						break;
					}
				}
			}
		}


		/********************
		XmlGlobal_Body.SetGlobals(string, List<bool>)
		Writes the value of a Global variable into its collection.
		********************/
		public void SetGlobals(String pVariableName, List<bool> pValuesToSet)
		{
			if (Globals != null && Globals.Globals != null)
			{
				foreach (XmlGlobal_Global g in Globals.Globals)
				{
					if (g.Name == pVariableName)
					{
						g.Default = "";
						for (int i = 0; i < pValuesToSet.Count; i++)
						{
							if (g.Default != "")
								g.Default += ", ";
							// Booleans are written as "1" or "0", so [true,false] becomes "1, 0".
							// GetGlobals_ListBool reads "0" back as false.
							g.Default += pValuesToSet[i] ? "1" : "0";
						}
						break;
					}
				}
			}
		}
	}

}
