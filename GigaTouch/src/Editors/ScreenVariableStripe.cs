/*
 * Shows a screen variable's current value between its previous and next values, with left and
 * right buttons to step through them. Init binds a ScreenVariable and, when it has possible
 * values, initializes its indexes and fills the labels. Each button click steps the variable,
 * rewrites the labels and raises ChangeVariableValue with the variable. Resizing scales the button
 * widths and the name font to the control's size. Init must come before any click, since the
 * handlers use the stored variable.
 */
using System;
using System.Windows.Forms;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Localization;
using Infragistics.Win;

namespace GigaTouch.Editors
{
    public partial class ScreenVariableStripe : UserControl
    {
        /// <summary>
        /// Height used outside the main screen preview, where only the name and the buttons stay
        /// visible.
        /// </summary>
        public const int VariableStripeHeight = 15;

        ScreenVariable variable;
        int actualValue;

        public ScreenVariableStripe()
        {
            InitializeComponent();
        }

        public ScreenPreviewer.ScreenElement.PreviewElementPlacement InteractionMode
        {
            set
            {
                // Setting MainScreenPreview leaves the layout as it is, so only the other
                // placements shrink the stripe.
                if (value != ScreenPreviewer.ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    Height = VariableStripeHeight;
                    lblNextValue.Visible = false;
                    lblPreviousValue.Visible = false;
                }
            }
        }

        public ScreenVariable Variable
        {
            get { return variable; }
        }

        public void Init(ScreenVariable pVariable)
        {
            variable = pVariable;
            GigaTouchGlobal.StandardizeLabel(ref lblNextValue);
            GigaTouchGlobal.StandardizeLabel(ref lblPreviousValue);
            lblPreviousValue.Appearance.TextHAlign = HAlign.Left;

            GigaTouchGlobal.StandardizeLabel(ref lblVariableName);
            lblVariableName.Appearance.TextHAlign = HAlign.Center;

            // With no possible values, indexes are not initialized and the labels keep the
            // designer's placeholder text.
            if (variable.PossibleValues != null)
            {
                variable.InitializeIndexes();
                WriteValues();
            }
        }

        void WriteValues()
        {
            actualValue = variable.ActualValue;

            // The key is the prefix plus the variable name, so a variable named Speed is looked up
            // as "VariableName_Speed" and shown as that text, " = ", then the value.
            lblVariableName.Text = LocalizationManager.GetString("VariableName_" + variable.Name) + " = " +
                                   variable.ActualValue;
            lblPreviousValue.Text = variable.PreviousValue.ToString();
            lblNextValue.Text = variable.NextValue.ToString();
        }

        void cmdPrevious_Click(object sender, EventArgs e)
        {
            try
            {
                // The variable is stepped and the labels rewritten before the event is raised, so
                // subscribers see the new value.
                variable.SetPrevious();
                WriteValues();
                ChangeVariableValue(this, new ChangeVariableValueEventArgs(variable));
            }
            catch (Exception exception)
            {
                GigaTouchGlobal.WriteException(exception);
            }
        }

        void cmdNext_Click(object sender, EventArgs e)
        {
            try
            {
                variable.SetNext();
                WriteValues();
                ChangeVariableValue(this, new ChangeVariableValueEventArgs(variable));
            }
            catch (Exception exception)
            {
                GigaTouchGlobal.WriteException(exception);
            }
        }

        internal event EventHandler<ChangeVariableValueEventArgs> ChangeVariableValue;

        internal virtual void OnChangeVariableValue(ChangeVariableValueEventArgs e)
        {
            try
            {
                // Copying to a local keeps a handler removed on another thread from nulling the
                // delegate between the check and the call.
                EventHandler<ChangeVariableValueEventArgs> eh = ChangeVariableValue;
                if (eh != null)
                {
                    eh(this, e);
                }
            }
            catch (Exception exception)
            {
                GigaTouchGlobal.WriteException(exception);
            }
        }

        void ScreenVariableStripe_Resize(object sender, EventArgs e)
        {
            try
            {
                // One tenth of the width, clamped to 20..50: width 500 gives 50, width 150 gives
                // 15 raised to 20, width 800 gives 80 cut to 50.
                int buttonSide = Width/10;
                if (buttonSide > 50)
                {
                    buttonSide = 50;
                }
                if (buttonSide < 20)
                {
                    buttonSide = 20;
                }
                cmdNext.Width = buttonSide;
                cmdPrevious.Width = buttonSide;

                // One third of the height, clamped to 5..16: height 30 gives 10, and the 15-pixel
                // stripe gives 5.
                int textSide = Height/3;
                if (textSide > 16)
                {
                    textSide = 16;
                }

                if (textSide < 5)
                {
                    textSide = 5;
                }
                // This Font constructor uses regular style, so the designer's bold on the name
                // label is replaced.
                lblVariableName.Font = new System.Drawing.Font(lblVariableName.Font.FontFamily, (float) textSide);
            }
            catch (Exception exception)
            {
                GigaTouchGlobal.WriteException(exception);
            }
        }
    }
}
