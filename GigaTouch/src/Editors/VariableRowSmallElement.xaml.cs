/*
 * A WPF row that shows one screen variable as its localized name and current value, with the
 * previous and next candidate values on either side, and two buttons to step through the values.
 * Init stores the variable and styles the three labels. It fills them only when the variable has
 * possible values. Each click moves the variable, redraws the labels from it and raises
 * ChangeVariableValue so the owner can react. Unload detaches the button handlers. Exceptions are
 * logged rather than passed on.
 */
using GigaTouch;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Localization;
using System;
using System.Windows;
using System.Windows.Controls;
using Label = System.Windows.Controls.Label;

namespace GigaTouch.Editors
{
    public partial class VariableRowSmallElement : UserControl
    {
        #region Members

        public ScreenVariable Variable { get { return variable; } }

        /// <summary>
        /// Copy of the variable's value taken at the last label refresh.
        /// </summary>
        private int actualValue;
        private ScreenVariable variable;

        #endregion

        #region Constructors

        public VariableRowSmallElement()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        internal event EventHandler<ChangeVariableValueEventArgs> ChangeVariableValue;
        internal virtual void OnChangeVariableValue(ChangeVariableValueEventArgs e)
        {
            try
            {
                // The delegate is copied to a local first, so a subscriber that leaves between the
                // null check and the call cannot cause a null invocation.
                EventHandler<ChangeVariableValueEventArgs> handler = ChangeVariableValue;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        #endregion

        public void Init(ScreenVariable pVariable)
        {
            // Layout is updated before the labels are styled and filled.
            this.UpdateLayout();
            variable = pVariable;
            GigaTouchGlobal.StandardizeWPFLabel(ref lblNext);
            GigaTouchGlobal.StandardizeWPFLabel(ref lblPrevious);
            lblPrevious.HorizontalContentAlignment = HorizontalAlignment.Left;
            GigaTouchGlobal.StandardizeWPFLabel(ref lblCurrent);
            lblCurrent.HorizontalContentAlignment = HorizontalAlignment.Center;

            // A variable without possible values is stored, but its labels stay unset and nothing
            // is written.
            if (variable.PossibleValues != null)
            {
                // Indexes are prepared before WriteValues reads PreviousValue and NextValue.
                variable.InitializeIndexes();

                WriteValues();
            }
        }

        private void WriteValues()
        {
            actualValue = variable.ActualValue;
            // The label key is "VariableName_" plus the variable name. For example, a variable
            // named Speed with value 5 shows the text found for VariableName_Speed, followed by "
            // = 5".
            lblCurrent.Content = LocalizationManager.GetString("VariableName_" + variable.Name) + " = " + variable.ActualValue;
            lblPrevious.Content = variable.PreviousValue.ToString();
            lblNext.Content = variable.NextValue.ToString();
        }
        
        private void cmdPrevious_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The variable moves first, then the labels redraw, and only then are listeners
                // told, so they see the new value.
                variable.SetPrevious();
                WriteValues();
                ChangeVariableValue(this, new ChangeVariableValueEventArgs(variable));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void cmdNext_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                variable.SetNext();
                WriteValues();
                ChangeVariableValue(this, new ChangeVariableValueEventArgs(variable));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Returns Ok unless removing the handlers throws, in which case the logged error code is
        /// returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes Unload()
        {
            GigaTouchGlobal.RetCodes lRetValue = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                //dispose event handlers
                cmdNext.Click -= cmdNext_Click;
                // Once detached, the buttons no longer change the variable or raise events.
                cmdPrevious.Click -= cmdPrevious_Click;
            }
            catch (Exception ex)
            {
                lRetValue = GigaTouchGlobal.WriteException(ex);
            }

            return lRetValue;
        }
    }
}
