/*
 * Models one selection keyboard of a state-machine screen for XML serialization, with each
 * property bound to an attribute of the element. String-backed Visible and Enabled attributes
 * preserve the file's text, and the Visible and Enabled bools interpret it, with GTEnabled taking
 * precedence when set. Construction defaults come from Init_StateMachine_SelectionKeyboard, and
 * ToString(tabLevel) produces an indented dump line. IsVisible decides run-time visibility from
 * the Visible attribute plus a Switch/Case test on the screen variables.
 */
using System;
using GigaTouch.GTGlobal;
using System.Xml.Serialization;
using System.ComponentModel;


namespace GigaTouch.XmlConversion
{
    public class XmlStateMachine_SelectionKeyboard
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
        /// XmlSerializer omits Visible from its output while it still reads "true". Id and Layout
        /// have no default value and are always written.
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
            // The comparison upper-cases both sides, so "true" in any letter case is visible and
            // everything else is hidden. A null string here makes the getter throw.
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
            // Example: Enabled="true" with GTEnabled="" gives true, while Enabled="true" with
            // GTEnabled="False" gives false, because any non-empty GTEnabled decides on its own.
            // The setter touches only Enabled.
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

        /// <summary>
        /// Name of the screen variable whose value IsVisible compares against ReadCase.
        /// </summary>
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

        public XmlStateMachine_SelectionKeyboard()
        {
            this.Init_StateMachine_SelectionKeyboard(-1, 0, true, true,"",-1);
        }

        public XmlStateMachine_SelectionKeyboard(int pId, int pLayout)
        {
            this.Init_StateMachine_SelectionKeyboard(pId, pLayout, true, true, "", -1);
        }

        public XmlStateMachine_SelectionKeyboard(int pId, int pLayout, bool pVisible, bool pEnabled, string pSwitch, int pCase)
        {
            this.Init_StateMachine_SelectionKeyboard(pId, pLayout, pVisible, pEnabled, pSwitch, pCase);
        }

        private void Init_StateMachine_SelectionKeyboard(int pId, int pLayout, bool pVisible, bool pEnabled, string pSwitch, int pCase)
        {
            this.id = pId;
            this.layout = pLayout;
            this.Visible = pVisible;
            this.Enabled = pEnabled;
            this.switchVariable = pSwitch;
            this.caseValue = pCase;
        }

        /// <summary>
        /// The copy holds normalized "true"/"false" strings and carries the source's effective
        /// enablement in Enabled. GTVisible, GTVisibleDebug and GTEnabled keep their empty initial
        /// values.
        /// </summary>
        public XmlStateMachine_SelectionKeyboard(XmlStateMachine_SelectionKeyboard pCopy)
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
                this.Init_StateMachine_SelectionKeyboard(-1, 0, true, true,"",-1);
            }
        }

        public override string ToString()
        {
            return (ToString(0));
        }

        /// <summary>
        /// Prints the raw Visible and Enabled strings, not the GT values, after a newline and the
        /// indent from StringManager.AddTab(tabLevel).
        /// </summary>
        public string ToString(int tabLevel)
        {
            string s;

            s = Environment.NewLine + StringManager.AddTab(tabLevel);
            s += "SelectionKeyboard:";
            s += " Id=" + this.id.ToString();
            s += " Layout=" + this.layout.ToString();
            s += " Visible=" + this.visible;
            s += " Enabled=" + this.enabled;
            s += " Switch=" + this.switchVariable;
            s += " Case=" + this.caseValue.ToString();
            return (s);
        }

        /// <summary>
        /// Visibility needs both the Visible attribute and the switch. Example: with Switch="Level"
        /// and Case=4, a screen variable Level holding 4, or no Level variable at all, keeps the
        /// keyboard visible, while Level=5 hides it. A null pVariables leaves only the attribute to
        /// decide.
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
                        // The loop breaks at the first variable named after ReadSwitch whose value
                        // differs, so one mismatch among duplicate names hides the keyboard.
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
                // The exception is logged, not rethrown. The caller gets false if the attribute
                // could not be read, and otherwise the value reached so far.
                GigaTouchGlobal.WriteException(e);
            }

            return (bRet);
        }

    }
}
