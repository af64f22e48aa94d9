/*
 * Shows the properties of a selected state-machine object as a stack of PropertiesItem rows in a
 * scrolling panel, and passes edit requests from those rows on to listeners of this control. Init
 * clears the view and stores the package in GigaTouchGlobal.CurrentPackage.
 * PreviewObjectValueEdited later reads that package to fetch the property list, so Init must run
 * first. UpdateProperty pushes a changed value into each row whose property name matches. Each
 * handler catches exceptions and passes them to GigaTouchGlobal.WriteException.
 */
using GigaTouch.GigaTouchEventArgs;
using Infragistics.Shared;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.Editors.PropertiesViewer
{
    public partial class PropertiesViewer : UserControl
    {
        #region PRIVATES

        /// <summary>
        /// Filled by GetObjectProperties for the last selected object; the index given to each
        /// row's Init is its position in this list.
        /// </summary>
        private List<PropertyDefinition> objectProperties;
        /// <summary>
        /// Set on every non-null value-edited event, including events that do not rebuild the rows.
        /// </summary>
        private StateMachineObjectDefinition objectDefinition;

        #endregion

        #region CONSTRUCTOR

        public PropertiesViewer()
        {
            InitializeComponent();
        }

        #endregion

        #region METHODS

        internal RetCodes Init(Package.Package pCurrentMMI)
        {
            RetCodes ret = RetCodes.Ok;

            Clear();

            if (ret == RetCodes.Ok)
            {
                ret = InitTextes();
            }

            // The package is stored even when InitTextes fails, because this assignment sits
            // outside the check.
            GigaTouchGlobal.CurrentPackage = pCurrentMMI;

            return ret;
        }

        internal RetCodes InitTextes()
        {
            // Returns Ok and does no other work.
            return RetCodes.Ok;
        }

        private void Clear()
        {
            lblTitle.Text = "";
            // Walks backward because disposing a child control removes it from this collection,
            // which would shift the indexes of later items.
            for (int i = ultraPanel1.ClientArea.Controls.Count - 1; i >= 0; i--)
            {
                Control ctrl = ultraPanel1.ClientArea.Controls[i];
                PropertiesItem propItem = ctrl as PropertiesItem;
                if (propItem != null)
                {
                    // Unsubscribing before Dispose stops a disposed row from forwarding edit
                    // requests.
                    propItem.RequestPropertyEdit -= PropertyItem_RequestPropertyEdit;
                }
                ctrl.Dispose();
            }
            ultraPanel1.ClientArea.Controls.Clear();
        }

        internal void PreviewObjectValueEdited(PreviewObjectValueChangedEventArgs e)
        {
            PropertiesItem item = null;

            try
            {
                if (e != null)
                {
                    objectDefinition = e.EditedObject;
                    GenericStateMachineObjectAttributes _currItemView = e.GenericEditedProperty;

                    // Only a Selection change to true rebuilds the rows; other edits and
                    // deselection leave the current rows in place. NewValue is cast to bool for
                    // this case.
                    if (_currItemView == GenericStateMachineObjectAttributes.Selection && (bool)e.NewValue)
                    {
                        Clear();
                        lblTitle.Text = e.EditedObject.Type.ToString();
                        if (GigaTouchGlobal.CurrentPackage.MMI.GetObjectProperties(e.EditedObject, out objectProperties) == RetCodes.Ok && objectProperties != null)
                        {
                            // The panel stays hidden while the rows are added and is shown again
                            // afterwards.
                            ultraPanel1.Visible = false;
                            // Docked-Top controls added later sit above earlier ones. Adding the
                            // list in reverse (for example 2, 1, 0) therefore puts item 0 at the
                            // top, so rows appear in list order.
                            for (int i = objectProperties.Count - 1; i >= 0; i--)
                            {
                                // Properties that need a super user are shown only when
                                // Program.SuperUser is set. The index i still counts the hidden
                                // properties.
                                if (!objectProperties[i].ViewRequiresSuperUser || Program.SuperUser)
                                {
                                    item = new PropertiesItem();
                                    item.RequestPropertyEdit += PropertyItem_RequestPropertyEdit;
                                    if (item.Init(objectProperties[i], e.EditedObject, i) != RetCodes.Ok)
                                    {
                                        // A failed Init stops the loop, and the rows already added
                                        // stay shown.
                                        break;
                                    }

                                    item.Dock = DockStyle.Top;
                                    ultraPanel1.ClientArea.Controls.Add(item);
                                }
                            }
                            ultraPanel1.Visible = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Re-raises the row's request with this control as sender, so listeners receive the viewer
        /// rather than the row.
        /// </summary>
        private void PropertyItem_RequestPropertyEdit(object sender, RequestPropertyEditEventArgs e)
        {
            try
            {
                RequestPropertyEdit?.Invoke(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        internal RetCodes UpdateProperty(PropertyDefinition pProperty)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if (ultraPanel1.ClientArea.Controls != null)
                {
                    for (int i = 0; i < ultraPanel1.ClientArea.Controls.Count; i++)
                    {
                        // The exact type comparison skips subclasses of PropertiesItem. Every
                        // matching row is updated, not only the first.
                        if (ultraPanel1.ClientArea.Controls[i].GetType() == typeof(PropertiesItem))
                        {
                            if (((PropertiesItem)ultraPanel1.ClientArea.Controls[i]).Property.PropertyName == pProperty.PropertyName)
                            {
                                ((PropertiesItem)ultraPanel1.ClientArea.Controls[i]).UpdateProperty(pProperty);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Returns whatever code WriteException gives back.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        #endregion

        #region EVENTS
        internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectDoubleClicked;
        internal virtual void OnPreviewObjectDoubleClick(PreviewObjectClickedEventArgs e)
        {
            try
            {
                // Copying the delegate to a local keeps it from becoming null between the check
                // and the call.
                EventHandler<PreviewObjectClickedEventArgs> handler = PreviewObjectDoubleClicked;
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
        internal event EventHandler<PreviewObjectValueChangedEventArgs> PreviewObjectValueChanged;
        internal virtual void OnPreviewObjectValueChanged(PreviewObjectValueChangedEventArgs e)
        {
            try
            {
                EventHandler<PreviewObjectValueChangedEventArgs> handler = PreviewObjectValueChanged;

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
        /// <summary>
        /// PropertyItem_RequestPropertyEdit raises this event directly rather than through
        /// OnRequestPropertyEdit.
        /// </summary>
        internal event EventHandler<RequestPropertyEditEventArgs> RequestPropertyEdit;
        internal virtual void OnRequestPropertyEdit(RequestPropertyEditEventArgs e)
        {
            try
            {
                EventHandler<RequestPropertyEditEventArgs> handler = RequestPropertyEdit;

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
    }
}
