/*
 * Builds the full paths of the application's XML configuration files and defines two classes that
 * XmlSerializer maps to and from configuration XML. ConfigurationManager joins a folder from
 * GTGlobal.PathManager with a fixed file name. The menu and project classes hold the values read
 * from attributes and child elements. MenuConfigurationXml stores its menu type as an enum but
 * shows it to the serializer as a string through the conversion manager, and it compares instances
 * by value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using GigaTouch.ConfigurationFile;




namespace GigaTouch.ConfigurationFile
{
  public static class ConfigurationManager
  {
    //DefaultXmlFiles
    private const string DefaultXml_UserConfiguration = "UserConfiguration.xml";
    private const string DefaultXml_GlobalConfiguration = "GlobalConfiguration.xml";
    private const string DefaultXml_NetworkConfiguration = "NetworkConfiguration.xml";
    private const string DefaultXml_ProjectsConfiguration = "ProjectsConfiguration.xml";
    private const string DefaultXml_ScrEditorDockConfig = "ScrEditorDockConfig.xml";
    private const string DefaultXml_ScrEditorDockDefaultConfig = "ScrEditorDockDefaultConfig.xml";


    /// <summary>
    /// The global, network and projects files sit under the common folder, while the user and
    /// dock-layout files sit under the per-user folder; each path is the folder, a backslash and
    /// the file name.
    /// </summary>
    public static string GlobalConfigFullName
    {
      get { return GTGlobal.PathManager.CommonPath + "\\" + DefaultXml_GlobalConfiguration; }
    }
    public static string UserConfigFullName
    {
      get { return GTGlobal.PathManager.UserPath + "\\" + DefaultXml_UserConfiguration; }
    }
    public static string NetworkConfigFullName
    {
      get { return GTGlobal.PathManager.CommonPath + "\\" + DefaultXml_NetworkConfiguration; }
    }
    public static string ProjectsConfigFullName
    {
      get { return GTGlobal.PathManager.CommonPath + "\\" + DefaultXml_ProjectsConfiguration; }
    }
    public static string ScrEditorDockConfigFullName
    {
      get { return GTGlobal.PathManager.UserPath + "\\" + DefaultXml_ScrEditorDockConfig; }
    }
    public static string ScrEditorDefaultDockConfigFullName
    {
      get { return GTGlobal.PathManager.UserPath + "\\" + DefaultXml_ScrEditorDockDefaultConfig; }
    }

  }

  /// <summary>
  /// Serialized as an element with FullFileName and Type attributes, one Key element per id key and
  /// one Flag element per flag. The parameterless constructor, which XmlSerializer needs, starts
  /// with an empty file name, the mtTech type and null lists.
  /// </summary>
  public class MenuConfigurationXml
  {
    private GigaTouchGlobal.MenuType type;
    private System.Collections.Generic.List<string> idKeys;
    private System.Collections.Generic.List<Define> flags;

    [XmlAttribute("FullFileName")]
    public string FullFileName
    {
      get { return fullFileName; }
      set { fullFileName = value; }
    }
    /// <summary>
    /// The serializer reads and writes the type only through this string property; the conversion
    /// manager turns it into the enum held in type, which the ignored Type property gives to code.
    /// </summary>
    [XmlAttribute("Type")]
    public string StringType
    {
      get { return GTGlobal.ConversionManager.MenuTypeToString(type); }
      set { type = GTGlobal.ConversionManager.MenuTypeFromString(value); }
    }
    [XmlIgnore]
    public GigaTouchGlobal.MenuType Type
    {
      get { return type; }
      set { type = value; }
    }
    [XmlElement("Key")]
    public System.Collections.Generic.List<string> IdKeys
    {
      get { return idKeys; }
      set { idKeys = value; }
    }
    /// <summary>
    /// Joins the keys with '|' for ToString: keys A and B give "A|B", and a null or empty list
    /// gives "". The separator is added only once result is non-empty, so leading empty keys
    /// vanish: keys "" and B give "B".
    /// </summary>
    [XmlIgnore]
    private string IdKeysString
    {
      get 
      {
        string result = "";
        if (idKeys != null)
        {
          for (int i = 0; i < idKeys.Count; i++)
          {
            if (result != "")
              result += "|";
            result += idKeys[i];
          }
        }
        return result; 
      }
    }
    [XmlElement("Flag")]
    public System.Collections.Generic.List<Define> Flags
    {
      get { return flags; }
      set { flags = value; }
    }
    /// <summary>
    /// Same joining as IdKeysString, using each flag's string form.
    /// </summary>
    [XmlIgnore]
    private string FlagsString
    {
      get
      {
        string result = "";
        if (flags != null)
        {
          for (int i = 0; i < flags.Count; i++)
          {
            if (result != "")
              result += "|";
            result += flags[i];
          }
        }

        return result;
      }
    }

    private string fullFileName = "";


    public MenuConfigurationXml()
    {
      Init_MenuConfigurationXml("", GigaTouchGlobal.MenuType.mtTech, null, null);
    }

    public MenuConfigurationXml(string pFullFileName, GigaTouchGlobal.MenuType pType, System.Collections.Generic.List<string> pIdKeys, System.Collections.Generic.List<Define> pFlagsForHiding)
    {
      Init_MenuConfigurationXml(pFullFileName, pType, pIdKeys, pFlagsForHiding);
    }

    private void Init_MenuConfigurationXml(string pFullFileName, GigaTouchGlobal.MenuType pType, System.Collections.Generic.List<string> pIdKeys, System.Collections.Generic.List<Define> pFlagsForHiding)
    {
      fullFileName = pFullFileName;
      idKeys = pIdKeys;
      type = pType;
      flags = pFlagsForHiding;
    }

    /// <summary>
    /// Copies field by field, so the new object shares the same key and flag List instances with
    /// pCopy; a null pCopy gives the default state.
    /// </summary>
    public MenuConfigurationXml(MenuConfigurationXml pCopy)
    {
      if (pCopy != null)
      {
        fullFileName = pCopy.FullFileName;
        idKeys = pCopy.IdKeys;
        type = pCopy.Type;
        flags = pCopy.Flags;
      }
      else
        Init_MenuConfigurationXml("", GigaTouchGlobal.MenuType.mtTech, null, null);
    }

    /// <summary>
    /// Equal when the runtime type names match and file name, type, keys and flags all agree. For
    /// each list, a null on either side is equal only if both are null; otherwise the counts must
    /// match and items are compared in order with ==, so keys A,B and B,A differ.
    /// </summary>
    public override bool Equals(object obj)
    {
      bool result = false;
      if (obj != null && obj.GetType().Name == this.GetType().Name)
      {
        result = ((MenuConfigurationXml)obj).FullFileName == this.FullFileName &&
                  ((MenuConfigurationXml)obj).Type == this.Type;
        if (result)
        {
          if (((MenuConfigurationXml)obj).IdKeys == null || this.IdKeys == null)
            result = ((MenuConfigurationXml)obj).IdKeys == this.IdKeys;
          else if (((MenuConfigurationXml)obj).IdKeys.Count == this.IdKeys.Count)
          {
            for (int i = 0; i < ((MenuConfigurationXml)obj).IdKeys.Count; i++)
            {
              result = ((MenuConfigurationXml)obj).IdKeys[i] == this.IdKeys[i];
              if (!result)
                break;
            }
          }
          else
            result = false;
        }

        if (result)
        {
          if (((MenuConfigurationXml)obj).Flags == null || this.Flags == null)
            result = ((MenuConfigurationXml)obj).Flags == this.Flags;
          else if (((MenuConfigurationXml)obj).Flags.Count == this.Flags.Count)
          {
            for (int i = 0; i < ((MenuConfigurationXml)obj).Flags.Count; i++)
            {
              result = ((MenuConfigurationXml)obj).Flags[i] == this.Flags[i];
              if (!result)
                break;
            }
          }
          else
            result = false;
        }

      }
      return result;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    public override string ToString()
    {
      return GTGlobal.ConversionManager.MenuTypeToString(type) + " : " + (this.FullFileName +
                   "(" + this.IdKeysString + ", " + this.FlagsString + ")");
    }
  }

  /// <summary>
  /// Serialized with Name and BasePath attributes; both default to empty strings, including when
  /// copying from null.
  /// </summary>
  public class ProjectMMIConfigurationXml
  {
    private string name = "";
    private string basePath = "";

    [XmlAttribute("Name")]
    public string Name
    {
      get { return name; }
      set { name = value; }
    }
    [XmlAttribute("BasePath")]
    public string BasePath
    {
      get { return basePath; }
      set { basePath = value; }
    }

    public ProjectMMIConfigurationXml()
    {
      Init_ProjectMMIConfigurationXml("", "");
    }

    public ProjectMMIConfigurationXml(string pName, string pBasePath)
    {
      Init_ProjectMMIConfigurationXml(pName, pBasePath);
    }

    public void Init_ProjectMMIConfigurationXml(string pName, string pBasePath)
    {
      name = pName;
      basePath = pBasePath;
    }


    public ProjectMMIConfigurationXml(ProjectMMIConfigurationXml pCopy)
    {
      if (pCopy != null)
      {
        name = pCopy.Name;
        basePath = pCopy.BasePath;
      }
      else
        Init_ProjectMMIConfigurationXml("", "");
    }
  }
}
