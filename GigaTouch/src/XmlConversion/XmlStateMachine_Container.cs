/*
 * Describes one container of a state-machine screen as read from and written to XML by
 * XmlSerializer, with each setting stored as an attribute. Visibility and enablement are kept as
 * the raw attribute strings, and the Visible and Enabled bool properties convert to and from them.
 * The constructors set defaults through Init_StateMachine_Container, while the copy constructor
 * copies through the bool properties. IsVisible checks the Visible attribute and then a
 * Switch/Case pair against the current screen variables.
 */
using System;
using GigaTouch.GTGlobal;
using System.Xml.Serialization;
using System.ComponentModel;


namespace GigaTouch.XmlConversion
{
    public class XmlStateMachine_Container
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

        /// <summary>
        /// Raw attribute text. XmlSerializer leaves the attribute out while it equals the
        /// DefaultValue "true", and a file without the attribute keeps this initial value.
        /// </summary>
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
            // The comparison ignores letter case, so "True" or "TRUE" mean visible and any other
            // text, such as "1", means hidden. A null string set through VisibleString makes this
            // getter throw.
            get { return this.visible.ToUpper() == "true".ToUpper(); }
            set { this.visible = value == true ? "true" : "false"; }
        }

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
            // A non-empty GTEnabled overrides the Enabled attribute, so Enabled="true" with
            // GTEnabled="false" gives false. The setter writes only Enabled, so assigning it has
            // no effect on the result while GTEnabled is set.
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

        private int caseValue = -1;

        [XmlAttribute("Case")]
        [DefaultValue(-1)]
        public int ReadCase
        {
            get { return this.caseValue; }
            set { this.caseValue = value; }
        }

        public XmlStateMachine_Container()
        {
            this.Init_StateMachine_Container(-1, 0, true, true, "", -1);
        }

        public XmlStateMachine_Container(int pId, int pLayout)
        {
            this.Init_StateMachine_Container(pId, pLayout, true, true, "", -1);
        }

        public XmlStateMachine_Container(int pId, int pLayout, bool pVisible, bool pEnabled, string pSwitch, int pCase)
        {
            this.Init_StateMachine_Container(pId, pLayout, pVisible, pEnabled, pSwitch, pCase);
        }

        private void Init_StateMachine_Container(int pId, int pLayout, bool pVisible, bool pEnabled, string pSwitch, int pCase)
        {
            this.id = pId;
            this.layout = pLayout;
            this.Visible = pVisible;
            this.Enabled = pEnabled;
            this.switchVariable = pSwitch;
            this.caseValue = pCase;
        }

        /// <summary>
        /// Copying through the bool properties normalizes the strings and folds GTEnabled into
        /// Enabled, but the GT strings themselves are not copied. A source with Enabled="true" and
        /// GTEnabled="false" yields a copy with Enabled="false" and an empty GTEnabled.
        /// </summary>
        public XmlStateMachine_Container(XmlStateMachine_Container pCopy)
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
                this.Init_StateMachine_Container(-1, 0, true, true, "", -1);
            }
        }

        public override string ToString()
        {
            return (ToString(0));
        }

        /// <summary>
        /// Each entry begins on its own line, indented by StringManager.AddTab(tabLevel), so nested
        /// dumps stack. The raw Visible and Enabled strings are printed, not the GT overrides.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string s;

            s = Environment.NewLine + StringManager.AddTab(tabLevel);
            s += "Container:";
            s += " Id=" + this.id.ToString();
            s += " Layout=" + this.layout.ToString();
            s += " Visible=" + this.visible;
            s += " Enabled=" + this.enabled;
            s += " Switch=" + this.switchVariable;
            s += " Case=" + this.caseValue.ToString();
            return (s);
        }

        /// <summary>
        /// Example: with Switch="Mode" and Case=2, a screen variable Mode holding 3 hides the
        /// entry, while Mode holding 2, or no Mode variable at all, leaves the decision to the
        /// Visible attribute. A null pVariables skips the variable check.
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
                        // When several variables share that name, one differing value is enough to
                        // hide the entry.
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
                // The error is logged and the value reached so far is returned. That value is
                // false if the visible string itself could not be read.
                GigaTouchGlobal.WriteException(e);
            }

            return (bRet);
        }

    }
}
