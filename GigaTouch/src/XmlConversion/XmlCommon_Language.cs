/*
 * Holds one language entry for XML serialization: its id, its description and the ids of its text,
 * picture and pressed picture. CanBeSet is stored as text and exposed as a bool, while Active and
 * Visible are runtime flags marked XmlIgnore and never written to XML. The non-copying
 * constructors call Init_Global_Language, and the shorter ones pass -1 for missing ids, false for
 * CanBeSet and Active, and true for Visible.
 */
using System;
using System.Runtime;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

namespace GigaTouch.XmlConversion
{
	public class XmlCommon_Language
	{
		#region Public properties
		private int id = 0;
		[XmlAttribute("Id")]
		public int Id
		{
			get
			{
				return id;
			}
			set
			{
				this.id = value;
			}
		}
		private string description = "";
		[XmlAttribute("Description")]
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				this.description = value;
			}
		}
		private int textId = -1;
		[XmlAttribute("TextId")]
		public int TextId
		{
			get
			{
				return textId;
			}
			set
			{
				this.textId = value;
			}
		}
		private int pictureId = -1;
		[XmlAttribute("PictureId")]
		public int PictureId
		{
			get
			{
				return pictureId;
			}
			set
			{
				this.pictureId = value;
			}
		}
		private int pressedPictureId = -1;
		[XmlAttribute("PressedPictureId")]
		public int PressedPictureId
		{
			get
			{
				return pressedPictureId;
			}
			set
			{
				this.pressedPictureId = value;
			}
		}
		private string canBeSet = "false";
		[XmlAttribute("CanBeSet")]
		public string CanBeSetString
		{
			get
			{
				return canBeSet;
			}
			set
			{
				canBeSet = value;
			}
		}
		/// <summary>
		/// Only the text "true" in any casing counts, so "True" gives true while "yes" or "1" give
		/// false. Setting writes lowercase "true" or "false".
		/// </summary>
		[XmlIgnore]
		public bool CanBeSet
		{
			get
			{
				return (canBeSet.ToUpper() == "true".ToUpper());
			}
			set
			{
				this.canBeSet = value ? "true" : "false";
			}
		}
		private bool active = false;
		[XmlIgnore]
		public bool Active
		{
			get
			{
				return active;
			}
			set
			{
				this.active = value;
			}
		}
		/// <summary>
		/// The field starts false, but every constructor sets it to true unless a value is passed
		/// or copied.
		/// </summary>
		private bool visible = false;
		[XmlIgnore]
		public bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				this.visible = value;
			}
		}
		#endregion

		#region Constructors

		public XmlCommon_Language()
		{
			Init_Global_Language(0, "", -1, -1, -1, false, false, true);
		}
		public XmlCommon_Language(int pId)
		{
			Init_Global_Language(pId, "", -1, -1, -1, false, false, true);
		}
		public XmlCommon_Language(int pId, string pDescription)
		{
			Init_Global_Language(pId, pDescription, -1, -1, -1, false, false, true);
		}
		public XmlCommon_Language(int pId, string pDescription, int pTextId, int pPictureId, int pPressedPictureId)
		{
			Init_Global_Language(pId, pDescription, pTextId, pPictureId, pPressedPictureId, false, false, true);
		}
		public XmlCommon_Language(int pId, string pDescription, int pTextId, int pPictureId, int pPressedPictureId, bool pCanBeSet)
		{
			Init_Global_Language(pId, pDescription, pTextId, pPictureId, pPressedPictureId, pCanBeSet, false, true);
		}
		public XmlCommon_Language(int pId, string pDescription, int pTextId, int pPictureId, int pPressedPictureId, bool pCanBeSet, bool pActive, bool pVisible)
		{
			Init_Global_Language(pId, pDescription, pTextId, pPictureId, pPressedPictureId, pCanBeSet, pActive, pVisible);
		}
		private void Init_Global_Language(int pId, string pDescription, int pTextId, int pPictureId, int pPressedPictureId, bool pCanBeSet, bool pActive, bool pVisible)
		{
			this.id = pId;
			this.description = pDescription;
			this.textId = pTextId;
			this.pictureId = pPictureId;
			this.pressedPictureId = pPressedPictureId;
			// Goes through the CanBeSet property so the bool is stored as the text "true" or
			// "false".
			this.CanBeSet = pCanBeSet;
			this.active = pActive;
			this.visible = pVisible;
		}

		public XmlCommon_Language(XmlCommon_Language pCopy)
		{
			if (pCopy != null)
			{
				this.id = pCopy.Id;
				this.description = pCopy.Description;
				this.textId = pCopy.TextId;
				this.pictureId = pCopy.PictureId;
				this.pressedPictureId = pCopy.PressedPictureId;
				// Copies the raw attribute text rather than the bool, so a value such as "TRUE" is
				// kept exactly as it is.
				this.canBeSet = pCopy.CanBeSetString;
				this.active = pCopy.Active;
				this.visible = pCopy.Visible;
			}
			else
			{
				// A null source yields id -1, unlike the parameterless constructor, which uses 0.
				Init_Global_Language(-1, "", -1, -1, -1, false, false, true);
			}
		}
		#endregion

		public override string ToString()
		{
			return (ToString(0));
		}

		/// <summary>
		/// Starts with a line break and the indent that StringManager.AddTab returns for tabLevel,
		/// then lists the serialized fields separated by tabs. Active and Visible are not included.
		/// </summary>
		public string ToString(int tabLevel)
		{
			return (System.Environment.NewLine + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) + "Language: Id=" + id.ToString() + "\t Description=" + description + "\t TextId=" + textId.ToString() + "\t PictureId=" + pictureId.ToString() + "\t PressedPictureId=" + pressedPictureId.ToString() + "\t CanBeSet=" + canBeSet);
		}
	}
}
