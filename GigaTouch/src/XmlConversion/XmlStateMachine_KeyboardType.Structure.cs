/*
 * Declares the XML-serialized shape of the selection and parameter keyboards: Id, Description and
 * Layout attributes, string-backed Visible and Enabled flags with GT counterparts, and a Content
 * list read from Button elements. The boolean views over the flag strings are XmlIgnore, so only
 * the string forms appear in the XML. Buttons is a lazily built, cached subset of Content that
 * holds only the XmlStateMachine_Button entries, in Content's order. The Has... queries scan the
 * children on every call and keep only their last answer in private fields. The selection keyboard
 * scans all of Content, while the parameter keyboard scans Buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Controls;
using Wpf = System.Windows;
using WF = System.Windows.Forms;
using System.Windows.Forms.Integration;
using GigaTouch.GTGlobal;
namespace GigaTouch.XmlConversion
{
	public partial class XmlStateMachine_SelectionKeyboardType
	{
		#region ###########################    Attributes    ######################################################

		[XmlAttribute("Id")]
		public int Id
		{
			get { return id; }
			set { id = value; }
		}
		[XmlAttribute("Description")]
		public string Description
		{
			get { return description; }
			set { description = value; }
		}
		[XmlAttribute("Layout")]
		public int Layout
		{
			get { return layout; }
			set { layout = value; }
		}
		/// <summary>
		/// XmlSerializer omits the attribute when the string equals "true"; when it is absent on
		/// read, the field keeps its "true" initializer.
		/// </summary>
		[XmlAttribute("Visible")]
		[DefaultValue("true")]
		public string VisibleString
		{
			get { return visible; }
			set { visible = value; }
		}
		/// <summary>
		/// The comparison ignores case, so "True" or "TRUE" give true and any other text, such as
		/// "1" or "", gives false. The setter always writes lowercase.
		/// </summary>
		[XmlIgnore]
		public bool Visible
		{
			get { return visible.ToUpper() == "true".ToUpper(); }
			set { visible = value ? "true" : "false"; }
		}
		[XmlAttribute("GTVisible")]
		[DefaultValue("")]
		public string GTVisible
		{
			get { return gtVisible; }
			set { gtVisible = value; }
		}
		[XmlAttribute("GTVisibleDebug")]
		[DefaultValue("")]
		public string GTVisibleDebug
		{
			get { return gtVisibleDebug; }
			set { gtVisibleDebug = value; }
		}
		[XmlAttribute("Enabled")]
		[DefaultValue("true")]
		public string EnabledString
		{
			get { return enabled; }
			set { enabled = value; }
		}
		/// <summary>
		/// A non-empty GTEnabled overrides the Enabled attribute. For example, GTEnabled "FALSE"
		/// with Enabled "true" reads as false; with GTEnabled "" the Enabled string decides.
		/// </summary>
		[XmlIgnore]
		public bool Enabled
		{
			get
			{
				if (gtEnabled != "")
				{
					return gtEnabled.ToUpper() == "true".ToUpper();
				}
				return enabled.ToUpper() == "true".ToUpper();
			}
			// The setter only writes the Enabled string, so while GTEnabled is non-empty,
			// assigning true or false does not change what the getter returns.
			set { enabled = value ? "true" : "false"; }
		}
		[XmlAttribute("GTEnabled")]
		[DefaultValue("")]
		public string GTEnabled
		{
			get { return gtEnabled; }
			set { gtEnabled = value; }
		}
		#endregion

		#region ###########################    Fields    ##########################################################

		/// <summary>
		/// Each Button child element is read as an XmlStateMachine_Button and added to this list;
		/// on write, those entries are emitted as Button elements.
		/// </summary>
		[XmlElement("Button", typeof(XmlStateMachine_Button))]
		public List<XmlStateMachine_ScreenObject> Content
		{
			get { return content; }
			set { content = value; }
		}
		/// <summary>
		/// Built on first read from the entries whose exact type is XmlStateMachine_Button, so
		/// derived types are excluded. Once built, the cache is kept even if Content is replaced or
		/// extended later. While content is null, this returns null.
		/// </summary>
		[XmlIgnore]
		public List<XmlStateMachine_Button> Buttons
		{
			get 
			{
				if (buttons == null)
				{
					System.Collections.Generic.List<XmlStateMachine_ScreenObject> tmpList = null;
					if (content != null)
					{
						tmpList = content.FindAll(delegate(XmlStateMachine_ScreenObject tmp)
						{
							return tmp.GetType() == typeof(XmlStateMachine_Button);
						});

					}
					if (tmpList != null)
					{
						buttons = (List<XmlStateMachine_Button>)GigaTouchGlobal.ToNonAnonymousList<XmlStateMachine_ScreenObject>(tmpList, typeof(XmlStateMachine_Button));
					}
				}
				return buttons;
			}
		}
		#endregion
		#region ###########################    Properties    ######################################################




		/// <summary>
		/// Recomputed on every read: it is true as soon as one child reports an RSS label. The
		/// backing field only holds the last result.
		/// </summary>
		[XmlIgnore]
		public bool HasRssLabel
		{
			get
			{
				hasRssLabel = false;
				if (content != null)
				{
					foreach (XmlStateMachine_ScreenObject tmp in content)
					{
						if (tmp.HasRssLabel)
						{
							hasRssLabel = true;
							break;
						}										
					}
				}
				return hasRssLabel;
			}
		}
		[XmlIgnore]
		public bool HasBrand
		{
			get
			{
				hasBrand = false;
				if (content != null)
				{
					foreach (XmlStateMachine_ScreenObject tmp in content)
					{
						if (tmp.HasBrand)
						{
							hasBrand = true;
							break;
						}
					}
				}
				return hasBrand;
			}
		}

		[XmlIgnore]
		public bool HasCategory
		{
			get
			{
				hasCategory = false;
				if (content != null)
				{
					foreach (XmlStateMachine_ScreenObject tmp in content)
					{
						if (tmp.HasCategory)
						{
							hasCategory = true;
							break;
						}										
					}						
				}
				return hasCategory;
			}
		}
		/// <summary>
		/// Shares hasCategory with HasCategory, so the field reflects whichever of the two ran
		/// last.
		/// </summary>
		public bool HasCategoryInPage(int pPageId)
		{
			hasCategory = false;
			if (content != null)
			{
				foreach (XmlStateMachine_ScreenObject tmp in content)
				{
					if (tmp.HasCategoryInPage(pPageId))
					{
						hasCategory = true;
						break;
					}
				}
			}
			return hasCategory;
		}

		[XmlIgnore]
		public bool HasBatteryPromo
		{
			get
			{
				hasBatteryPromo = false;
				if (content != null)
				{
					foreach (XmlStateMachine_ScreenObject tmp in content)
					{
						if (tmp.HasBatteryPromo)
						{
							hasBatteryPromo = true;
							break;
						}
					}
				}
				return hasBatteryPromo;
			}
		}
		/// <summary>
		/// Same pattern as HasCategoryInPage, shared with HasBatteryPromo through hasBatteryPromo.
		/// </summary>
		public bool HasBatteryPromoInPage(int pPageId)
		{
			hasBatteryPromo = false;
			if (content != null)
			{
				foreach (XmlStateMachine_ScreenObject tmp in content)
				{
					if (tmp.HasBatteryPromoInPage(pPageId))
					{
						hasBatteryPromo = true;
						break;
					}
				}
			}
			return hasBatteryPromo;
		}
		/// <summary>
		/// Set by SetEdited and never serialized; the code here does not clear it, so a caller has
		/// to reset it.
		/// </summary>
		[XmlIgnore]
		public bool Edited
		{
			get { return edited; }
			set { edited = value; }
		}





		/// <summary>
		/// Fixed tag that identifies this container type, for comparison against
		/// PreviewableScreenObject values.
		/// </summary>
		[XmlIgnore]
		public GigaTouchGlobal.PreviewableScreenObject ObjectType
		{
			get { return GigaTouchGlobal.PreviewableScreenObject.SelectionKeyboard; }
		}
		#endregion
		#region ###########################    Private    ##########################################################

		#region Attributes

		/// <summary>
		/// These initializers match the DefaultValue attributes, so attributes omitted from the XML
		/// leave the same values that the serializer skipped writing.
		/// </summary>
		private int id = -1;
		private string description = "";
		private int layout = default(int);
		private string visible = "true";
		private string gtVisible = "";
		private string gtVisibleDebug = "";
		private string enabled = "true";
		private string gtEnabled = "";

		#endregion

		#region Fields

		/// <summary>
		/// Every constructor sets this list, but the Content setter can still store null, which the
		/// loops here guard against.
		/// </summary>
		private List<XmlStateMachine_ScreenObject> content;
		/// <summary>
		/// Cache behind Buttons; it stays null until Buttons is first read with a non-null content.
		/// </summary>
		private System.Collections.Generic.List<XmlStateMachine_Button> buttons;
		private bool hasRssLabel;
		private bool hasBrand;
		private bool hasCategory;
		private bool hasBatteryPromo;
		private bool edited;

		#endregion
		#endregion
	}
	public partial class XmlStateMachine_ParameterKeyboardType
	{
		#region ###########################    Attributes    ######################################################

		[XmlAttribute("Id")]
		public int Id
		{
			get { return id; }
			set { id = value; }
		}
		[XmlAttribute("Description")]
		public string Description
		{
			get { return description; }
			set { description = value; }
		}
		[XmlAttribute("Layout")]
		public int Layout
		{
			get { return layout; }
			set { layout = value; }
		}
		[XmlAttribute("Visible")]
		[DefaultValue("true")]
		public string VisibleString
		{
			get { return visible; }
			set { visible = value; }
		}
		[XmlIgnore]
		public bool Visible
		{
			get { return visible.ToUpper() == "true".ToUpper(); }
			set { visible = value ? "true" : "false"; }
		}
		[XmlAttribute("GTVisible")]
		[DefaultValue("")]
		public string GTVisible
		{
			get { return gtVisible; }
			set { gtVisible = value; }
		}
		[XmlAttribute("GTVisibleDebug")]
		[DefaultValue("")]
		public string GTVisibleDebug
		{
			get { return gtVisibleDebug; }
			set { gtVisibleDebug = value; }
		}
		[XmlAttribute("Enabled")]
		[DefaultValue("true")]
		public string EnabledString
		{
			get { return enabled; }
			set { enabled = value; }
		}
		[XmlIgnore]
		public bool Enabled
		{
			get
			{
				if (gtEnabled != "")
				{
					return gtEnabled.ToUpper() == "true".ToUpper();
				}
				return enabled.ToUpper() == "true".ToUpper();
			}
			set { enabled = value ? "true" : "false"; }
		}
		[XmlAttribute("GTEnabled")]
		[DefaultValue("")]
		public string GTEnabled
		{
			get { return gtEnabled; }
			set { gtEnabled = value; }
		}
		#endregion

		#region ###########################    Fields    ##########################################################

		[XmlElement("Button", typeof(XmlStateMachine_Button))]
		public List<XmlStateMachine_ScreenObject> Content
		{
			get { return content; }
			set { content = value; }
		}
		/// <summary>
		/// Same lazy, type-filtered cache as the selection keyboard's Buttons.
		/// </summary>
		[XmlIgnore]
		public List<XmlStateMachine_Button> Buttons
		{
			get 
			{
				if (buttons == null)
				{
					System.Collections.Generic.List<XmlStateMachine_ScreenObject> tmpList = null;
					if (content != null)
					{
						tmpList = content.FindAll(delegate(XmlStateMachine_ScreenObject tmp)
						{
							return tmp.GetType() == typeof(XmlStateMachine_Button);
						});

					}
					if (tmpList != null)
					{
						buttons = (List<XmlStateMachine_Button>)GigaTouchGlobal.ToNonAnonymousList<XmlStateMachine_ScreenObject>(tmpList, typeof(XmlStateMachine_Button));
					}
				}
				return buttons;
			}
		}
		#endregion
		#region ###########################    Properties    ######################################################




		/// <summary>
		/// Unlike the selection keyboard, these queries walk Buttons, so children that are not
		/// buttons are never consulted, and buttons added to Content after the cache was built are
		/// missed.
		/// </summary>
		[XmlIgnore]
		public bool HasRssLabel
		{
			get
			{
				hasRssLabel = false;
				if (content != null)
				{
					foreach (XmlStateMachine_Button tmp in Buttons)
					{
						if (tmp.HasRssLabel)
						{
							hasRssLabel = true;
							break;
						}										
					}
				}
				return hasRssLabel;
			}
		}
		[XmlIgnore]
		public bool HasBrand
		{
			get
			{
				hasBrand = false;
				if (content != null)
				{
					foreach (XmlStateMachine_Button tmp in Buttons)
					{
						if (tmp.HasBrand)
						{
							hasBrand = true;
							break;
						}
					}
				}
				return hasBrand;
			}
		}

		[XmlIgnore]
		public bool HasCategory
		{
			get
			{
				hasCategory = false;
				if (content != null)
				{
					foreach (XmlStateMachine_Button tmp in Buttons)
					{
						if (tmp.HasCategory)
						{
							hasCategory = true;
							break;
						}										
					}						
				}
				return hasCategory;
			}
		}
		/// <summary>
		/// Shares hasCategory with HasCategory; the last call made decides the stored value.
		/// </summary>
		public bool HasCategoryInPage(int pPageId)
		{
			hasCategory = false;
			if (content != null)
			{
				foreach (XmlStateMachine_Button tmp in Buttons)
				{
					if (tmp.HasCategoryInPage(pPageId))
					{
						hasCategory = true;
						break;
					}
				}
			}
			return hasCategory;
		}

		[XmlIgnore]
		public bool HasBatteryPromo
		{
			get
			{
				hasBatteryPromo = false;
				if (content != null)
				{
					foreach (XmlStateMachine_Button tmp in Buttons)
					{
						if (tmp.HasBatteryPromo)
						{
							hasBatteryPromo = true;
							break;
						}
					}
				}
				return hasBatteryPromo;
			}
		}
		/// <summary>
		/// Shares hasBatteryPromo with HasBatteryPromo, as in the selection keyboard.
		/// </summary>
		public bool HasBatteryPromoInPage(int pPageId)
		{
			hasBatteryPromo = false;
			if (content != null)
			{
				foreach (XmlStateMachine_Button tmp in Buttons)
				{
					if (tmp.HasBatteryPromoInPage(pPageId))
					{
						hasBatteryPromo = true;
						break;
					}
				}
			}
			return hasBatteryPromo;
		}
		[XmlIgnore]
		public bool Edited
		{
			get { return edited; }
			set { edited = value; }
		}





		/// <summary>
		/// Tags this container as a parameter keyboard, for comparison against
		/// PreviewableScreenObject values.
		/// </summary>
		[XmlIgnore]
		public GigaTouchGlobal.PreviewableScreenObject ObjectType
		{
			get { return GigaTouchGlobal.PreviewableScreenObject.ParameterKeyboard; }
		}
		#endregion
		#region ###########################    Private    ##########################################################

		#region Attributes

		/// <summary>
		/// Same defaults as the selection keyboard, matching the DefaultValue attributes above.
		/// </summary>
		private int id = -1;
		private string description = "";
		private int layout = default(int);
		private string visible = "true";
		private string gtVisible = "";
		private string gtVisibleDebug = "";
		private string enabled = "true";
		private string gtEnabled = "";

		#endregion

		#region Fields

		private List<XmlStateMachine_ScreenObject> content;
		private System.Collections.Generic.List<XmlStateMachine_Button> buttons;
		private bool hasRssLabel;
		private bool hasBrand;
		private bool hasCategory;
		private bool hasBatteryPromo;
		private bool edited;

		#endregion
		#endregion
	}
}
