/*
 * Models one case of a sub-screen: an Id, a case number and a mixed list of screen objects that
 * XmlSerializer reads and writes through the Content property. Typed views such as Buttons or
 * Labels are filtered out of that list on first read and cached in fields until the matching
 * Recreate flag is set. InitIndexes stores on each item whose direct base type is
 * XmlStateMachine_ScreenObject its position in the list, reading the typed views to do so.
 * SetEdited later uses those positions to write an edited typed instance back into the same slot.
 * The Has... members rescan the list on every call, and GetContent flattens it into the objects to
 * show, expanding keyboards and containers through their type collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion
{
  /// <summary>
  /// Every typed view and every Has... result is derived from the content field; besides Id and
  /// Case, the content children are what the XML form of a case carries.
  /// </summary>
  public class XmlStateMachine_SubScreenCase
  {
    #region Variables

    /// <summary>
    /// Defaults to -1 here, and every constructor assigns it again; the parameterless and null-copy
    /// paths store -1.
    /// </summary>
    private int id = -1;
    private int screenCase = -1;
    /// <summary>
    /// Holds items of several element classes in XML document order. The typed lists below are
    /// built from it by filtering, and InitIndexes and SetEdited address it by position.
    /// </summary>
    private List<object> content;
    /// <summary>
    /// Cached typed view of content. It stays null while content is null, and it is rebuilt only
    /// when it is null or when recreateButtons is true.
    /// </summary>
    private List<XmlStateMachine_Button> buttons;
    /// <summary>
    /// Set only through RecreateButtons. Nothing in this class clears it, so while it is true the
    /// Buttons getter refilters content on every read.
    /// </summary>
    private bool recreateButtons;
    /// <summary>
    /// Each remaining list and flag pair follows the same rule as buttons and recreateButtons, for
    /// its own element class.
    /// </summary>
    private List<XmlStateMachine_Label> labels;
    private bool recreateLabels;
    private List<XmlStateMachine_DateTime> datetimes;
    private bool recreateDateTimes;
    private List<XmlStateMachine_LabelChar> labelchars;
    private bool recreateLabelChars;
    private List<XmlStateMachine_PictureBox> pictureBoxes;
    private bool recreatePictureBoxes;
    private List<XmlStateMachine_QRCodeBox> qrCodeBoxes;
    private bool recreateQRCodeBoxes;
    private List<XmlStateMachine_AnimationBox> animationBoxes;
    private bool recreateAnimationBoxes;
    private List<XmlStateMachine_Slider> sliders;
    private bool recreateSliders;
    private List<XmlStateMachine_ProgressBar> progressbars;
    private bool recreateProgressBars;
    private List<XmlStateMachine_InputBox> inputBoxes;
    private bool recreateInputBoxes;
    private List<XmlStateMachine_SelectionKeyboard> selectionKeyboards;
    private bool recreateSelectionKeyboards;
    private List<XmlStateMachine_ParameterKeyboard> parameterKeyboards;
    private bool recreateParameterKeyboards;
    private List<XmlStateMachine_Container> containers;
    private bool recreateContainers;

    /// <summary>
    /// Scratch results of the Has... members. Each call resets its field to false and rescans, so
    /// these fields never act as a cache. HasCategory and HasCategoryInPage share one field, as do
    /// HasBatteryPromo and HasBatteryPromoInPage.
    /// </summary>
    private bool hasRssLabel;
    private bool hasBrand;
    private bool hasCategory;
    private bool hasBatteryPromo;
    
    #endregion

    #region Properties

    /// <summary>
    /// Written as the Id attribute of the case element. SetEdited compares the Ids of child items,
    /// not this one.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("Id")]
    public int Id
    {
      get { return id; }
      set { id = value; }
    }

    /// <summary>
    /// Written as the Case attribute. GetContent stamps this value as ReadCase on every object it
    /// returns.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("Case")]
    public int ScreenCase
    {
      get { return screenCase; }
      set { screenCase = value; }
    }

    /// This property exists because the property Content need to be able to handle quite different content types : Buttons, Labels, 
    /// that's why it should be based on object type, but then I am not sure that serialization will work well, 
    /// so I need here an intermediate property to handle the serialization
    /// Special XmlElement : (XmlElement(“Blah”, typeof(FooObject))), where multiple occurrences of the typeof can be added in the same attribute. 
    [System.Xml.Serialization.XmlElement("Button", typeof(XmlStateMachine_Button))]
    [System.Xml.Serialization.XmlElement("Label", typeof(XmlStateMachine_Label))]
    [System.Xml.Serialization.XmlElement("DateTime", typeof(XmlStateMachine_DateTime))]
    [System.Xml.Serialization.XmlElement("PictureBox", typeof(XmlStateMachine_PictureBox))]
    [System.Xml.Serialization.XmlElement("QRCodeBox", typeof(XmlStateMachine_QRCodeBox))]
    [System.Xml.Serialization.XmlElement("AnimationBox", typeof(XmlStateMachine_AnimationBox))]
    [System.Xml.Serialization.XmlElement("Slider", typeof(XmlStateMachine_Slider))]
    [System.Xml.Serialization.XmlElement("ProgressBar", typeof(XmlStateMachine_ProgressBar))]
    [System.Xml.Serialization.XmlElement("InputBox", typeof(XmlStateMachine_InputBox))]
    [System.Xml.Serialization.XmlElement("SelectionKeyboard", typeof(XmlStateMachine_SelectionKeyboard))]
    [System.Xml.Serialization.XmlElement("ParameterKeyboard", typeof(XmlStateMachine_ParameterKeyboard))]
    [System.Xml.Serialization.XmlElement("Container", typeof(XmlStateMachine_Container))]
    public List<object> Content
    {
      // Each XmlElement attribute above maps a child tag to a class, so a sequence such as Label,
      // Button, Label is read into this one list in that order. That order matters because
      // InitIndexes and SetEdited work with positions in this list.
      get { return content; }
      // Replacing the list does not reset the cached typed views. A view built from the old list
      // is kept until it is null or its Recreate flag is set.
      set { content = value; }
    }

    [System.Xml.Serialization.XmlIgnore]
    public List<XmlStateMachine_Button> Buttons
    {
      // Filters content by exact runtime type, so a subclass of XmlStateMachine_Button is left
      // out. FindAll keeps content order, which InitIndexes relies on when it pairs the n-th
      // button in content with entry n here. Example: content [Label, A, B], where A and B are
      // buttons, gives [A, B] on the first read. Later reads return that cached list even if
      // content changes, unless RecreateButtons is true.
      get
      {
        List<object> l_tmp = null;
        if ((buttons == null) || recreateButtons)
        {
          // When content is null the cache is left as it was, so a view that was never built stays
          // null.
          if (content != null)
          {
            l_tmp = content.FindAll(tmp => tmp.GetType() == typeof(XmlStateMachine_Button));
          }
          // ToNonAnonymousList returns a general result that is cast to the typed list here; a
          // direct cast of any other runtime type throws InvalidCastException.
          if (l_tmp != null) buttons = (List<XmlStateMachine_Button>)GigaTouchGlobal.ToNonAnonymousList(l_tmp, typeof(XmlStateMachine_Button));
        }
        return buttons;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public List<XmlStateMachine_Label> Labels
    {
      // Same lazy rule as Buttons, for items whose exact type is XmlStateMachine_Label.
      // InitIndexes and SetEdited both depend on this view.
      get
      {
        List<object> l_tmp = null;
        if ((labels == null) || recreateLabels)
        {
          if (content != null)
          {
            l_tmp = content.FindAll(tmp => tmp.GetType() == typeof(XmlStateMachine_Label));
          }
          if (l_tmp != null) labels = (List<XmlStateMachine_Label>)GigaTouchGlobal.ToNonAnonymousList(l_tmp, typeof(XmlStateMachine_Label));
        }
        return labels;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public List<XmlStateMachine_DateTime> DateTimes
    {
      // Same lazy rule as Buttons, for items whose exact type is XmlStateMachine_DateTime.
      get
      {
        List<object> l_tmp = null;
        if ((datetimes == null) || recreateDateTimes)
        {
          if (content != null)
          {
            l_tmp = content.FindAll(tmp => tmp.GetType() == typeof(XmlStateMachine_DateTime));
          }
          if (l_tmp != null) datetimes = (List<XmlStateMachine_DateTime>)GigaTouchGlobal.ToNonAnonymousList(l_tmp, typeof(XmlStateMachine_DateTime));
        }
        return datetimes;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public List<XmlStateMachine_LabelChar> LabelChars
    {
      // Same lazy rule as Buttons, for items whose exact type is XmlStateMachine_LabelChar.
      get
      {
        List<object> l_tmp = null;
        if ((labelchars == null) || recreateLabelChars)
        {
          if (content != null)
          {
            l_tmp = content.FindAll(tmp => tmp.GetType() == typeof(XmlStateMachine_LabelChar));
          }
          if (l_tmp != null) labelchars = (List<XmlStateMachine_LabelChar>)GigaTouchGlobal.ToNonAnonymousList(l_tmp, typeof(XmlStateMachine_LabelChar));
        }
        return labelchars;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public List<XmlStateMachine_PictureBox> PictureBoxes
    {
      // Same lazy rule as Buttons, for items whose exact type is XmlStateMachine_PictureBox.
      get
      {
        List<object> l_tmp = null;
        if ((pictureBoxes == null) || recreatePictureBoxes)
        {
          if (content != null)
          {
            l_tmp = content.FindAll(tmp => tmp.GetType() == typeof(XmlStateMachine_PictureBox));
          }
          if (l_tmp != null) pictureBoxes = (List<XmlStateMachine_PictureBox>)GigaTouchGlobal.ToNonAnonymousList(l_tmp, typeof(XmlStateMachine_PictureBox));
        }
        return pictureBoxes;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public List<XmlStateMachine_QRCodeBox> QRCodeBoxes
    {
      // Same lazy rule as Buttons, for items whose exact type is XmlStateMachine_QRCodeBox.
      get
      {
        List<object> l_tmp = null;
        if ((qrCodeBoxes == null) || recreateQRCodeBoxes)
        {
          if (content != null)
          {
            l_tmp = content.FindAll(tmp => tmp.GetType() == typeof(XmlStateMachine_QRCodeBox));
          }
          if (l_tmp != null) qrCodeBoxes = (List<XmlStateMachine_QRCodeBox>)GigaTouchGlobal.ToNonAnonymousList(l_tmp, typeof(XmlStateMachine_QRCodeBox));
        }
        return qrCodeBoxes;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public List<XmlStateMachine_AnimationBox> AnimationBoxes
    {
      // Same lazy rule as Buttons, for items whose exact type is XmlStateMachine_AnimationBox.
      get
      {
        List<object> l_tmp = null;
        if ((animationBoxes == null) || recreateAnimationBoxes)
        {
          if (content != null)
          {
            l_tmp = content.FindAll(tmp => tmp.GetType() == typeof(XmlStateMachine_AnimationBox));
          }
          if (l_tmp != null) animationBoxes = (List<XmlStateMachine_AnimationBox>)GigaTouchGlobal.ToNonAnonymousList(l_tmp, typeof(XmlStateMachine_AnimationBox));
        }
        return animationBoxes;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public List<XmlStateMachine_Slider> Sliders
    {
      // Same lazy rule as Buttons, for items whose exact type is XmlStateMachine_Slider.
      get
      {
        List<object> l_tmp = null;
        if ((sliders == null) || recreateSliders)
        {
          if (content != null)
          {
            l_tmp = content.FindAll(tmp => tmp.GetType() == typeof(XmlStateMachine_Slider));
          }
          if (l_tmp != null) sliders = (List<XmlStateMachine_Slider>)GigaTouchGlobal.ToNonAnonymousList(l_tmp, typeof(XmlStateMachine_Slider));
        }
        return sliders;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public List<XmlStateMachine_ProgressBar> ProgressBars
    {
      // Same lazy rule as Buttons, for items whose exact type is XmlStateMachine_ProgressBar.
      get
      {
        List<object> l_tmp = null;
        if ((progressbars == null) || recreateProgressBars)
        {
          if (content != null)
          {
            l_tmp = content.FindAll(tmp => tmp.GetType() == typeof(XmlStateMachine_ProgressBar));
          }
          if (l_tmp != null) progressbars = (List<XmlStateMachine_ProgressBar>)GigaTouchGlobal.ToNonAnonymousList(l_tmp, typeof(XmlStateMachine_ProgressBar));
        }
        return progressbars;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public List<XmlStateMachine_InputBox> InputBoxes
    {
      // Same lazy rule as Buttons, for items whose exact type is XmlStateMachine_InputBox.
      get
      {
        List<object> l_tmp = null;
        if ((inputBoxes == null) || recreateInputBoxes)
        {
          if (content != null)
          {
            l_tmp = content.FindAll(tmp => tmp.GetType() == typeof(XmlStateMachine_InputBox));
          }
          if (l_tmp != null) inputBoxes = (List<XmlStateMachine_InputBox>)GigaTouchGlobal.ToNonAnonymousList(l_tmp, typeof(XmlStateMachine_InputBox));
        }
        return inputBoxes;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public List<XmlStateMachine_SelectionKeyboard> SelectionKeyboards
    {
      // Same lazy rule as Buttons, for selection keyboard entries. GetContent does not use this
      // view; it reads content directly.
      get
      {
        List<object> l_tmp = null;
        if ((selectionKeyboards == null) || recreateSelectionKeyboards)
        {
          if (content != null)
          {
            l_tmp = content.FindAll(tmp => tmp.GetType() == typeof(XmlStateMachine_SelectionKeyboard));
          }
          if (l_tmp != null) selectionKeyboards = (List<XmlStateMachine_SelectionKeyboard>)GigaTouchGlobal.ToNonAnonymousList(l_tmp, typeof(XmlStateMachine_SelectionKeyboard));
        }
        return selectionKeyboards;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public List<XmlStateMachine_ParameterKeyboard> ParameterKeyboards
    {
      // Same lazy rule as Buttons, for parameter keyboard entries.
      get
      {
        List<object> l_tmp = null;
        if ((parameterKeyboards == null) || recreateParameterKeyboards)
        {
          if (content != null)
          {
            l_tmp = content.FindAll(tmp => tmp.GetType() == typeof(XmlStateMachine_ParameterKeyboard));
          }
          if (l_tmp != null) parameterKeyboards = (List<XmlStateMachine_ParameterKeyboard>)GigaTouchGlobal.ToNonAnonymousList(l_tmp, typeof(XmlStateMachine_ParameterKeyboard));
        }
        return parameterKeyboards;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public List<XmlStateMachine_Container> Containers
    {
      // Same lazy rule as Buttons, for container entries.
      get
      {
        List<object> l_tmp = null;
        if ((containers == null) || recreateContainers)
        {
          if (content != null)
          {
            l_tmp = content.FindAll(tmp => tmp.GetType() == typeof(XmlStateMachine_Container));
          }
          if (l_tmp != null) containers = (List<XmlStateMachine_Container>)GigaTouchGlobal.ToNonAnonymousList(l_tmp, typeof(XmlStateMachine_Container));
        }
        return containers;
      }
    }

    /// <summary>
    /// True when a Label with IsRssFeed set, or a Button whose HasRssLabel is true, sits directly
    /// in content. Other item kinds are not inspected, and the scan stops at the first hit.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public bool HasRssLabel
    {
      get
      {
        // Reset before each scan, so a null or empty content yields false whatever an earlier call
        // found.
        this.hasRssLabel = false;
        if (content != null)
        {
          foreach (var subObject in this.content)
          {
            if (subObject.GetType() == typeof(XmlStateMachine_Label))
            {
              if (((XmlStateMachine_Label)subObject).IsRssFeed)
              {
                this.hasRssLabel = true;
                break;
              }
            }
            else if (subObject.GetType() == typeof(XmlStateMachine_Button))
            {
              if (((XmlStateMachine_Button)subObject).HasRssLabel)
              {
                this.hasRssLabel = true;
                break;
              }
            }
          }
        }
        return this.hasRssLabel;
      }
    }

    /// <summary>
    /// True when a PictureBox or a Button directly in content reports HasBrand. Other kinds are not
    /// asked, and the result is recomputed on every read.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public bool HasBrand
    {
      get
      {
        this.hasBrand = false;
        if (content != null)
        {
          foreach (var subObject in this.content)
          {
            if (subObject.GetType() == typeof(XmlStateMachine_PictureBox))
            {
              if (((XmlStateMachine_PictureBox)subObject).HasBrand)
              {
                this.hasBrand = true;
                break;
              }
            }
            else if (subObject.GetType() == typeof(XmlStateMachine_Button))
            {
              if (((XmlStateMachine_Button)subObject).HasBrand)
              {
                this.hasBrand = true;
                break;
              }
            }
          }
        }
        return this.hasBrand;
      }
    }

    /// <summary>
    /// Asks seven kinds: Label, PictureBox, Button, ProgressBar, Slider, DateTime and AnimationBox.
    /// QR code boxes, label chars, input boxes, keyboards and containers in content are skipped. As
    /// a read-only property it is not written to XML, despite lacking XmlIgnore.
    /// </summary>
    public bool HasCategory 
    {
      get
      {
        // Reset first, so the answer reflects only the current content; stops at the first item
        // that reports a category.
        this.hasCategory = false;
        if (content != null)
        {
          foreach (var subObject in this.content)
          {
            if (subObject.GetType() == typeof(XmlStateMachine_Label))
            {
              if (((XmlStateMachine_Label)subObject).HasCategory)
              {
                this.hasCategory = true;
                break;
              }
            }
            else if (subObject.GetType() == typeof(XmlStateMachine_PictureBox))
            {
              if (((XmlStateMachine_PictureBox)subObject).HasCategory)
              {
                this.hasCategory = true;
                break;
              }
            }
            else if (subObject.GetType() == typeof(XmlStateMachine_Button))
            {
              if (((XmlStateMachine_Button)subObject).HasCategory)
              {
                this.hasCategory = true;
                break;
              }
            }
            else if (subObject.GetType() == typeof(XmlStateMachine_ProgressBar))
            {
              if (((XmlStateMachine_ProgressBar)subObject).HasCategory)
              {
                this.hasCategory = true;
                break;
              }
            }
            else if (subObject.GetType() == typeof(XmlStateMachine_Slider))
            {
              if (((XmlStateMachine_Slider)subObject).HasCategory)
              {
                this.hasCategory = true;
                break;
              }
            }
            else if (subObject.GetType() == typeof(XmlStateMachine_DateTime))
            {
              if (((XmlStateMachine_DateTime)subObject).HasCategory)
              {
                this.hasCategory = true;
                break;
              }
            }
            else if (subObject.GetType() == typeof(XmlStateMachine_AnimationBox))
            {
              if (((XmlStateMachine_AnimationBox)subObject).HasCategory)
              {
                this.hasCategory = true;
                break;
              }
            }
          }
        }
        return this.hasCategory;
      }
    }

    /// <summary>
    /// Same seven kinds as HasCategory, each asked about pPageId through its own HasCategoryInPage.
    /// The result overwrites the field that HasCategory also uses.
    /// </summary>
    public bool HasCategoryInPage(int pPageId)
    {
      this.hasCategory = false;
      if (content != null)
      {
        foreach (var subObject in this.content)
        {
          if (subObject.GetType() == typeof(XmlStateMachine_Label))
          {
            if (((XmlStateMachine_Label)subObject).HasCategoryInPage(pPageId))
            {
              this.hasCategory = true;
              break;
            }
          }
          else if (subObject.GetType() == typeof(XmlStateMachine_PictureBox))
          {
            if (((XmlStateMachine_PictureBox)subObject).HasCategoryInPage(pPageId))
            {
              this.hasCategory = true;
              break;
            }
          }
          else if (subObject.GetType() == typeof(XmlStateMachine_Button))
          {
            if (((XmlStateMachine_Button)subObject).HasCategoryInPage(pPageId))
            {
              this.hasCategory = true;
              break;
            }
          }
          else if (subObject.GetType() == typeof(XmlStateMachine_ProgressBar))
          {
            if (((XmlStateMachine_ProgressBar)subObject).HasCategoryInPage(pPageId))
            {
              this.hasCategory = true;
              break;
            }
          }
          else if (subObject.GetType() == typeof(XmlStateMachine_Slider))
          {
            if (((XmlStateMachine_Slider)subObject).HasCategoryInPage(pPageId))
            {
              this.hasCategory = true;
              break;
            }
          }
          else if (subObject.GetType() == typeof(XmlStateMachine_DateTime))
          {
            if (((XmlStateMachine_DateTime)subObject).HasCategoryInPage(pPageId))
            {
              this.hasCategory = true;
              break;
            }
          }
          else if (subObject.GetType() == typeof(XmlStateMachine_AnimationBox))
          {
            if (((XmlStateMachine_AnimationBox)subObject).HasCategoryInPage(pPageId))
            {
              this.hasCategory = true;
              break;
            }
          }
        }
      }
      return this.hasCategory;
    }

    /// <summary>
    /// Same seven kinds and scan order as HasCategory, asking each for HasBatteryPromo. It is
    /// rescanned on each read and yields false for null content.
    /// </summary>
    public bool HasBatteryPromo 
    {
      get
      {
        this.hasBatteryPromo = false;
        if (content != null)
        {
          foreach (var subObject in this.content)
          {
            if (subObject.GetType() == typeof(XmlStateMachine_Label))
            {
              if (((XmlStateMachine_Label)subObject).HasBatteryPromo)
              {
                this.hasBatteryPromo = true;
                break;
              }
            }
            else if (subObject.GetType() == typeof(XmlStateMachine_PictureBox))
            {
              if (((XmlStateMachine_PictureBox)subObject).HasBatteryPromo)
              {
                this.hasBatteryPromo = true;
                break;
              }
            }
            else if (subObject.GetType() == typeof(XmlStateMachine_Button))
            {
              if (((XmlStateMachine_Button)subObject).HasBatteryPromo)
              {
                this.hasBatteryPromo = true;
                break;
              }
            }
            else if (subObject.GetType() == typeof(XmlStateMachine_ProgressBar))
            {
              if (((XmlStateMachine_ProgressBar)subObject).HasBatteryPromo)
              {
                this.hasBatteryPromo = true;
                break;
              }
            }
            else if (subObject.GetType() == typeof(XmlStateMachine_Slider))
            {
              if (((XmlStateMachine_Slider)subObject).HasBatteryPromo)
              {
                this.hasBatteryPromo = true;
                break;
              }
            }
            else if (subObject.GetType() == typeof(XmlStateMachine_DateTime))
            {
              if (((XmlStateMachine_DateTime)subObject).HasBatteryPromo)
              {
                this.hasBatteryPromo = true;
                break;
              }
            }
            else if (subObject.GetType() == typeof(XmlStateMachine_AnimationBox))
            {
              if (((XmlStateMachine_AnimationBox)subObject).HasBatteryPromo)
              {
                this.hasBatteryPromo = true;
                break;
              }
            }
          }
        }
        return this.hasBatteryPromo;
      }
    }

    /// <summary>
    /// Page-specific form of HasBatteryPromo, passing pPageId to each of the seven kinds. It shares
    /// the hasBatteryPromo field with the property.
    /// </summary>
    public bool HasBatteryPromoInPage(int pPageId)
    {
      this.hasBatteryPromo = false;
      if (content != null)
      {
        foreach (var subObject in this.content)
        {
          if (subObject.GetType() == typeof(XmlStateMachine_Label))
          {
            if (((XmlStateMachine_Label)subObject).HasBatteryPromoInPage(pPageId))
            {
              this.hasBatteryPromo = true;
              break;
            }
          }
          else if (subObject.GetType() == typeof(XmlStateMachine_PictureBox))
          {
            if (((XmlStateMachine_PictureBox)subObject).HasBatteryPromoInPage(pPageId))
            {
              this.hasBatteryPromo = true;
              break;
            }
          }
          else if (subObject.GetType() == typeof(XmlStateMachine_Button))
          {
            if (((XmlStateMachine_Button)subObject).HasBatteryPromoInPage(pPageId))
            {
              this.hasBatteryPromo = true;
              break;
            }
          }
          else if (subObject.GetType() == typeof(XmlStateMachine_ProgressBar))
          {
            if (((XmlStateMachine_ProgressBar)subObject).HasBatteryPromoInPage(pPageId))
            {
              this.hasBatteryPromo = true;
              break;
            }
          }
          else if (subObject.GetType() == typeof(XmlStateMachine_Slider))
          {
            if (((XmlStateMachine_Slider)subObject).HasBatteryPromoInPage(pPageId))
            {
              this.hasBatteryPromo = true;
              break;
            }
          }
          else if (subObject.GetType() == typeof(XmlStateMachine_DateTime))
          {
            if (((XmlStateMachine_DateTime)subObject).HasBatteryPromoInPage(pPageId))
            {
              this.hasBatteryPromo = true;
              break;
            }
          }
          else if (subObject.GetType() == typeof(XmlStateMachine_AnimationBox))
          {
            if (((XmlStateMachine_AnimationBox)subObject).HasBatteryPromoInPage(pPageId))
            {
              this.hasBatteryPromo = true;
              break;
            }
          }
        }
      }
      return this.hasBatteryPromo;
    }

    #endregion

    #region Non serializable properties

    /// <summary>
    /// Setting this true makes Buttons refilter content on every read until it is set back to
    /// false. SetEdited reads the buttons field directly, so it sees only a view already built by a
    /// read of Buttons.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public bool RecreateButtons
    {
      get
      {
        return recreateButtons;
      }
      set
      {
        recreateButtons = value;
      }
    }

    /// <summary>
    /// Same contract as RecreateButtons, governing only Labels.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public bool RecreateLabels
    {
      get
      {
        return recreateLabels;
      }
      set
      {
        recreateLabels = value;
      }
    }

    /// <summary>
    /// This and the following Recreate properties each govern only their own typed view, with the
    /// same rebuild rule.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public bool RecreateDateTimes
    {
      get
      {
        return recreateDateTimes;
      }
      set
      {
        recreateDateTimes = value;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool RecreateLabelChars
    {
      get
      {
        return recreateLabelChars;
      }
      set
      {
        recreateLabelChars = value;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool RecreatePictureBoxes
    {
      get
      {
        return recreatePictureBoxes;
      }
      set
      {
        recreatePictureBoxes = value;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool RecreateQRCodeBoxes
    {
      get
      {
        return recreateQRCodeBoxes;
      }
      set
      {
        recreateQRCodeBoxes = value;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool RecreateAnimationBoxes
    {
      get
      {
        return recreateAnimationBoxes;
      }
      set
      {
        recreateAnimationBoxes = value;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool RecreateSliders
    {
      get
      {
        return recreateSliders;
      }
      set
      {
        recreateSliders = value;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool RecreateProgressBars
    {
      get
      {
        return recreateProgressBars;
      }
      set
      {
        recreateProgressBars = value;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool RecreateInputBoxes
    {
      get
      {
        return recreateInputBoxes;
      }
      set
      {
        recreateInputBoxes = value;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool RecreateSelectionKeyboards
    {
      get
      {
        return recreateSelectionKeyboards;
      }
      set
      {
        recreateSelectionKeyboards = value;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool RecreateParameterKeyboards
    {
      get
      {
        return recreateParameterKeyboards;
      }
      set
      {
        recreateParameterKeyboards = value;
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool RecreateContainers
    {
      get
      {
        return recreateContainers;
      }
      set
      {
        recreateContainers = value;
      }
    }
    #endregion

    #region Constructors
    
    /// <summary>
    /// Parameterless form that XmlSerializer needs. It starts with -1 for both numbers and a
    /// non-null empty list, which deserialized children are then added to.
    /// </summary>
    public XmlStateMachine_SubScreenCase()
    {
      Init_StateMachine_SubScreenCase(-1, -1, null);
    }

    /// <summary>
    /// The second argument is stored as the case number (ScreenCase), and content starts empty.
    /// </summary>
    public XmlStateMachine_SubScreenCase(int pId, int pBackgroundId)
    {
      Init_StateMachine_SubScreenCase(pId, pBackgroundId, null);
    }

    /// <summary>
    /// A non-null pContent is used as given, so the caller's list becomes this case's content and
    /// later changes to it are seen here.
    /// </summary>
    public XmlStateMachine_SubScreenCase(int pId, int pCaseId, List<object> pContent)
    {
      Init_StateMachine_SubScreenCase(pId, pCaseId, pContent);
    }

    /// <summary>
    /// This is the only path that replaces a null list with an empty one. Content can still be set
    /// to null later, which is why the other members check for it.
    /// </summary>
    private void Init_StateMachine_SubScreenCase(int pId, int pCaseId, List<object> pContent)
    {
      id = pId;
      screenCase = pCaseId;
      if (pContent == null)
      {
        content = new List<object>();
      }
      else
      {
        content = pContent;
      }
    }
 
    /// <summary>
    /// Copies Id and case and takes over the source's list reference, so both instances share one
    /// content list and each sees the other's changes to it. The cached typed views start null and
    /// are rebuilt from that list. A null source gives the same state as the parameterless
    /// constructor.
    /// </summary>
    public XmlStateMachine_SubScreenCase(XmlStateMachine_SubScreenCase pCopy)
    {
      if (pCopy != null)
      {
        this.id = pCopy.Id;
        this.screenCase = pCopy.ScreenCase;
        this.content = pCopy.Content;
      }
      else
      {
        Init_StateMachine_SubScreenCase(-1, -1, null);
      }
    }

    #endregion

    #region Other functions

    /// <summary>
    /// Same text as ToString(0).
    /// </summary>
    public override string ToString()
    {
      return ToString(0);
    }

    /// <summary>
    /// Builds a header with the Id and case, then one line per item, nesting screen objects one tab
    /// level deeper. Example: Id 3, case 1 and no content at level 0 give a newline, the AddTab(0)
    /// prefix, "SubScreenCase: Id=3", a tab, "Case=1" and a final newline.
    /// </summary>
    public string ToString(int tabLevel)
    { 
      string l_tmp = "";
      l_tmp = Environment.NewLine + StringManager.AddTab(tabLevel) + "SubScreenCase: Id=" + id.ToString() 
                                  + "\tCase=" + screenCase.ToString();
      if ((content != null) && (content.Count > 0))
      {
        foreach (var obj in content)
        {
          // The BaseType test matches only classes deriving directly from
          // XmlStateMachine_ScreenObject. Any other item, including a deeper subclass, falls back
          // to its own ToString without indentation.
          if (obj.GetType().BaseType == typeof(XmlStateMachine_ScreenObject))
          {
            l_tmp += Environment.NewLine + ((XmlStateMachine_ScreenObject)obj).ToString(tabLevel + 1);
          }
          else
          {
            l_tmp += Environment.NewLine + obj.ToString();
          }
        }
      }
      // Ends with a newline, so text appended after this result starts on a fresh line.
      l_tmp += Environment.NewLine;
      return l_tmp;
    }

    /// <summary>
    /// Flattens content into the screen objects to display for this case. Direct screen objects are
    /// filtered by visibility, while selection keyboards, parameter keyboards and containers are
    /// replaced by the objects their type collections produce for their Layout. Each returned
    /// object has ReadCase set to this case's number.
    /// </summary>
    public List<XmlStateMachine_ScreenObject> GetContent(bool pOnlyVisibleContent
      , bool pXPathBasedVisiblesAreTrue
      , ScreenVariables pVariables
      , XmlStateMachine_SelectionKeyboardTypes pSelectionKeyboards
      , XmlStateMachine_ParameterKeyboardTypes pParameterKeyboards
      , XmlStateMachine_ContainerTypes pContainers)
    {
      // Stays null when content is null, so in that case callers get null rather than an empty
      // list.
      List<XmlStateMachine_ScreenObject> l_tmp = null;
      List<XmlStateMachine_ScreenObject> l_nested = null;
      try
      {
        if (content != null)
        {
          l_tmp = new List<XmlStateMachine_ScreenObject>();
          foreach (object obj in content)
          {
            // Only classes whose direct base is XmlStateMachine_ScreenObject take this branch; the
            // keyboard and container branches below are reached only by items that fail this test.
            if (obj.GetType().BaseType == typeof(XmlStateMachine_ScreenObject))
            {
              // An item is kept when filtering is off, when it is visible for pVariables, or when
              // it is XPath-based visible and pXPathBasedVisiblesAreTrue is set. Example: with
              // filtering on, an object whose IsVisible is false but whose IsXPathBasedVisible is
              // true is kept only if the second flag is true. The object itself is changed:
              // ReadCase is set before it is added.
              if (!pOnlyVisibleContent
                || ((XmlStateMachine_ScreenObject)obj).IsVisible(pVariables)
                || ((((XmlStateMachine_ScreenObject)obj).IsXPathBasedVisible()) && pXPathBasedVisiblesAreTrue))
              {
                ((XmlStateMachine_ScreenObject)obj).ReadCase = screenCase;
                l_tmp.Add((XmlStateMachine_ScreenObject)obj);
              }
            }
            else if (obj.GetType() == typeof(XmlStateMachine_SelectionKeyboard))
            {
              // Expanded only when the keyboard is visible for pVariables, whatever
              // pOnlyVisibleContent says, and only when a type collection was supplied; otherwise
              // it adds nothing.
              if (((XmlStateMachine_SelectionKeyboard)obj).IsVisible(pVariables) && (pSelectionKeyboards != null) )
              {
                // The nested call gets the same filtering flags and false as its fourth argument.
                // Its results take this case's number and are appended in order, so they fill the
                // keyboard's place in the output.
                l_nested = pSelectionKeyboards.GetContent(((XmlStateMachine_SelectionKeyboard)obj).Layout, pOnlyVisibleContent, pXPathBasedVisiblesAreTrue, false, pVariables);
                if (l_nested != null)
                {
                  foreach (XmlStateMachine_ScreenObject tmp in l_nested)
                  {
                    tmp.ReadCase = screenCase;
                    l_tmp.Add(tmp);
                  }
                }
              }
            }
            else if (obj.GetType() == typeof(XmlStateMachine_ParameterKeyboard))
            {
              // Same expansion as the selection keyboard branch, through the parameter keyboard
              // type collection and this entry's Layout.
              if (((XmlStateMachine_ParameterKeyboard)obj).IsVisible(pVariables) && (pParameterKeyboards != null) )
              {
                l_nested = pParameterKeyboards.GetContent(((XmlStateMachine_ParameterKeyboard)obj).Layout, pOnlyVisibleContent, pXPathBasedVisiblesAreTrue, false, pVariables);
                if (l_nested != null)
                {
                  foreach (XmlStateMachine_ScreenObject tmp in l_nested)
                  {
                    tmp.ReadCase = screenCase;
                    l_tmp.Add(tmp);
                  }
                }
              }
            }
            else if (obj.GetType() == typeof(XmlStateMachine_Container))
            {
              // Same expansion for containers: it needs a visible container and a non-null
              // pContainers, and it gives the nested objects this case's number.
              if (((XmlStateMachine_Container)obj).IsVisible(pVariables) && (pContainers != null))
              {
                l_nested = pContainers.GetContent(((XmlStateMachine_Container)obj).Layout, pOnlyVisibleContent, pXPathBasedVisiblesAreTrue, false, pVariables);
                if (l_nested != null)
                {
                  foreach (XmlStateMachine_ScreenObject tmp in l_nested)
                  {
                    tmp.ReadCase = screenCase;
                    l_tmp.Add(tmp);
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception exc)
      {
        // On any exception the error is logged and whatever was collected so far is returned,
        // which may be a partial list.
        GigaTouchGlobal.WriteException(exc);
      }
      return l_tmp;
    }

    /// <summary>
    /// Writes an edited object back into content at the slot that InitIndexes recorded. For a
    /// direct child it looks up the cached typed list entry whose Id equals pObject.Id. For an
    /// object nested in a Button, it finds the button whose Id equals pObject.ContainerId, lets
    /// that button apply the edit, then stores the button in its slot. Returns Ok also when nothing
    /// matched.
    /// </summary>
    public GigaTouchGlobal.RetCodes SetEdited(StateMachineObjectDefinition pObject)
    {
      GigaTouchGlobal.RetCodes l_rc = GigaTouchGlobal.RetCodes.Ok;
      try
      {
        // Direct children of this case: ten kinds are handled below, and keyboards, containers and
        // other types fall through with no change.
        if (pObject.ContainerType == GigaTouchGlobal.PreviewableScreenObject.SubScreenCase)
        {
          switch (pObject.Type)
          {
            case GigaTouchGlobal.PreviewableScreenObject.AnimationBox:
              // Reads the cached field, not the AnimationBoxes property, so a view that was never
              // read is null and the edit is skipped without an error.
              if (animationBoxes != null)
              {
                for (int i = 0; i < this.animationBoxes.Count; i++)
                {
                  if (animationBoxes[i].Id == pObject.Id)
                  {
                    // The slot comes from ParentContainerContentIndex, and only the first item
                    // with a matching Id is written. Example: a box whose recorded index is 4
                    // replaces content[4].
                    content[animationBoxes[i].ParentContainerContentIndex] = animationBoxes[i];
                    break;
                  }
                }
              }
              break;
            case GigaTouchGlobal.PreviewableScreenObject.Button:
              // Same lookup-and-store step for each remaining kind, each through its own cached
              // field; the flow matches the animation box case.
              if (buttons != null)
              {
                for (int i = 0; i < this.buttons.Count; i++)
                {
                  if (buttons[i].Id == pObject.Id)
                  {
                    content[buttons[i].ParentContainerContentIndex] = buttons[i];
                    break;
                  }
                }
              }
              break;
            case GigaTouchGlobal.PreviewableScreenObject.InputBox:
              if (inputBoxes != null)
              {
                for (int i = 0; i < this.inputBoxes.Count; i++)
                {
                  if (inputBoxes[i].Id == pObject.Id)
                  {
                    content[inputBoxes[i].ParentContainerContentIndex] = inputBoxes[i];
                    break;
                  }
                }
              }
              break;
            case GigaTouchGlobal.PreviewableScreenObject.Label:
              if (labels != null)
              {
                for (int i = 0; i < this.labels.Count; i++)
                {
                  if (labels[i].Id == pObject.Id)
                  {
                    content[labels[i].ParentContainerContentIndex] = labels[i];
                    break;
                  }
                }
              }
              break;
            case GigaTouchGlobal.PreviewableScreenObject.DateTime:
              if (datetimes != null)
              {
                for (int i = 0; i < this.datetimes.Count; i++)
                {
                  if (datetimes[i].Id == pObject.Id)
                  {
                    content[datetimes[i].ParentContainerContentIndex] = datetimes[i];
                    break;
                  }
                }
              }
              break;
            case GigaTouchGlobal.PreviewableScreenObject.LabelChar:
              if (labelchars != null)
              {
                for (int i = 0; i < this.labelchars.Count; i++)
                {
                  if (labelchars[i].Id == pObject.Id)
                  {
                    content[labelchars[i].ParentContainerContentIndex] = labelchars[i];
                    break;
                  }
                }
              }
              break;
            case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
              if (pictureBoxes != null)
              {
                for (int i = 0; i < this.pictureBoxes.Count; i++)
                {
                  if (pictureBoxes[i].Id == pObject.Id)
                  {
                    content[pictureBoxes[i].ParentContainerContentIndex] = pictureBoxes[i];
                    break;
                  }
                }
              }
              break;
            case GigaTouchGlobal.PreviewableScreenObject.QRCodeBox:
              if (qrCodeBoxes != null)
              {
                for (int i = 0; i < this.qrCodeBoxes.Count; i++)
                {
                  if (qrCodeBoxes[i].Id == pObject.Id)
                  {
                    content[qrCodeBoxes[i].ParentContainerContentIndex] = qrCodeBoxes[i];
                    break;
                  }
                }
              }
              break;
            case GigaTouchGlobal.PreviewableScreenObject.ProgressBar:
              if (progressbars != null)
              {
                for (int i = 0; i < this.progressbars.Count; i++)
                {
                  if (progressbars[i].Id == pObject.Id)
                  {
                    content[progressbars[i].ParentContainerContentIndex] = progressbars[i];
                    break;
                  }
                }
              }
              break;
            case GigaTouchGlobal.PreviewableScreenObject.Slider:
              if (sliders != null)
              {
                for (int i = 0; i < this.sliders.Count; i++)
                {
                  if (sliders[i].Id == pObject.Id)
                  {
                    content[sliders[i].ParentContainerContentIndex] = sliders[i];
                    break;
                  }
                }
              }
              break;
          }
  
        }
        else
        {
          // Objects nested inside another container: only a Button container is handled here, and
          // other container types leave content unchanged.
          switch (pObject.ContainerType)
          {
            case GigaTouchGlobal.PreviewableScreenObject.Button:
              if (buttons != null)
              {
                for (int i = 0; i < this.buttons.Count; i++)
                {
                  // Matches on ContainerId. The item at the button's recorded slot is cast to a
                  // Button and given the edit first, then the cached button is stored in that
                  // slot.
                  if (buttons[i].Id == pObject.ContainerId)
                  {
                    ((XmlStateMachine_Button)content[buttons[i].ParentContainerContentIndex]).SetEdited(pObject);
                    content[buttons[i].ParentContainerContentIndex] = buttons[i];
                    break;
                  }
                }
              }
              break;
          }
        }
      }
      catch (Exception exc)
      {
        // The exception is logged and its code returned, for example when a recorded index lies
        // past the end of content or the cast at the slot fails.
        l_rc = GigaTouchGlobal.WriteException(exc);
      }
      return l_rc;
    }

    /// <summary>
    /// Init indexes of the content objects in their parent container
    /// Necessary because content is read from xml file and xml file does not handle serializable properties (object) well
    /// </summary>
    public GigaTouchGlobal.RetCodes InitIndexes()
    {
      // Ok unless a button's own InitIndexes fails or an exception is caught.
      GigaTouchGlobal.RetCodes l_retCode = GigaTouchGlobal.RetCodes.Ok;
      // One running counter per kind: the n-th item of a kind met in content is paired with entry
      // n of that kind's typed view, which works because the views keep content order. Example:
      // content [Label, Button, Label] sets index 0 on Labels[0], 1 on Buttons[0] and 2 on
      // Labels[1].
      int buttonIndex = 0;
      int buttonCaseAndSubIndex =0 ;
      int pictureboxIndex = 0;
      int qrcodeboxIndex = 0;
      int labelIndex = 0;
      int dateTimeIndex = 0;
      int labelCharIndex = 0;
      int sliderIndex = 0;
      int progressBarIndex = 0;
      int inputBoxIndex = 0;

      try
      {
        if (this.content != null)
        {
          for (int contentIndex = 0; contentIndex < this.content.Count; contentIndex++)
          {
            // Items not directly derived from XmlStateMachine_ScreenObject get no index here.
            if (this.content[contentIndex].GetType().BaseType == typeof(XmlStateMachine_ScreenObject))
            {
              ((XmlStateMachine_ScreenObject)this.content[contentIndex]).ParentContainerContentIndex = contentIndex;
              // Dispatches on the simple class name. Kinds not listed keep only the index set on
              // the content item just above.
              switch (this.content[contentIndex].GetType().Name)
              {
                case "XmlStateMachine_AnimationBox":
                  this.AnimationBoxes[buttonIndex].ParentContainerContentIndex = contentIndex;
                  ++buttonIndex;
                  break;
                case "XmlStateMachine_Button":
                  // Reading Buttons may build the cached view here. A view built earlier and not
                  // marked for recreation must already match content, or the counter can run past
                  // its end.
                  this.Buttons[buttonCaseAndSubIndex].ParentContainerContentIndex = contentIndex;
                  // The button then indexes its own children; a non-Ok code stops the loop at once
                  // and is returned.
                  l_retCode = this.Buttons[buttonCaseAndSubIndex].InitIndexes();
                  if (l_retCode != GigaTouchGlobal.RetCodes.Ok)
                    return l_retCode;
                  ++buttonCaseAndSubIndex;
                  break;
                case "XmlStateMachine_PictureBox":
                  this.PictureBoxes[pictureboxIndex].ParentContainerContentIndex = contentIndex;
                  ++pictureboxIndex;
                  break;
                case "XmlStateMachine_QRCodeBox":
                  this.QRCodeBoxes[qrcodeboxIndex].ParentContainerContentIndex = contentIndex;
                  ++qrcodeboxIndex;
                  break;
                case "XmlStateMachine_Label":
                  this.Labels[labelIndex].ParentContainerContentIndex = contentIndex;
                  ++labelIndex;
                  break;
                case "XmlStateMachine_DateTime":
                  this.DateTimes[dateTimeIndex].ParentContainerContentIndex = contentIndex;
                  ++dateTimeIndex;
                  break;
                case "XmlStateMachine_LabelChar":
                  this.LabelChars[labelCharIndex].ParentContainerContentIndex = contentIndex;
                  ++labelCharIndex;
                  break;
                case "XmlStateMachine_Slider":
                  this.Sliders[sliderIndex].ParentContainerContentIndex = contentIndex;
                  ++sliderIndex;
                  break;
                case "XmlStateMachine_ProgressBar":
                  this.ProgressBars[progressBarIndex].ParentContainerContentIndex = contentIndex;
                  ++progressBarIndex;
                  break;
                case "XmlStateMachine_InputBox":
                  this.InputBoxes[inputBoxIndex].ParentContainerContentIndex = contentIndex;
                  ++inputBoxIndex;
                  break;
              }
            }
          }
        }
      }
      catch (Exception exc)
      {
        // Exceptions, such as an index past the end of a stale typed view, are logged and their
        // code returned. Indexes set before the failure stay in place.
        l_retCode = GigaTouchGlobal.WriteException(exc);
      }
      return l_retCode;
    }
    #endregion
  }
}
