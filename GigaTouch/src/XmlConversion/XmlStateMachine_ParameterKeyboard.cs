/*
 * Holds the settings of one parameter keyboard in a state-machine screen description, mapped
 * one-to-one onto XML attributes for XmlSerializer. The Visible and Enabled attributes stay as
 * strings so the file text is kept as written, with bool properties layered on top for code. Every
 * constructor except the copy constructor goes through Init_StateMachine_ParameterKeyboard.
 * IsVisible gives run-time visibility by testing the Visible attribute and then a Switch/Case
 * condition against the screen variables.
 */
using System;
using GigaTouch.GTGlobal;
using System.Xml.Serialization;
using System.ComponentModel;


namespace GigaTouch.XmlConversion
{
    public class XmlStateMachine_ParameterKeyboard
    {
        private int id = -1;

        [XmlAttribute("Id")]
        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        private int layout = 0;

        [XmlAttribute("Layout")]
        public int Layout
        {
            get { return this.layout; }
            set { this.layout = value; }
        }

        private string visible = "true";

        [XmlAttribute("Visible")]
        [DefaultValue("true")]
        public string VisibleString
        {
            get { return this.visible; }
            set { this.visible = value; }
        }

        [XmlIgnore]
        public bool Visible
        {
            // Only text equal to "true", ignoring case, counts as visible. "false", "1" and "yes"
            // all read as hidden.
            get { return this.visible.ToUpper() == "true".ToUpper(); }
            set { this.visible = value == true ? "true" : "false"; }
        }

        /// <summary>
        /// GTVisible and GTVisibleDebug are stored and serialized here, but neither Visible nor
        /// IsVisible reads them.
        /// </summary>
        private string gtVisible = "";

        [XmlAttribute("GTVisible")]
        [DefaultValue("")]
        public string GTVisible
        {
            get { return this.gtVisible; }
            set { this.gtVisible = value; }
        }

        private string gtVisibleDebug = "";

        [XmlAttribute("GTVisibleDebug")]
        [DefaultValue("")]
        public string GTVisibleDebug
        {
            get { return this.gtVisibleDebug; }
            set { this.gtVisibleDebug = value; }
        }

        private string enabled = "true";

        [XmlAttribute("Enabled")]
        [DefaultValue("true")]
        public string EnabledString
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        [XmlIgnore]
        public bool Enabled
        {
            // GTEnabled wins whenever it is not empty, so Enabled="false" with GTEnabled="true"
            // reads as enabled. Assigning Enabled rewrites only the Enabled attribute and does not
            // override a GTEnabled that is set.
            get { return this.gtEnabled == ""  ? this.enabled.ToUpper() == "true".ToUpper() : this.gtEnabled.ToUpper() == "true".ToUpper() ; }
            set { this.enabled = value == true ? "true" : "false"; }
        }

        private string gtEnabled = "";

        [XmlAttribute("GTEnabled")]
        [DefaultValue("")]
        public string GTEnabled
        {
            get { return this.gtEnabled; }
            set { this.gtEnabled = value; }
        }       

        private string switchVariable = "";

        [XmlAttribute("Switch")]
        [DefaultValue("")]
        public string ReadSwitch
        {
            get { return this.switchVariable; }
            set { this.switchVariable = value; }
        }

        /// <summary>
        /// Because of DefaultValue(-1), a Case of -1 is left out of the XML on writing, and a
        /// missing attribute keeps this -1.
        /// </summary>
        private int caseValue = -1;

        [XmlAttribute("Case")]
        [DefaultValue(-1)]
        public int ReadCase
        {
            get { return this.caseValue; }
            set { this.caseValue = value; }
        }

        public XmlStateMachine_ParameterKeyboard()
        {
            this.Init_StateMachine_ParameterKeyboard(-1, 0, true, true, "", -1);
        }

        public XmlStateMachine_ParameterKeyboard(int pId, int pLayout)
        {
            this.Init_StateMachine_ParameterKeyboard(pId, pLayout, true, true, "", -1);
        }

        public XmlStateMachine_ParameterKeyboard(int pId, int pLayout, bool pVisible, bool pEnabled, string pSwitch, int pCase)
        {
            this.Init_StateMachine_ParameterKeyboard(pId, pLayout, pVisible, pEnabled, pSwitch, pCase);
        }

        /// <summary>
        /// Uses the bool setters so that Visible and Enabled start as the canonical "true" or
        /// "false" strings.
        /// </summary>
        private void Init_StateMachine_ParameterKeyboard(int pId, int pLayout, bool pVisible, bool pEnabled, string pSwitch, int pCase)
        {
            this.id = pId;
            this.layout = pLayout;
            this.Visible = pVisible;
            this.Enabled = pEnabled;
            this.switchVariable = pSwitch;
            this.caseValue = pCase;
        }

        /// <summary>
        /// Visible and Enabled go through the bool properties, so "TRUE" is stored back as "true"
        /// and the effective enablement, including GTEnabled, lands in Enabled. The source's three
        /// GT strings are not carried over, and a null source gives the default keyboard.
        /// </summary>
        public XmlStateMachine_ParameterKeyboard(XmlStateMachine_ParameterKeyboard pCopy)
        {
            if (pCopy != null)
            {
                this.id = pCopy.Id;
                this.layout = pCopy.Layout;
                this.Visible = pCopy.Visible;
                this.Enabled = pCopy.Enabled;
                this.switchVariable = pCopy.ReadSwitch;
                this.caseValue = pCopy.ReadCase;
            }
            else
            {
                this.Init_StateMachine_ParameterKeyboard(-1, 0, true, true, "", -1);
            }
        }

        public override string ToString()
        {
            return (ToString(0));
        }

        public string ToString(int tabLevel)
        {
            string s;

            // The leading newline plus StringManager.AddTab(tabLevel) lets a parent listing place
            // this entry on its own indented line.
            s = Environment.NewLine + StringManager.AddTab(tabLevel);
            s += "ParameterKeyboard:";
            s += " Id=" + this.id.ToString();
            s += " Layout=" + this.layout.ToString();
            s += " Visible=" + this.visible;
            s += " Enabled=" + this.enabled;
            s += " Switch=" + this.switchVariable;
            s += " Case=" + this.caseValue.ToString();
            return (s);
        }

        /// <summary>
        /// Returns false when the Visible attribute is not "true". Otherwise, any screen variable
        /// whose Name equals ReadSwitch and whose ActualValue differs from ReadCase makes it false.
        /// Example: with Switch="Page" and Case=1, a variable Page=0 hides the keyboard and Page=1
        /// keeps it shown.
        /// </summary>
        public bool IsVisible(ScreenVariables pVariables)
        {
            bool bRet = false;

            try
            {
                bRet = (this.visible.ToUpperInvariant() == "true".ToUpperInvariant());
                if (bRet == true && pVariables != null)
                {
                    foreach (ScreenVariable var in pVariables)
                    {
                        if (var.Name == this.ReadSwitch && var.ActualValue != this.ReadCase)
                        {
                            bRet = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged through GigaTouchGlobal.WriteException, and the result
                // computed so far is returned.
                GigaTouchGlobal.WriteException(e);
            }

            return (bRet);
        }

    }
}
