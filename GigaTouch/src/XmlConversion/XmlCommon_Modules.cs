/*
 * Keeps the list of modules of an XML document, each serialized as a Module element, and lets
 * callers add modules and find one by subtype. The property setter, the list constructor and the
 * copy constructor each put the items into a new list. Later changes to the caller's list
 * therefore do not affect this one, although the module objects themselves are shared.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GigaTouch.GTGlobal;
using VallaNexEnums;

namespace GigaTouch.XmlConversion
{
    [Serializable]
    public class XmlCommon_Modules
    {
        List<XmlCommon_Module> modules;

        [XmlElement("Module")]
        public List<XmlCommon_Module> Modules
        {
            get { return modules; }
            set
            {
                // A null value makes the List constructor throw ArgumentNullException.
                modules = new List<XmlCommon_Module>(value);
            }
        }

        public XmlCommon_Modules()
        {
            Init_Common_Modules(null);
        }

        public XmlCommon_Modules(List<XmlCommon_Module> pModules)
        {
            Init_Common_Modules(pModules);
        }

        private void Init_Common_Modules(List<XmlCommon_Module> pModules)
        {
            if (pModules != null)
            {
                modules = new List<XmlCommon_Module>(pModules);
            }
            else
            {
                modules = new List<XmlCommon_Module>();
            }
        }

        // Copy constructor
        public XmlCommon_Modules(XmlCommon_Modules pCopy)
        {
            if (pCopy != null)
            {
                modules = new List<XmlCommon_Module>(pCopy.Modules);
            }
            else
            {
                Init_Common_Modules(null);
            }
        }

        public override string ToString()
        {
            return ToString(0);
        }

        public string ToString(int tabLevel)
        {
            string stringToReturn = "";

            if (modules != null)
            {
                // The header is indented by tabLevel, and each module appends its own text at
                // tabLevel + 1 with nothing inserted in between. A null list gives an empty
                // string.
                stringToReturn += StringManager.AddTab(tabLevel) + "Modules";

                foreach (XmlCommon_Module mod in modules)
                {
                    stringToReturn += mod.ToString(tabLevel + 1);
                }
            }

            return stringToReturn;
        }

        /// <summary>
        /// Always returns Ok; a null pModule is appended like any other value.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddModule(XmlCommon_Module pModule)
        {
            int retCode = (int)GigaTouchGlobal.RetCodes.Ok;

            if (modules == null)
            {
                modules = new List<XmlCommon_Module>();
            }

            if (modules != null)
            {
                modules.Add(pModule);
            }

            return (GigaTouchGlobal.RetCodes)retCode;
        }

        public XmlCommon_Module GetModule(MMIModuleSubtype pSubType)
        {
            // Returns the first module with this subtype, or null when none matches.
            return modules.Find(mod => mod.SubType == pSubType);
        }
    }
}
