/*
 * Represents a sub-screen switch read from XML, made of a Switch attribute plus a list of
 * SubScreenCase child elements. The constructors give Cases a new list, copied from any list
 * passed in. InitIndexes hands index setup to each case in turn and reports the first failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GigaTouch.GTGlobal;
using System.Xml.Serialization;


namespace GigaTouch.XmlConversion
{
    public class XmlStateMachine_SubScreenSwitch
    {
        // Values from Xml file    
   
        private int id = -1;

        /// <summary>
        /// Has no DefaultValue, so Id is always written, including -1.
        /// </summary>
        [XmlAttribute("Id")]
        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }


        private string screenSwitch = "";

        [XmlAttribute("Switch")]
        public string ScreenSwitch
        {
            get { return this.screenSwitch; }
            set { this.screenSwitch = value; }
        }

        private List<XmlStateMachine_SubScreenCase> cases;

        /// <summary>
        /// Each case is serialized as its own SubScreenCase element directly under the switch
        /// element, with no wrapping list element.
        /// </summary>
        [XmlElement("SubScreenCase")]
        public List<XmlStateMachine_SubScreenCase> Cases
        {
            get { return this.cases; }
            set { this.cases = value; }
        }


        public XmlStateMachine_SubScreenSwitch()
        {
            this.Init_StateMachine_SubScreenSwitch(-1, "", null);
        }

        public XmlStateMachine_SubScreenSwitch(int pId, string pScreenSwitch)
        {
            this.Init_StateMachine_SubScreenSwitch(pId, pScreenSwitch, null);
        }

        public XmlStateMachine_SubScreenSwitch(int pId, string pScreenSwitch, List<XmlStateMachine_SubScreenCase> pCases)
        {
            this.Init_StateMachine_SubScreenSwitch(pId, pScreenSwitch, pCases );
        }


        /// <summary>
        /// Copies pCases into a new list, so later adds or removes on the caller's list do not
        /// affect this switch, although the case objects themselves are shared. A null pCases gives
        /// an empty list.
        /// </summary>
        private void Init_StateMachine_SubScreenSwitch(int pId, string pScreenSwitch, List<XmlStateMachine_SubScreenCase> pCases)
        {
            this.id = pId;
            this.screenSwitch = pScreenSwitch;
            if (pCases != null)
            {
                this.cases = new List<XmlStateMachine_SubScreenCase>(pCases);
            }
            else
            {
                this.cases = new List<XmlStateMachine_SubScreenCase>();
            }
        }

        /// <summary>
        /// Puts the source's case objects into a new list. If the source's Cases was set to null,
        /// the List constructor throws ArgumentNullException.
        /// </summary>
        public XmlStateMachine_SubScreenSwitch(XmlStateMachine_SubScreenSwitch pCopy)
        {
            if (pCopy != null)
            {
                this.id = pCopy.Id;
                this.screenSwitch = pCopy.ScreenSwitch;
                this.cases = new List<XmlStateMachine_SubScreenCase>(pCopy.Cases);
            }
            else
            {
                this.Init_StateMachine_SubScreenSwitch(-1, "", null);
            }
       }

         public override string ToString()
        {
            return (ToString(0));
        }

         /// <summary>
         /// Each case is appended with tabLevel + 1 so it indents under the switch header. A null
         /// Cases prints only the header.
         /// </summary>
         public string ToString(int tabLevel)
        {
            string s = "";

            s = Environment.NewLine + StringManager.AddTab(tabLevel);
            s += "SubScreenSwitch:";
            s += " Id=" + this.id.ToString();
            s += " Switch=" + this.screenSwitch;
            if( cases != null )
            {
                if (cases.Count > 0)
                {
                    foreach (XmlStateMachine_SubScreenCase c in cases)
                    {
                        s += c.ToString(tabLevel + 1);
                    }
                }

            }
            
            return (s);
        }

        /// <summary>
        /// Runs InitIndexes on each case in list order and stops at the first one that does not
        /// return Ok, returning that code. A null or empty Cases gives Ok, and an exception is
        /// logged with WriteException's return code returned instead.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitIndexes() 
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.cases != null)
                {
                    for (int i = 0; i < this.cases.Count; i++)
                    {
                        rc = this.cases[i].InitIndexes();
                        if (rc != GigaTouchGlobal.RetCodes.Ok)
                        {
                            break;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                rc = GigaTouchGlobal.WriteException(e);
            }

            return (rc);
        }
    }

}
