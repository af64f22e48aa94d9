/*
 * Walks every UI element of the loaded state machine description and replaces each XPath
 * expression held in a _Base member with a value read through SolveXPath_Int or SolveXPath_Bool,
 * storing it in the matching _Value member. The walk first covers parameter keyboards, selection
 * keyboards and container types from StateMachineXml.Body, then every screen in Screens with its
 * buttons, picture boxes, labels, progress bars, sliders and subscreen switch cases. Integer ids
 * are solved only when their base is not "-1" and their cached value is still -1 or pReloadValues
 * is set; visibility expressions are solved whenever their base is non-empty. When
 * pFireEditedEvents is true, each solved property triggers SetEdited on the owning keyboard,
 * container, screen or subscreen case, passing a definition path that locates the element. Any
 * exception stops the walk, is handed to GigaTouchGlobal.WriteException, and that call's result
 * becomes the return code.
 */
using System;
using Renci.SshNet.Messages;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using System.Runtime.InteropServices.WindowsRuntime;



using Infragistics.Win.UltraWinTree;
using Infragistics;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;

using System.IO.Compression;

using static GigaTouch.GigaTouchGlobal;
using GigaTouch.Package;
using GigaTouch.XmlConversion;

namespace GigaTouch.Package
{
    public partial class MMI
    {

        /// <summary>
        /// Will resolve all XPath to the controller to be able to properly display the UI.
        /// </summary>
        public RetCodes SolveXPaths(bool pFireEditedEvents, bool pReloadValues)
        {
            // Stays Ok unless the catch block runs, so the return code reflects only exceptions
            // and never the values that individual expressions produced; a walk that solves
            // nothing, or finds every collection null, also returns Ok.
            RetCodes RetCode = RetCodes.Ok;

            // One try block wraps the entire walk. An exception from any SolveXPath call or
            // SetEdited handler therefore abandons every element after it, while elements already
            // visited keep their new values and edits already fired stay fired.
            try
            {
                #region ------- Solve all definition based keyboards ---------
                // Both the definition section and the screen section sit inside this check.
                // Screens is a separate member, but it is never visited when StateMachineXml or
                // its Body is null.
                if ((StateMachineXml != null) && (StateMachineXml.Body != null))
                {
                    #region ---- Parameter keyboards -------
                    // Each of the three definition collections is guarded on its own. A body that
                    // holds only selection keyboards, or only container types, still has those
                    // solved when ParameterKeyboardTypes is null.
                    if (StateMachineXml.Body.ParameterKeyboardTypes != null)
                    {
                        // Only the outer ParameterKeyboardTypes object is null-checked. The inner
                        // list, and each keyboard's Buttons list, are iterated directly, unlike
                        // the PictureBoxes, QRCodeBoxes and Labels lists further down, so they
                        // must be present whenever the outer object is.
                        foreach (XmlStateMachine_ParameterKeyboardType ParameterKeyboardType in StateMachineXml.Body.ParameterKeyboardTypes.ParameterKeyboardTypes)
                        {
                            // Each button is handled in a fixed order: its four integer ids, then
                            // its two visibility flags, then its nested picture boxes, QR code
                            // boxes and labels. When pFireEditedEvents is set, the button's own
                            // edits are therefore fired before any edit for its children.
                            foreach (XmlStateMachine_Button Button in ParameterKeyboardType.Buttons)
                            {
                                // Perform XPath Resolving for Button
                                if (((Button.PictureId_Base != "-1") && (((Button.PictureId_Value == -1)) | (pReloadValues))))
                                {
                                    // The guard makes -1 the "not yet solved" marker for the value
                                    // and "-1" the "no expression" marker for the base. Example: a
                                    // base of "-1" is skipped whatever the flags; a real base with
                                    // value -1 is solved; value 12 with pReloadValues false stays
                                    // 12; value 12 with pReloadValues true is solved again. If a
                                    // solve itself returns -1, the element still looks unsolved,
                                    // so the next call retries it even without a reload.
                                    Button.PictureId_Value = SolveXPath_Int(Button.PictureId_Base);
                                    
                                    // necessary to propagate value changes in case a button is included in more
                                    // than one keyboard definition.
                                    if (pFireEditedEvents == true)
                                        ParameterKeyboardType.SetEdited(
                                            new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                new StateMachineKeyboardDefinition(ParameterKeyboardType.Layout, KeyboardType.Parameter)));
                                }

                                // The single | evaluates both comparisons. Neither has side
                                // effects, so it behaves like ||. The GT-prefixed id has its own
                                // base and its own -1 marker and is cached and reloaded
                                // independently of PictureId.
                                if (((Button.GTPictureId_Base != "-1") && (((Button.GTPictureId_Value == -1)) | (pReloadValues))))
                                {
                                    // Every solved property makes its own SetEdited call with the
                                    // same definition. A button whose four ids and two visibility
                                    // flags are all solved in one pass reports the same button up
                                    // to six times.
                                    Button.GTPictureId_Value = SolveXPath_Int(Button.GTPictureId_Base);

                                    // necessary to propagate value changes in case a button is included in more
                                    // than one keyboard definition.
                                    if (pFireEditedEvents == true)
                                        ParameterKeyboardType.SetEdited(
                                            new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                new StateMachineKeyboardDefinition(ParameterKeyboardType.Layout, KeyboardType.Parameter)));
                                }

                                // The pressed-state id is independent of PictureId. A base of "-1"
                                // on one does not skip the other, and either may be cached while
                                // the other is solved.
                                if (((Button.PressedPictureId_Base != "-1") && (((Button.PressedPictureId_Value == -1)) | (pReloadValues))))
                                {
                                    // The int is stored exactly as returned, with no range check.
                                    // Whatever SolveXPath_Int yields, including -1, becomes the
                                    // cached value and decides whether the next call without a
                                    // reload solves it again.
                                    Button.PressedPictureId_Value = SolveXPath_Int(Button.PressedPictureId_Base);

                                    // necessary to propagate value changes in case a button is included in more
                                    // than one keyboard definition.
                                    if (pFireEditedEvents == true)
                                        ParameterKeyboardType.SetEdited(
                                            new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                new StateMachineKeyboardDefinition(ParameterKeyboardType.Layout, KeyboardType.Parameter)));
                                }

                                // This is the last of the four integer ids on a button. All four
                                // use the same test, so with pReloadValues true every id whose
                                // base is not "-1" is solved again, whatever value it already
                                // holds.
                                if (((Button.GTPressedPictureId_Base != "-1") && (((Button.GTPressedPictureId_Value == -1)) | (pReloadValues))))
                                {
                                    // When the edit fires it carries the same button definition as
                                    // the three id blocks above. The receiver cannot tell from the
                                    // definition alone which property changed, only which button
                                    // did.
                                    Button.GTPressedPictureId_Value = SolveXPath_Int(Button.GTPressedPictureId_Base);

                                    // necessary to propagate value changes in case a button is included in more
                                    // than one keyboard definition.
                                    if (pFireEditedEvents == true)
                                        ParameterKeyboardType.SetEdited(
                                            new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                new StateMachineKeyboardDefinition(ParameterKeyboardType.Layout, KeyboardType.Parameter)));
                                }

                                // Visibility has no cache marker. A non-empty base is solved on
                                // every call, whether or not pReloadValues is set, so with
                                // pFireEditedEvents true such a button fires an edit each time
                                // this method runs, even when the result is unchanged.
                                if (Button.Visible_Base != "")
                                {
                                    // The bool is stored as the lowercase string "true" or
                                    // "false", not as a bool, so readers of Visible_Value compare
                                    // against those literals. An empty base leaves Visible_Value
                                    // at whatever it held before.
                                    Button.Visible_Value = SolveXPath_Bool(Button.Visible_Base) == true ? "true" : "false";

                                    // necessary to propagate value changes in case a button is included in more
                                    // than one keyboard definition.
                                    if (pFireEditedEvents == true)
                                        ParameterKeyboardType.SetEdited(
                                            new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                new StateMachineKeyboardDefinition(ParameterKeyboardType.Layout, KeyboardType.Parameter)));
                                }

                                // The GT visibility flag is solved independently of Visible_Base.
                                // Example: Visible_Base "" and GTVisible_Base non-empty leaves
                                // Visible_Value untouched and rewrites only GTVisible_Value.
                                if (Button.GTVisible_Base != "")
                                {
                                    // Like the other visibility values, this one is recomputed on
                                    // every pass and never cached, so a changed controller state
                                    // is picked up on the next call even with pReloadValues false.
                                    Button.GTVisible_Value = SolveXPath_Bool(Button.GTVisible_Base) == true ? "true" : "false";

                                    // necessary to propagate value changes in case a button is included in more
                                    // than one keyboard definition.
                                    if (pFireEditedEvents == true)
                                        ParameterKeyboardType.SetEdited(
                                            new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                new StateMachineKeyboardDefinition(ParameterKeyboardType.Layout, KeyboardType.Parameter)));
                                }

                                // Nested collections on a button may be null and are then skipped;
                                // an empty list simply runs zero iterations. The button's own
                                // properties are already solved at this point whether or not it
                                // has children.
                                if (Button.PictureBoxes != null)
                                {
                                    // Edits for a nested picture box carry a three-level path: the
                                    // picture box's item definition first, then its parent
                                    // button's, then the keyboard layout and kind. This lets the
                                    // receiver find an element that is reachable only through its
                                    // button.
                                    foreach (XmlStateMachine_PictureBox PictureBox in Button.PictureBoxes)
                                    {
                                        // Perform XPath Resolving for PictureBox

                                        if (((PictureBox.PictureId_Base != "-1") && (((PictureBox.PictureId_Value == -1)) | (pReloadValues))))
                                        {
                                            // Same caching rule as the button ids: solved when the
                                            // base is not "-1" and the value is -1 or
                                            // pReloadValues is true. A picture box value of 7
                                            // survives a call with pReloadValues false.
                                            PictureBox.PictureId_Value = SolveXPath_Int(PictureBox.PictureId_Base);

                                            // necessary to propagate value changes in case a picturebox is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ParameterKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ParameterKeyboardType.Layout, KeyboardType.Parameter)));
                                        }

                                        // The GT picture id of a nested picture box is checked
                                        // after the plain id in this block. The two do not depend
                                        // on each other, so the order only decides which edit is
                                        // fired first.
                                        if (((PictureBox.GTPictureId_Base != "-1") && (((PictureBox.GTPictureId_Value == -1)) | (pReloadValues))))
                                        {
                                            // The edit sent after this solve uses the same
                                            // picture-box, button and keyboard path as the
                                            // previous block. Two solved ids therefore produce two
                                            // identical notifications.
                                            PictureBox.GTPictureId_Value = SolveXPath_Int(PictureBox.GTPictureId_Base);

                                            // necessary to propagate value changes in case a picturebox is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ParameterKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ParameterKeyboardType.Layout, KeyboardType.Parameter)));
                                        }

                                        // Nested visibility is solved on every call when its base
                                        // is non-empty, just like the button's own visibility, so
                                        // each nested picture box with a visibility expression
                                        // adds one edit per pass when pFireEditedEvents is true.
                                        if (PictureBox.Visible_Base != "")
                                        {
                                            // Result stored as "true" or "false". The parent
                                            // button's visibility is not consulted, so a picture
                                            // box may be marked "true" inside a button marked
                                            // "false"; combining them is left to whatever reads
                                            // these values.
                                            PictureBox.Visible_Value = SolveXPath_Bool(PictureBox.Visible_Base) == true ? "true" : "false";

                                            // necessary to propagate value changes in case a picturebox is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ParameterKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ParameterKeyboardType.Layout, KeyboardType.Parameter)));
                                        }

                                        // The last nested picture box property. After it the loop
                                        // moves to the next picture box, and once all are done, to
                                        // the button's QR code boxes.
                                        if (PictureBox.GTVisible_Base != "")
                                        {
                                            // Recomputed on every call. With pFireEditedEvents
                                            // false nothing is notified, so the new string is only
                                            // seen by code that reads GTVisible_Value later.
                                            PictureBox.GTVisible_Value = SolveXPath_Bool(PictureBox.GTVisible_Base) == true ? "true" : "false";

                                            // necessary to propagate value changes in case a picturebox is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ParameterKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ParameterKeyboardType.Layout, KeyboardType.Parameter)));
                                        }
                                    } // foreach (XmlStateMachine_PictureBox PictureBox in Button.PictureBoxes)
                                } // if (Button.PictureBoxes != null)

                                // Only buttons reached through parameter keyboards and container
                                // types have their QR code boxes visited. Selection keyboard,
                                // screen and subscreen buttons do not enter this collection in
                                // this walk.
                                if (Button.QRCodeBoxes != null)
                                {
                                    // Each QR code box contributes up to four solves: two template
                                    // ids and two visibility flags. Every solve fires an edit with
                                    // a path made of the QR code box, its parent button and the
                                    // keyboard layout.
                                    foreach (XmlStateMachine_QRCodeBox QRCodeBox in Button.QRCodeBoxes)
                                    {
                                        if (((QRCodeBox.PictureId_Base != "-1") && (((QRCodeBox.QRCodeURLTemplateId_Value == -1)) | (pReloadValues))))
                                        {
                                            QRCodeBox.QRCodeURLTemplateId_Value = SolveXPath_Int(QRCodeBox.PictureId_Base);

                                            // necessary to propagate value changes in case a qrcodebox is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ParameterKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(QRCodeBox.Id, QRCodeBox.ObjectType, QRCodeBox.ReadSwitch, QRCodeBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ParameterKeyboardType.Layout, KeyboardType.Parameter)));
                                        }

                                        // The GT template id is guarded by its own base and its
                                        // own -1 marker. It can be solved on a call where the
                                        // other template id is skipped as already cached, and the
                                        // other way round.
                                        if (((QRCodeBox.GTQRCodeURLTemplateId_Base != "-1") && (((QRCodeBox.GTQRCodeURLTemplateId_Value == -1)) | (pReloadValues))))
                                        {
                                            // With pReloadValues true this runs on every call for
                                            // any base other than "-1". With pReloadValues false
                                            // it runs only while the stored value is -1.
                                            QRCodeBox.GTQRCodeURLTemplateId_Value = SolveXPath_Int(QRCodeBox.GTQRCodeURLTemplateId_Base);

                                            // necessary to propagate value changes in case a qrcodebox is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ParameterKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(QRCodeBox.Id, QRCodeBox.ObjectType, QRCodeBox.ReadSwitch, QRCodeBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ParameterKeyboardType.Layout, KeyboardType.Parameter)));
                                        }

                                        // QR code box visibility follows the visibility rule, not
                                        // the id rule: an empty string means no expression, and
                                        // anything else is solved every time.
                                        if (QRCodeBox.Visible_Base != "")
                                        {
                                            // An empty base leaves the previous string in place. A
                                            // box whose expression is later emptied keeps its last
                                            // solved visibility rather than being reset.
                                            QRCodeBox.Visible_Value = SolveXPath_Bool(QRCodeBox.Visible_Base) == true ? "true" : "false";

                                            // necessary to propagate value changes in case a qrcodebox is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ParameterKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(QRCodeBox.Id, QRCodeBox.ObjectType, QRCodeBox.ReadSwitch, QRCodeBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ParameterKeyboardType.Layout, KeyboardType.Parameter)));
                                        }

                                        // This is the last QR code box property. An exception here
                                        // leaves later QR code boxes, the button's labels and all
                                        // later buttons unsolved, because the shared catch block
                                        // ends the whole walk.
                                        if (QRCodeBox.GTVisible_Base != "")
                                        {
                                            // Visibility is stored as a string, which keeps it in
                                            // the same representation as the other visibility
                                            // values in this walk.
                                            QRCodeBox.GTVisible_Value = SolveXPath_Bool(QRCodeBox.GTVisible_Base) == true ? "true" : "false";

                                            // necessary to propagate value changes in case a qrcodebox is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ParameterKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(QRCodeBox.Id, QRCodeBox.ObjectType, QRCodeBox.ReadSwitch, QRCodeBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ParameterKeyboardType.Layout, KeyboardType.Parameter)));
                                        }

                                    } // foreach (XmlStateMachine_QRCodeBox QRCodeBox in Button.QRCodeBoxes)
                                } // if (Button.QRCodeBoxes != null)

                                // Labels are the last nested collection handled per button. Their
                                // edits use the same three-level path as picture boxes and QR code
                                // boxes: label, parent button, keyboard.
                                if (Button.Labels != null)
                                {
                                    // Each label can contribute up to four edits per pass: two
                                    // text ids and two visibility flags.
                                    foreach (XmlStateMachine_Label Label in Button.Labels)
                                    {
                                        // Perform XPath Resolving for Label

                                        if (((Label.TextId_Base != "-1") && (((Label.TextId_Value == -1)) | (pReloadValues))))
                                        {
                                            // TextId_Value receives an integer id, not the text
                                            // itself. Example: a base that solves to 42 stores 42,
                                            // and with pReloadValues false later calls keep 42
                                            // until the value is set back to -1.
                                            Label.TextId_Value = SolveXPath_Int(Label.TextId_Base);

                                            // necessary to propagate value changes in case a label is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ParameterKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ParameterKeyboardType.Layout, KeyboardType.Parameter)));
                                        }

                                        // The GT text id has its own -1 marker. A label whose
                                        // TextId is cached while GTTextId is still -1 gets only
                                        // the GT id solved and only one edit on a call without a
                                        // reload.
                                        if (((Label.GTTextId_Base != "-1") && (((Label.GTTextId_Value == -1)) | (pReloadValues))))
                                        {
                                            // The result is stored unchecked, so a solve that
                                            // yields -1 keeps this label in the unsolved state for
                                            // the next call.
                                            Label.GTTextId_Value = SolveXPath_Int(Label.GTTextId_Base);

                                            // necessary to propagate value changes in case a label is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ParameterKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ParameterKeyboardType.Layout, KeyboardType.Parameter)));
                                        }

                                        // Label visibility is solved on every pass for any
                                        // non-empty base, so even with pReloadValues false, each
                                        // label with a visibility expression adds one controller
                                        // read per call.
                                        if (Label.Visible_Base != "")
                                        {
                                            // The label's visibility is stored as a string next to
                                            // the button's own visibility; no combination of the
                                            // two is computed here.
                                            Label.Visible_Value = SolveXPath_Bool(Label.Visible_Base) == true ? "true" : "false";

                                            // necessary to propagate value changes in case a label is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ParameterKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ParameterKeyboardType.Layout, KeyboardType.Parameter)));
                                        }

                                        // The last label property. After the label loop ends, the
                                        // walk moves to the next button of the same parameter
                                        // keyboard.
                                        if (Label.GTVisible_Base != "")
                                        {
                                            // Recomputed every time. This is the final per-label
                                            // step for parameter keyboards, so the next keyboard's
                                            // buttons start only after every label of every button
                                            // here is done.
                                            Label.GTVisible_Value = SolveXPath_Bool(Label.GTVisible_Base) == true ? "true" : "false";

                                            // necessary to propagate value changes in case a label is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ParameterKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ParameterKeyboardType.Layout, KeyboardType.Parameter)));
                                        }
                                    } // foreach (XmlStateMachine_Label Label in Button.Labels)
                                } // if (Button.Labels != null)
                            }  // foreach (XmlStateMachine_Button Button in ParameterKeyboardType.Buttons)
                        } // foreach (XmlStateMachine_ParameterKeyboardType ParameterKeyboardType in StateMachineXml.Body.ParameterKeyboardTypes.ParameterKeyboardTypes)
                    } // if (StateMachineXml.Body.ParameterKeyboardTypes != null)
                    #endregion

                    #region ---- Selection keyboards -------
                    // Selection keyboards get the same button, picture box and label handling as
                    // parameter keyboards, but their edits carry KeyboardType.Selection and
                    // SelectionKeyboardType.Layout, so a receiver can tell which kind of keyboard
                    // the element belongs to.
                    if (StateMachineXml.Body.SelectionKeyboardTypes != null)
                    {
                        // As with parameter keyboards, the inner list and each keyboard's Buttons
                        // are iterated without a null check. Only the outer SelectionKeyboardTypes
                        // object is tested.
                        foreach (XmlStateMachine_SelectionKeyboardType SelectionKeyboardType in StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes)
                        {
                            // The button properties are solved in the same order as for parameter
                            // keyboards: PictureId, GTPictureId, PressedPictureId,
                            // GTPressedPictureId, Visible, GTVisible, then picture boxes and
                            // labels.
                            foreach (XmlStateMachine_Button Button in SelectionKeyboardType.Buttons)
                            {
                                // Perform XPath Resolving for Button
                                if (((Button.PictureId_Base != "-1") && (((Button.PictureId_Value == -1)) | (pReloadValues))))
                                {
                                    // Same -1 caching rule. A button object that appears in
                                    // several keyboards is solved on the first visit; on later
                                    // visits its value is no longer -1, so it is skipped unless
                                    // pReloadValues is true.
                                    Button.PictureId_Value = SolveXPath_Int(Button.PictureId_Base);

                                    // necessary to propagate value changes in case a button is included in more
                                    // than one keyboard definition.
                                    if (pFireEditedEvents == true)
                                        SelectionKeyboardType.SetEdited(
                                            new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                new StateMachineKeyboardDefinition(SelectionKeyboardType.Layout, KeyboardType.Selection)));
                                }

                                // Independent GT id with its own marker. The | operator evaluates
                                // both sides, but the result equals that of ||.
                                if (((Button.GTPictureId_Base != "-1") && (((Button.GTPictureId_Value == -1)) | (pReloadValues))))
                                {
                                    // The edit that follows names the selection keyboard's layout.
                                    // If the same button also belongs to a parameter keyboard,
                                    // that keyboard's edit was already sent during the earlier
                                    // section.
                                    Button.GTPictureId_Value = SolveXPath_Int(Button.GTPictureId_Base);

                                    // necessary to propagate value changes in case a button is included in more
                                    // than one keyboard definition.
                                    if (pFireEditedEvents == true)
                                        SelectionKeyboardType.SetEdited(
                                            new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                new StateMachineKeyboardDefinition(SelectionKeyboardType.Layout, KeyboardType.Selection)));
                                }

                                // Pressed-state picture id; solved and cached exactly like the
                                // normal picture id, but independently of it.
                                if (((Button.PressedPictureId_Base != "-1") && (((Button.PressedPictureId_Value == -1)) | (pReloadValues))))
                                {
                                    // Stored unchecked, so whatever SolveXPath_Int returns becomes
                                    // the cached value and decides whether later calls retry.
                                    Button.PressedPictureId_Value = SolveXPath_Int(Button.PressedPictureId_Base);

                                    // necessary to propagate value changes in case a button is included in more
                                    // than one keyboard definition.
                                    if (pFireEditedEvents == true)
                                        SelectionKeyboardType.SetEdited(
                                            new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                new StateMachineKeyboardDefinition(SelectionKeyboardType.Layout, KeyboardType.Selection)));
                                }

                                // The last of the four integer ids on a selection keyboard button.
                                if (((Button.GTPressedPictureId_Base != "-1") && (((Button.GTPressedPictureId_Value == -1)) | (pReloadValues))))
                                {
                                    // With both flags true, this line and its edit run on every
                                    // call for any base other than "-1".
                                    Button.GTPressedPictureId_Value = SolveXPath_Int(Button.GTPressedPictureId_Base);

                                    // necessary to propagate value changes in case a button is included in more
                                    // than one keyboard definition.
                                    if (pFireEditedEvents == true)
                                        SelectionKeyboardType.SetEdited(
                                            new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                new StateMachineKeyboardDefinition(SelectionKeyboardType.Layout, KeyboardType.Selection)));
                                }

                                // Recomputed on every call when non-empty, so a selection keyboard
                                // with many buttons that have visibility expressions triggers that
                                // many controller reads per call, even without a reload.
                                if (Button.Visible_Base != "")
                                {
                                    // The bool result is turned into "true" or "false"; an
                                    // exception from the solve goes to the shared catch and stops
                                    // the walk here.
                                    Button.Visible_Value = SolveXPath_Bool(Button.Visible_Base) == true ? "true" : "false";

                                    // necessary to propagate value changes in case a button is included in more
                                    // than one keyboard definition.
                                    if (pFireEditedEvents == true)
                                        SelectionKeyboardType.SetEdited(
                                            new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                new StateMachineKeyboardDefinition(SelectionKeyboardType.Layout, KeyboardType.Selection)));
                                }

                                // Solved independently of Visible_Base; either may be empty while
                                // the other holds an expression.
                                if (Button.GTVisible_Base != "")
                                {
                                    // Last property of the button itself; its picture boxes come
                                    // next.
                                    Button.GTVisible_Value = SolveXPath_Bool(Button.GTVisible_Base) == true ? "true" : "false";

                                    // necessary to propagate value changes in case a button is included in more
                                    // than one keyboard definition.
                                    if (pFireEditedEvents == true)
                                        SelectionKeyboardType.SetEdited(
                                            new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                new StateMachineKeyboardDefinition(SelectionKeyboardType.Layout, KeyboardType.Selection)));
                                }

                                // Null picture box lists are skipped. A selection keyboard button
                                // then moves straight on to its labels, because this section has
                                // no QR code box step.
                                if (Button.PictureBoxes != null)
                                {
                                    // In this section the GT picture id of a picture box is solved
                                    // before the plain one, which is the reverse of the parameter
                                    // keyboard order. The two are independent, so only the order
                                    // of the fired edits differs.
                                    foreach (XmlStateMachine_PictureBox PictureBox in Button.PictureBoxes)
                                    {
                                        // Perform XPath Resolving for PictureBox
                                        if (((PictureBox.GTPictureId_Base != "-1") && (((PictureBox.GTPictureId_Value == -1)) | (pReloadValues))))
                                        {
                                            // The path sent afterwards is picture box, parent
                                            // button, then the selection keyboard layout and kind.
                                            PictureBox.GTPictureId_Value = SolveXPath_Int(PictureBox.GTPictureId_Base);
                                            
                                            // necessary to propagate value changes in case a button is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                SelectionKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(SelectionKeyboardType.Layout, KeyboardType.Selection)));
                                        }

                                        // Plain picture id of a nested picture box, checked after
                                        // its GT counterpart in this section.
                                        if (((PictureBox.PictureId_Base != "-1") && (((PictureBox.PictureId_Value == -1)) | (pReloadValues))))
                                        {
                                            // A picture box value already solved in an earlier
                                            // section for the same object is skipped here unless
                                            // pReloadValues is true, because it is no longer -1.
                                            PictureBox.PictureId_Value = SolveXPath_Int(PictureBox.PictureId_Base);
                                            
                                            // necessary to propagate value changes in case a button is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                SelectionKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(SelectionKeyboardType.Layout, KeyboardType.Selection)));
                                        }

                                        // Visibility is re-solved every call, so a picture box
                                        // shared between keyboards is solved again in each
                                        // keyboard that contains it.
                                        if (PictureBox.Visible_Base != "")
                                        {
                                            // Stored as a string; an empty base keeps the previous
                                            // value.
                                            PictureBox.Visible_Value = SolveXPath_Bool(PictureBox.Visible_Base) == true ? "true" : "false";

                                            // necessary to propagate value changes in case a picturebox is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                SelectionKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(SelectionKeyboardType.Layout, KeyboardType.Selection)));
                                        }

                                        // GT visibility of the nested picture box, handled
                                        // independently of Visible_Base.
                                        if (PictureBox.GTVisible_Base != "")
                                        {
                                            // Last step per picture box in this section; the next
                                            // picture box or the button's labels follow.
                                            PictureBox.GTVisible_Value = SolveXPath_Bool(PictureBox.GTVisible_Base) == true ? "true" : "false";

                                            // necessary to propagate value changes in case a picturebox is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                SelectionKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(SelectionKeyboardType.Layout, KeyboardType.Selection)));
                                        }
                                    } // foreach (XmlStateMachine_PictureBox PictureBox in Button.PictureBoxes)
                                } // if (Button.PictureBoxes != null)

                                // Labels on selection keyboard buttons; the handling matches the
                                // parameter keyboard labels except for the keyboard kind in the
                                // path.
                                if (Button.Labels != null)
                                {
                                    // Up to four solves and four edits per label per call.
                                    foreach (XmlStateMachine_Label Label in Button.Labels)
                                    {
                                        // Perform XPath Resolving for Label
                                        if (((Label.TextId_Base != "-1") && (((Label.TextId_Value == -1)) | (pReloadValues))))
                                        {
                                            // Integer text id; the -1 marker and the "-1" base
                                            // follow the same rules as every other id in this
                                            // walk.
                                            Label.TextId_Value = SolveXPath_Int(Label.TextId_Base);

                                            // necessary to propagate value changes in case a label is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                SelectionKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(SelectionKeyboardType.Layout, KeyboardType.Selection)));
                                        }

                                        // GT text id with its own cache marker; solved even when
                                        // TextId is already cached.
                                        if (((Label.GTTextId_Base != "-1") && (((Label.GTTextId_Value == -1)) | (pReloadValues))))
                                        {
                                            // The edit uses the same label, button and keyboard
                                            // path as the TextId block.
                                            Label.GTTextId_Value = SolveXPath_Int(Label.GTTextId_Base);

                                            // necessary to propagate value changes in case a label is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                SelectionKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(SelectionKeyboardType.Layout, KeyboardType.Selection)));
                                        }

                                        // Visibility expressions on labels are always re-solved
                                        // when non-empty, independently of pReloadValues.
                                        if (Label.Visible_Base != "")
                                        {
                                            // Result stored as "true" or "false".
                                            Label.Visible_Value = SolveXPath_Bool(Label.Visible_Base) == true ? "true" : "false";

                                            // necessary to propagate value changes in case a label is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                SelectionKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(SelectionKeyboardType.Layout, KeyboardType.Selection)));
                                        }

                                        // Last label property in the selection keyboard section.
                                        if (Label.GTVisible_Base != "")
                                        {
                                            // After this, the walk continues with the next label,
                                            // then the next button, then the next selection
                                            // keyboard, and finally the container types.
                                            Label.GTVisible_Value = SolveXPath_Bool(Label.GTVisible_Base) == true ? "true" : "false";

                                            // necessary to propagate value changes in case a label is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                SelectionKeyboardType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(SelectionKeyboardType.Layout, KeyboardType.Selection)));
                                        }
                                    } // foreach (XmlStateMachine_Label Label in Button.Labels)
                                } // if (Button.Labels != null)
                            } // foreach (XmlStateMachine_Button Button in SelectionKeyboardType.Buttons)
                        } // foreach (XmlStateMachine_SelectionKeyboardType SelectionKeyboardType in StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes)
                    } // if (StateMachineXml.Body.SelectionKeyboardTypes != null)
                    #endregion

                    #region ---- Container types -------
                    // container types can also be used in keyboards
                    if (StateMachineXml.Body.ContainerTypes != null)
                    {
                        // Container entries report edits with their own Layout and
                        // KeyboardType.Parameter, so in the keyboard definition they are tagged
                        // with the parameter kind.
                        foreach (XmlStateMachine_ContainerType ContainerType in StateMachineXml.Body.ContainerTypes.ContainerTypes)
                        {
                            // Container buttons follow the full parameter keyboard pattern,
                            // including QR code boxes. ContainerType.Buttons is iterated without a
                            // null check.
                            foreach (XmlStateMachine_Button Button in ContainerType.Buttons)
                            {
                                // Perform XPath Resolving for Button
                                if (((Button.PictureId_Base != "-1") && (((Button.PictureId_Value == -1)) | (pReloadValues))))
                                {
                                    // Same caching rule: solve when the base is not "-1" and the
                                    // value is -1 or a reload is requested.
                                    Button.PictureId_Value = SolveXPath_Int(Button.PictureId_Base);

                                    // necessary to propagate value changes in case a button is included in more
                                    // than one keyboard definition.
                                    if (pFireEditedEvents == true)
                                        ContainerType.SetEdited(
                                            new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                new StateMachineKeyboardDefinition(ContainerType.Layout, KeyboardType.Parameter)));
                                }

                                // GT picture id of a container button, independent of PictureId.
                                if (((Button.GTPictureId_Base != "-1") && (((Button.GTPictureId_Value == -1)) | (pReloadValues))))
                                {
                                    // The edit after this solve goes to ContainerType.SetEdited,
                                    // not to any keyboard.
                                    Button.GTPictureId_Value = SolveXPath_Int(Button.GTPictureId_Base);

                                    // necessary to propagate value changes in case a button is included in more
                                    // than one keyboard definition.
                                    if (pFireEditedEvents == true)
                                        ContainerType.SetEdited(
                                            new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                new StateMachineKeyboardDefinition(ContainerType.Layout, KeyboardType.Parameter)));
                                }

                                // Pressed-state picture id on a container button.
                                if (((Button.PressedPictureId_Base != "-1") && (((Button.PressedPictureId_Value == -1)) | (pReloadValues))))
                                {
                                    // Stored as returned; a -1 result leaves the id open for
                                    // another attempt on the next call.
                                    Button.PressedPictureId_Value = SolveXPath_Int(Button.PressedPictureId_Base);

                                    // necessary to propagate value changes in case a button is included in more
                                    // than one keyboard definition.
                                    if (pFireEditedEvents == true)
                                        ContainerType.SetEdited(
                                            new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                new StateMachineKeyboardDefinition(ContainerType.Layout, KeyboardType.Parameter)));
                                }

                                // Last integer id on the container button.
                                if (((Button.GTPressedPictureId_Base != "-1") && (((Button.GTPressedPictureId_Value == -1)) | (pReloadValues))))
                                {
                                    // With pReloadValues true, each container button with four
                                    // real bases causes four solves and, if pFireEditedEvents is
                                    // set, four edits on every call.
                                    Button.GTPressedPictureId_Value = SolveXPath_Int(Button.GTPressedPictureId_Base);

                                    // necessary to propagate value changes in case a button is included in more
                                    // than one keyboard definition.
                                    if (pFireEditedEvents == true)
                                        ContainerType.SetEdited(
                                            new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                new StateMachineKeyboardDefinition(ContainerType.Layout, KeyboardType.Parameter)));
                                }

                                // Visibility is solved on every pass whenever the base is
                                // non-empty.
                                if (Button.Visible_Base != "")
                                {
                                    // The lowercase string form matches the one used for every
                                    // other visibility value in this walk.
                                    Button.Visible_Value = SolveXPath_Bool(Button.Visible_Base) == true ? "true" : "false";

                                    // necessary to propagate value changes in case a button is included in more
                                    // than one keyboard definition.
                                    if (pFireEditedEvents == true)
                                        ContainerType.SetEdited(
                                            new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                new StateMachineKeyboardDefinition(ContainerType.Layout, KeyboardType.Parameter)));
                                }

                                // GT visibility of the container button.
                                if (Button.GTVisible_Base != "")
                                {
                                    // Last button-level property; nested picture boxes, QR code
                                    // boxes and labels follow.
                                    Button.GTVisible_Value = SolveXPath_Bool(Button.GTVisible_Base) == true ? "true" : "false";

                                    // necessary to propagate value changes in case a button is included in more
                                    // than one keyboard definition.
                                    if (pFireEditedEvents == true)
                                        ContainerType.SetEdited(
                                            new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                new StateMachineKeyboardDefinition(ContainerType.Layout, KeyboardType.Parameter)));
                                }

                                // Null picture box lists are skipped; each entry found gets up to
                                // four solves.
                                if (Button.PictureBoxes != null)
                                {
                                    // The path for nested elements is the picture box, the
                                    // container button, then the container layout with
                                    // KeyboardType.Parameter.
                                    foreach (XmlStateMachine_PictureBox PictureBox in Button.PictureBoxes)
                                    {
                                        // Perform XPath Resolving for PictureBox
                                        if (((PictureBox.PictureId_Base != "-1") && (((PictureBox.PictureId_Value == -1)) | (pReloadValues))))
                                        {
                                            // Plain picture id first, then GT, which is the same
                                            // order as in the parameter keyboard section.
                                            PictureBox.PictureId_Value = SolveXPath_Int(PictureBox.PictureId_Base);
                                            
                                            // necessary to propagate value changes in case a picturebox is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ContainerType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ContainerType.Layout, KeyboardType.Parameter)));
                                        }

                                        // GT picture id of the nested picture box; independent
                                        // marker and base.
                                        if (((PictureBox.GTPictureId_Base != "-1") && (((PictureBox.GTPictureId_Value == -1)) | (pReloadValues))))
                                        {
                                            // Stored unchecked; a value already set by an earlier
                                            // section for the same object is replaced only when
                                            // pReloadValues is true.
                                            PictureBox.GTPictureId_Value = SolveXPath_Int(PictureBox.GTPictureId_Base);
                                            
                                            // necessary to propagate value changes in case a picturebox is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ContainerType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ContainerType.Layout, KeyboardType.Parameter)));
                                        }

                                        // Re-solved on every call for any non-empty base.
                                        if (PictureBox.Visible_Base != "")
                                        {
                                            // Stored as "true" or "false".
                                            PictureBox.Visible_Value = SolveXPath_Bool(PictureBox.Visible_Base) == true ? "true" : "false";

                                            // necessary to propagate value changes in case a picturebox is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ContainerType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ContainerType.Layout, KeyboardType.Parameter)));
                                        }

                                        // GT visibility of the nested picture box.
                                        if (PictureBox.GTVisible_Base != "")
                                        {
                                            // Last step per picture box; QR code boxes follow.
                                            PictureBox.GTVisible_Value = SolveXPath_Bool(PictureBox.GTVisible_Base) == true ? "true" : "false";

                                            // necessary to propagate value changes in case a picturebox is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ContainerType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ContainerType.Layout, KeyboardType.Parameter)));
                                        }
                                    } // foreach (XmlStateMachine_PictureBox PictureBox in Button.PictureBoxes)
                                } // if (Button.PictureBoxes != null)

                                // Container buttons are the second and last place where QR code
                                // boxes are visited.
                                if (Button.QRCodeBoxes != null)
                                {
                                    // Each QR code box is handled like those of parameter keyboard
                                    // buttons, with the container layout in the edit path.
                                    foreach (XmlStateMachine_QRCodeBox QRCodeBox in Button.QRCodeBoxes)
                                    {
                                        // Perform XPath Resolving for QRCodeBox QRCodeBox
                                        if (((QRCodeBox.PictureId_Base != "-1") && (((QRCodeBox.QRCodeURLTemplateId_Value == -1)) | (pReloadValues))))
                                        {
                                            QRCodeBox.QRCodeURLTemplateId_Value = SolveXPath_Int(QRCodeBox.PictureId_Base);

                                            // necessary to propagate value changes in case a picturebox is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ContainerType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(QRCodeBox.Id, QRCodeBox.ObjectType, QRCodeBox.ReadSwitch, QRCodeBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ContainerType.Layout, KeyboardType.Parameter)));
                                        }

                                        // GT template id with its own base and -1 marker.
                                        if (((QRCodeBox.GTQRCodeURLTemplateId_Base != "-1") && (((QRCodeBox.GTQRCodeURLTemplateId_Value == -1)) | (pReloadValues))))
                                        {
                                            // Solved only while its value is -1 unless
                                            // pReloadValues is true.
                                            QRCodeBox.GTQRCodeURLTemplateId_Value = SolveXPath_Int(QRCodeBox.GTQRCodeURLTemplateId_Base);

                                            // necessary to propagate value changes in case a picturebox is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ContainerType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(QRCodeBox.Id, QRCodeBox.ObjectType, QRCodeBox.ReadSwitch, QRCodeBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ContainerType.Layout, KeyboardType.Parameter)));
                                        }

                                        // Visibility is re-solved on every call when the base is
                                        // non-empty.
                                        if (QRCodeBox.Visible_Base != "")
                                        {
                                            // Stored as a string; the edit path is QR code box,
                                            // button, container.
                                            QRCodeBox.Visible_Value = SolveXPath_Bool(QRCodeBox.Visible_Base) == true ? "true" : "false";

                                            // necessary to propagate value changes in case a picturebox is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ContainerType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(QRCodeBox.Id, QRCodeBox.ObjectType, QRCodeBox.ReadSwitch, QRCodeBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ContainerType.Layout, KeyboardType.Parameter)));
                                        }

                                        // GT visibility of the QR code box.
                                        if (QRCodeBox.GTVisible_Base != "")
                                        {
                                            // Last QR code box property; labels of the same button
                                            // come next.
                                            QRCodeBox.GTVisible_Value = SolveXPath_Bool(QRCodeBox.GTVisible_Base) == true ? "true" : "false";

                                            // necessary to propagate value changes in case a picturebox is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ContainerType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(QRCodeBox.Id, QRCodeBox.ObjectType, QRCodeBox.ReadSwitch, QRCodeBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ContainerType.Layout, KeyboardType.Parameter)));
                                        }

                                    } // foreach (XmlStateMachine_QRCodeBox QRCodeBox in Button.QRCodeBoxes)
                                } // if (Button.QRCodeBoxes != null)

                                // Container button labels; up to four solves each.
                                if (Button.Labels != null)
                                {
                                    // The edit path for each label is label, container button,
                                    // container layout.
                                    foreach (XmlStateMachine_Label Label in Button.Labels)
                                    {
                                        // Perform XPath Resolving for Label
                                        if (((Label.TextId_Base != "-1") && (((Label.TextId_Value == -1)) | (pReloadValues))))
                                        {
                                            // Integer text id with the usual -1 marker.
                                            Label.TextId_Value = SolveXPath_Int(Label.TextId_Base);

                                            // necessary to propagate value changes in case a label is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ContainerType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ContainerType.Layout, KeyboardType.Parameter)));
                                        }

                                        // GT text id; solved independently of TextId.
                                        if (((Label.GTTextId_Base != "-1") && (((Label.GTTextId_Value == -1)) | (pReloadValues))))
                                        {
                                            // Stored unchecked.
                                            Label.GTTextId_Value = SolveXPath_Int(Label.GTTextId_Base);

                                            // necessary to propagate value changes in case a label is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ContainerType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ContainerType.Layout, KeyboardType.Parameter)));
                                        }

                                        // Re-solved on every call when non-empty.
                                        if (Label.Visible_Base != "")
                                        {
                                            // Stored as "true" or "false".
                                            Label.Visible_Value = SolveXPath_Bool(Label.Visible_Base) == true ? "true" : "false";

                                            // necessary to propagate value changes in case a label is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ContainerType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ContainerType.Layout, KeyboardType.Parameter)));
                                        }

                                        // GT visibility; the last step of the whole definition
                                        // section for this label.
                                        if (Label.GTVisible_Base != "")
                                        {
                                            // When the last container's last label is done, the
                                            // definition section ends and the screen section
                                            // begins.
                                            Label.GTVisible_Value = SolveXPath_Bool(Label.GTVisible_Base) == true ? "true" : "false";

                                            // necessary to propagate value changes in case a label is included in more
                                            // than one keyboard definition.
                                            if (pFireEditedEvents == true)
                                                ContainerType.SetEdited(
                                                    new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                        new StateMachineKeyboardDefinition(ContainerType.Layout, KeyboardType.Parameter)));
                                        }
                                    } // foreach (XmlStateMachine_Label Label in Button.Labels)
                                } // if (Button.Labels != null)
                            } // foreach (XmlStateMachine_Button Button in ContainerType.Buttons)
                        } // foreach (XmlStateMachine_ContainerType ContainerType in StateMachineXml.Body.ContainerTypes.ContainerTypes)
                    } // if (StateMachineXml.Body.ContainerTypes != null)
                    #endregion

                    #endregion

                    #region ------- Solve all screen based keyboards ---------

                    // Screen edits use a different path shape: the screen Id first, then the
                    // element, and for nested elements the parent button, with no keyboard
                    // definition. The calls go to Screen.SetEdited.
                    if (Screens != null)
                    {
                        // Only the Screens object is null-checked; Screens.Screens is iterated
                        // directly.
                        foreach (XmlStateMachine_Screen Screen in Screens.Screens)
                        {
                            #region ---- Solve all buttons of current screen ----
                            // Each screen collection is guarded separately, so a screen without
                            // buttons still gets its picture boxes, labels, progress bars, sliders
                            // and subscreen switches solved.
                            if (Screen.Buttons != null)
                            {
                                // Screen buttons get ids, visibility, picture boxes and labels;
                                // this section has no QR code box step.
                                foreach (XmlStateMachine_Button Button in Screen.Buttons)
                                {
                                    // Perform XPath Resolving for Button

                                    if (((Button.PictureId_Base != "-1") && (((Button.PictureId_Value == -1)) | (pReloadValues))))
                                    {
                                        // A button Id that is also listed in a keyboard is a
                                        // separate object here unless the same instance is shared.
                                        // If the instance is shared, it is already cached by the
                                        // time it is reached here and is skipped without a reload.
                                        Button.PictureId_Value = SolveXPath_Int(Button.PictureId_Base);
                                        
                                        // necessary to propagate value changes in case a button is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase)));
                                    }

                                    // GT picture id of the screen button; its own -1 marker.
                                    if (((Button.GTPictureId_Base != "-1") && (((Button.GTPictureId_Value == -1)) | (pReloadValues))))
                                    {
                                        // The edit sent after this solve is a two-part path:
                                        // Screen.Id, then the button definition.
                                        Button.GTPictureId_Value = SolveXPath_Int(Button.GTPictureId_Base);
                                        
                                        // necessary to propagate value changes in case a button is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase)));
                                    }

                                    // Pressed-state id; solved independently of PictureId.
                                    if (((Button.PressedPictureId_Base != "-1") && (((Button.PressedPictureId_Value == -1)) | (pReloadValues))))
                                    {
                                        // Stored unchecked; a -1 result leaves it open for the
                                        // next call.
                                        Button.PressedPictureId_Value = SolveXPath_Int(Button.PressedPictureId_Base);

                                        // necessary to propagate value changes in case a button is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase)));
                                    }

                                    // Last integer id of the screen button.
                                    if (((Button.GTPressedPictureId_Base != "-1") && (((Button.GTPressedPictureId_Value == -1)) | (pReloadValues))))
                                    {
                                        // With pReloadValues true, each screen button with a real
                                        // base is solved again on every call.
                                        Button.GTPressedPictureId_Value = SolveXPath_Int(Button.GTPressedPictureId_Base);

                                        // necessary to propagate value changes in case a button is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase)));
                                    }

                                    // Visibility is re-solved every call when non-empty, so screen
                                    // buttons follow the same no-cache rule as keyboard buttons.
                                    if (Button.Visible_Base != "")
                                    {
                                        // Stored as "true" or "false".
                                        Button.Visible_Value = SolveXPath_Bool(Button.Visible_Base) == true ? "true" : "false";

                                        // necessary to propagate value changes in case a button is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase)));
                                    }

                                    // GT visibility of the screen button.
                                    if (Button.GTVisible_Base != "")
                                    {
                                        // Last button-level step; its picture boxes follow.
                                        Button.GTVisible_Value = SolveXPath_Bool(Button.GTVisible_Base) == true ? "true" : "false";

                                        // necessary to propagate value changes in case a button is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase)));
                                    }

                                    // Null lists are skipped. Nested picture boxes on screen
                                    // buttons report a three-part path: Screen.Id, the picture
                                    // box, then the button.
                                    if (Button.PictureBoxes != null)
                                    {
                                        // The GT picture id is solved before the plain one in this
                                        // block; they are independent.
                                        foreach (XmlStateMachine_PictureBox PictureBox in Button.PictureBoxes)
                                        {
                                            // Perform XPath Resolving for PictureBox

                                            if (((PictureBox.GTPictureId_Base != "-1") && (((PictureBox.GTPictureId_Value == -1)) | (pReloadValues))))
                                            {
                                                // Stored as returned; the edit names the screen, the
                                                // picture box and its parent button.
                                                PictureBox.GTPictureId_Value = SolveXPath_Int(PictureBox.GTPictureId_Base);
                                                
                                                // necessary to propagate value changes in case a picturebox is included in more
                                                // than one keyboard definition.
                                                if (pFireEditedEvents == true)
                                                    Screen.SetEdited(new StateMachineObjectDefinition(
                                                        Screen.Id,
                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase)));
                                            }

                                            // Plain picture id of the nested picture box.
                                            if (((PictureBox.PictureId_Base != "-1") && (((PictureBox.PictureId_Value == -1)) | (pReloadValues))))
                                            {
                                                // Skipped on later calls once its value is not -1,
                                                // unless pReloadValues is true.
                                                PictureBox.PictureId_Value = SolveXPath_Int(PictureBox.PictureId_Base);
                                                
                                                // necessary to propagate value changes in case a picturebox is included in more
                                                // than one keyboard definition.
                                                if (pFireEditedEvents == true)
                                                    Screen.SetEdited(new StateMachineObjectDefinition(
                                                        Screen.Id,
                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase)));
                                            }

                                            // Re-solved each call when non-empty.
                                            if (PictureBox.Visible_Base != "")
                                            {
                                                // Stored as "true" or "false".
                                                PictureBox.Visible_Value = SolveXPath_Bool(PictureBox.Visible_Base) == true ? "true" : "false";

                                                // necessary to propagate value changes in case a picturebox is included in more
                                                // than one keyboard definition.
                                                if (pFireEditedEvents == true)
                                                    Screen.SetEdited(new StateMachineObjectDefinition(
                                                        Screen.Id,
                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase)));
                                            }

                                            // GT visibility of the nested picture box.
                                            if (PictureBox.GTVisible_Base != "")
                                            {
                                                // Last picture box step; the button's labels come
                                                // next.
                                                PictureBox.GTVisible_Value = SolveXPath_Bool(PictureBox.GTVisible_Base) == true ? "true" : "false";

                                                // necessary to propagate value changes in case a picturebox is included in more
                                                // than one keyboard definition.
                                                if (pFireEditedEvents == true)
                                                    Screen.SetEdited(new StateMachineObjectDefinition(
                                                        Screen.Id,
                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase)));
                                            }
                                        } // foreach (XmlStateMachine_PictureBox PictureBox in Button.PictureBoxes)
                                    } // if (Button.PictureBoxes != null)

                                    // Labels on screen buttons; each reports the screen, the label
                                    // and the button.
                                    if (Button.Labels != null)
                                    {
                                        // Up to four solves per label.
                                        foreach (XmlStateMachine_Label Label in Button.Labels)
                                        {
                                            // Perform XPath Resolving for Label

                                            if (((Label.TextId_Base != "-1") && (((Label.TextId_Value == -1)) | (pReloadValues))))
                                            {
                                                // Integer text id; example: with value 0 and
                                                // pReloadValues false it is not re-solved, because
                                                // only -1 marks it as unsolved.
                                                Label.TextId_Value = SolveXPath_Int(Label.TextId_Base);
                                                
                                                // necessary to propagate value changes in case a label is included in more
                                                // than one keyboard definition.
                                                if (pFireEditedEvents == true)
                                                    Screen.SetEdited(new StateMachineObjectDefinition(
                                                        Screen.Id,
                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase)));
                                            }

                                            // GT text id with its own marker.
                                            if (((Label.GTTextId_Base != "-1") && (((Label.GTTextId_Value == -1)) | (pReloadValues))))
                                            {
                                                // Stored unchecked.
                                                Label.GTTextId_Value = SolveXPath_Int(Label.GTTextId_Base);
                                                
                                                // necessary to propagate value changes in case a label is included in more
                                                // than one keyboard definition.
                                                if (pFireEditedEvents == true)
                                                    Screen.SetEdited(new StateMachineObjectDefinition(
                                                        Screen.Id,
                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase)));
                                            }

                                            // Re-solved every call when non-empty.
                                            if (Label.Visible_Base != "")
                                            {
                                                // Stored as a string.
                                                Label.Visible_Value = SolveXPath_Bool(Label.Visible_Base) == true ? "true" : "false";

                                                // necessary to propagate value changes in case a label is included in more
                                                // than one keyboard definition.
                                                if (pFireEditedEvents == true)
                                                    Screen.SetEdited(new StateMachineObjectDefinition(
                                                        Screen.Id,
                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase)));
                                            }

                                            // GT visibility of the label.
                                            if (Label.GTVisible_Base != "")
                                            {
                                                // Last nested step for this screen button; the next
                                                // button follows, then the screen's own picture
                                                // boxes.
                                                Label.GTVisible_Value = SolveXPath_Bool(Label.GTVisible_Base) == true ? "true" : "false";

                                                // necessary to propagate value changes in case a label is included in more
                                                // than one keyboard definition.
                                                if (pFireEditedEvents == true)
                                                    Screen.SetEdited(new StateMachineObjectDefinition(
                                                        Screen.Id,
                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase)));
                                            }
                                        } // foreach (XmlStateMachine_Label Label in Button.Labels)
                                    } // if (Button.Labels != null)
                                } // foreach (XmlStateMachine_Button Button in Screen.Buttons)
                            } // if (Screen.Buttons != null)
                            #endregion

                            #region ---- Solve all picture boxes of current screen ----
                            // Picture boxes placed directly on the screen report a two-part path,
                            // Screen.Id and the picture box, with no parent button.
                            if (Screen.PictureBoxes != null)
                            {
                                // GT picture id first, then plain, as with nested picture boxes on
                                // screen buttons.
                                foreach (XmlStateMachine_PictureBox PictureBox in Screen.PictureBoxes)
                                {
                                    // Perform XPath Resolving for PictureBox PictureBox

                                    if (((PictureBox.GTPictureId_Base != "-1") && (((PictureBox.GTPictureId_Value == -1)) | (pReloadValues))))
                                    {
                                        // Stored as returned; -1 keeps it in the unsolved state.
                                        PictureBox.GTPictureId_Value = SolveXPath_Int(PictureBox.GTPictureId_Base);
                                        
                                        // necessary to propagate value changes in case a picturebox is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase)));
                                    }

                                    // Plain picture id of the screen picture box.
                                    if (((PictureBox.PictureId_Base != "-1") && (((PictureBox.PictureId_Value == -1)) | (pReloadValues))))
                                    {
                                        // Skipped once cached, unless pReloadValues is true.
                                        PictureBox.PictureId_Value = SolveXPath_Int(PictureBox.PictureId_Base);
                                        
                                        // necessary to propagate value changes in case a picturebox is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase)));
                                    }

                                    // Visibility re-solved on every call when non-empty.
                                    if (PictureBox.Visible_Base != "")
                                    {
                                        // Stored as "true" or "false".
                                        PictureBox.Visible_Value = SolveXPath_Bool(PictureBox.Visible_Base) == true ? "true" : "false";
                                        
                                        // necessary to propagate value changes in case a picturebox is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase)));
                                    }

                                    // GT visibility of the screen picture box.
                                    if (PictureBox.GTVisible_Base != "")
                                    {
                                        // Last picture box step; the screen's labels follow.
                                        PictureBox.GTVisible_Value = SolveXPath_Bool(PictureBox.GTVisible_Base) == true ? "true" : "false";
                                        
                                        // necessary to propagate value changes in case a picturebox is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase)));
                                    }
                                } // foreach (XmlStateMachine_PictureBox PictureBox in Screen.PictureBoxes)
                            } // if (Screen.PictureBoxes != null)
                            #endregion

                            #region ---- Solve all labels of current screen ----
                            // Labels placed directly on the screen; path is Screen.Id and the
                            // label.
                            if (Screen.Labels != null)
                            {
                                // Up to four solves per label.
                                foreach (XmlStateMachine_Label Label in Screen.Labels)
                                {
                                    // Perform XPath Resolving for Label Label

                                    if (((Label.TextId_Base != "-1") && (((Label.TextId_Value == -1)) | (pReloadValues))))
                                    {
                                        // Integer text id under the usual rule.
                                        Label.TextId_Value = SolveXPath_Int(Label.TextId_Base);
                                        
                                        // necessary to propagate value changes in case a label is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase)));
                                    }

                                    // GT text id with its own base and marker.
                                    if (((Label.GTTextId_Base != "-1") && (((Label.GTTextId_Value == -1)) | (pReloadValues))))
                                    {
                                        // Stored unchecked.
                                        Label.GTTextId_Value = SolveXPath_Int(Label.GTTextId_Base);
                                        
                                        // necessary to propagate value changes in case a label is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase)));
                                    }

                                    // Re-solved each call when non-empty.
                                    if (Label.Visible_Base != "")
                                    {
                                        // Stored as a string.
                                        Label.Visible_Value = SolveXPath_Bool(Label.Visible_Base) == true ? "true" : "false";
                                        
                                        // necessary to propagate value changes in case a label is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase)));
                                    }

                                    // GT visibility of the label.
                                    if (Label.GTVisible_Base != "")
                                    {
                                        // Last label step; progress bars follow.
                                        Label.GTVisible_Value = SolveXPath_Bool(Label.GTVisible_Base) == true ? "true" : "false";
                                        
                                        // necessary to propagate value changes in case a label is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase)));
                                    }
                                } // foreach (XmlStateMachine_Label Label in Screen.Labels)
                            } // if (Screen.Labels != null)
                            #endregion

                            #region ---- Solve all progressbars of current screen ----
                            // Progress bars have four integer ids, front and back plus their GT
                            // forms, and two visibility flags, so each bar can produce up to six
                            // edits per call.
                            if (Screen.ProgressBars != null)
                            {
                                // Each bar reports Screen.Id and its own definition.
                                foreach (XmlStateMachine_ProgressBar ProgressBar in Screen.ProgressBars)
                                {
                                    // Perform XPath Resolving for ProgressBar ProgressBar

                                    if (((ProgressBar.FrontPictureId_Base != "-1") && (((ProgressBar.FrontPictureId_Value == -1)) | (pReloadValues))))
                                    {
                                        // Front picture id; example: value -1 with a real base is
                                        // solved, and a result of 3 is kept on later calls without
                                        // a reload.
                                        ProgressBar.FrontPictureId_Value = SolveXPath_Int(ProgressBar.FrontPictureId_Base);
                                        
                                        // necessary to propagate value changes in case a progressbar is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(ProgressBar.Id, ProgressBar.ObjectType, ProgressBar.ReadSwitch, ProgressBar.ReadCase)));
                                    }

                                    // GT front picture id; independent of the plain front id.
                                    if (((ProgressBar.GTFrontPictureId_Base != "-1") && (((ProgressBar.GTFrontPictureId_Value == -1)) | (pReloadValues))))
                                    {
                                        // Stored as returned.
                                        ProgressBar.GTFrontPictureId_Value = SolveXPath_Int(ProgressBar.GTFrontPictureId_Base);
                                        
                                        // necessary to propagate value changes in case a progressbar is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(ProgressBar.Id, ProgressBar.ObjectType, ProgressBar.ReadSwitch, ProgressBar.ReadCase)));
                                    }

                                    // Back picture id, cached the same way as the front id.
                                    if (((ProgressBar.BackPictureId_Base != "-1") && (((ProgressBar.BackPictureId_Value == -1)) | (pReloadValues))))
                                    {
                                        // Stored unchecked; -1 leaves it open for a retry.
                                        ProgressBar.BackPictureId_Value = SolveXPath_Int(ProgressBar.BackPictureId_Base);
                                        
                                        // necessary to propagate value changes in case a progressbar is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(ProgressBar.Id, ProgressBar.ObjectType, ProgressBar.ReadSwitch, ProgressBar.ReadCase)));
                                    }

                                    // GT back picture id; last integer id of the bar.
                                    if (((ProgressBar.GTBackPictureId_Base != "-1") && (((ProgressBar.GTBackPictureId_Value == -1)) | (pReloadValues))))
                                    {
                                        // With pReloadValues true, all four ids with a real base
                                        // are solved again on each call.
                                        ProgressBar.GTBackPictureId_Value = SolveXPath_Int(ProgressBar.GTBackPictureId_Base);
                                        
                                        // necessary to propagate value changes in case a progressbar is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(ProgressBar.Id, ProgressBar.ObjectType, ProgressBar.ReadSwitch, ProgressBar.ReadCase)));
                                    }


                                    // Visibility is re-solved every call when non-empty.
                                    if (ProgressBar.Visible_Base != "")
                                    {
                                        // Stored as "true" or "false".
                                        ProgressBar.Visible_Value = SolveXPath_Bool(ProgressBar.Visible_Base) == true ? "true" : "false";
                                        
                                        // necessary to propagate value changes in case a progressbar is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(ProgressBar.Id, ProgressBar.ObjectType, ProgressBar.ReadSwitch, ProgressBar.ReadCase)));
                                    }

                                    // GT visibility of the bar.
                                    if (ProgressBar.GTVisible_Base != "")
                                    {
                                        // Last bar step; sliders follow.
                                        ProgressBar.GTVisible_Value = SolveXPath_Bool(ProgressBar.GTVisible_Base) == true ? "true" : "false";
                                        
                                        // necessary to propagate value changes in case a progressbar is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(ProgressBar.Id, ProgressBar.ObjectType, ProgressBar.ReadSwitch, ProgressBar.ReadCase)));
                                    }
                                } // foreach (XmlStateMachine_ProgressBar ProgressBar in Screen.ProgressBars)
                            } // if (Screen.ProgressBars != null)
                            #endregion

                            #region ---- Solve all sliders of current screen ----
                            // Sliders carry six integer ids, cursor, front and back images each
                            // with a GT form, plus two visibility flags, so up to eight edits per
                            // slider per call.
                            if (Screen.Sliders != null)
                            {
                                // Each slider reports Screen.Id and its own definition.
                                foreach (XmlStateMachine_Slider Slider in Screen.Sliders)
                                {
                                    // Perform XPath Resolving for Slider

                                    if (((Slider.CursorImageId_Base != "-1") && (((Slider.CursorImageId_Value == -1)) | (pReloadValues))))
                                    {
                                        // Cursor image id under the -1 caching rule.
                                        Slider.CursorImageId_Value = SolveXPath_Int(Slider.CursorImageId_Base);
                                        
                                        // necessary to propagate value changes in case a slider is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(Slider.Id, Slider.ObjectType, Slider.ReadSwitch, Slider.ReadCase)));
                                    }

                                    // GT cursor image id; independent marker.
                                    if (((Slider.GTCursorImageId_Base != "-1") && (((Slider.GTCursorImageId_Value == -1)) | (pReloadValues))))
                                    {
                                        // Stored as returned.
                                        Slider.GTCursorImageId_Value = SolveXPath_Int(Slider.GTCursorImageId_Base);
                                        
                                        // necessary to propagate value changes in case a slider is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(Slider.Id, Slider.ObjectType, Slider.ReadSwitch, Slider.ReadCase)));
                                    }

                                    // Front image id.
                                    if (((Slider.FrontImageId_Base != "-1") && (((Slider.FrontImageId_Value == -1)) | (pReloadValues))))
                                    {
                                        // Skipped once cached unless pReloadValues is true.
                                        Slider.FrontImageId_Value = SolveXPath_Int(Slider.FrontImageId_Base);
                                        
                                        // necessary to propagate value changes in case a slider is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(Slider.Id, Slider.ObjectType, Slider.ReadSwitch, Slider.ReadCase)));
                                    }

                                    // GT front image id.
                                    if (((Slider.GTFrontImageId_Base != "-1") && (((Slider.GTFrontImageId_Value == -1)) | (pReloadValues))))
                                    {
                                        // Stored unchecked.
                                        Slider.GTFrontImageId_Value = SolveXPath_Int(Slider.GTFrontImageId_Base);
                                        
                                        // necessary to propagate value changes in case a slider is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(Slider.Id, Slider.ObjectType, Slider.ReadSwitch, Slider.ReadCase)));
                                    }

                                    // Back image id.
                                    if (((Slider.BackImageId_Base != "-1") && (((Slider.BackImageId_Value == -1)) | (pReloadValues))))
                                    {
                                        // Stored as returned.
                                        Slider.BackImageId_Value = SolveXPath_Int(Slider.BackImageId_Base);
                                        
                                        // necessary to propagate value changes in case a slider is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(Slider.Id, Slider.ObjectType, Slider.ReadSwitch, Slider.ReadCase)));
                                    }

                                    // GT back image id; last integer id of the slider.
                                    if (((Slider.GTBackImageId_Base != "-1") && (((Slider.GTBackImageId_Value == -1)) | (pReloadValues))))
                                    {
                                        // With pReloadValues true, each of the six ids with a real
                                        // base is solved on every call.
                                        Slider.GTBackImageId_Value = SolveXPath_Int(Slider.GTBackImageId_Base);

                                        // necessary to propagate value changes in case a slider is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(Slider.Id, Slider.ObjectType, Slider.ReadSwitch, Slider.ReadCase)));
                                    }


                                    // Visibility re-solved every call when non-empty.
                                    if (Slider.Visible_Base != "")
                                    {
                                        // Stored as "true" or "false".
                                        Slider.Visible_Value = SolveXPath_Bool(Slider.Visible_Base) == true ? "true" : "false";
                                        
                                        // necessary to propagate value changes in case a slider is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(Slider.Id, Slider.ObjectType, Slider.ReadSwitch, Slider.ReadCase)));
                                    }

                                    // GT visibility of the slider.
                                    if (Slider.GTVisible_Base != "")
                                    {
                                        // Last slider step; subscreen switches follow.
                                        Slider.GTVisible_Value = SolveXPath_Bool(Slider.GTVisible_Base) == true ? "true" : "false";
                                        
                                        // necessary to propagate value changes in case a slider is included in more
                                        // than one keyboard definition.
                                        if (pFireEditedEvents == true)
                                            Screen.SetEdited(new StateMachineObjectDefinition(Screen.Id, new StateMachineItemDefinition(Slider.Id, Slider.ObjectType, Slider.ReadSwitch, Slider.ReadCase)));
                                    }
                                } // foreach (XmlStateMachine_Slider Slider in Screen.Sliders)
                            } // if (Screen.Sliders != null)
                            #endregion

                            #region ---- Solve all subscreen switches of current screen ----
                            // Subscreen content is nested as screen, then switch, then case. Its
                            // edits go to SubScreenCase.SetEdited, not to the screen, and carry
                            // the switch Id and case Id after the element path.
                            if (Screen.SubScreenSwitches != null)
                            {
                                // Each switch is visited in list order; the Screens.Screens loop
                                // continues only after every case of every switch on this screen
                                // is done.
                                foreach (XmlStateMachine_SubScreenSwitch SubScreenSwitch in Screen.SubScreenSwitches)
                                {
                                    #region ---- Solve all subscreencases of current subscreenswitch ----
                                    // A switch with null Cases is skipped without affecting the
                                    // others.
                                    if (SubScreenSwitch.Cases != null)
                                    {
                                        // Each case holds the same element kinds as a screen
                                        // (buttons, picture boxes, labels, progress bars,
                                        // sliders), each guarded against null.
                                        foreach (XmlStateMachine_SubScreenCase SubScreenCase in SubScreenSwitch.Cases)
                                        {
                                            #region ---- Solve all buttons of current subscreencase ----
                                            // Case buttons get ids, visibility, picture boxes and
                                            // labels, with no QR code box step.
                                            if (SubScreenCase.Buttons != null)
                                            {
                                                // The edit path for a case button is the button
                                                // definition, then SubScreenSwitch.Id, then
                                                // SubScreenCase.Id.
                                                foreach (XmlStateMachine_Button Button in SubScreenCase.Buttons)
                                                {
                                                    // Perform XPath Resolving for Button Button of current subscreencase

                                                    if (((Button.PictureId_Base != "-1") && (((Button.PictureId_Value == -1)) | (pReloadValues))))
                                                    {
                                                        // Same -1 caching rule as every other id.
                                                        Button.PictureId_Value = SolveXPath_Int(Button.PictureId_Base);
                                                        
                                                        // necessary to propagate value changes in case a button is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase), SubScreenSwitch.Id, SubScreenCase.Id));
                                                    }

                                                    // GT picture id of the case button.
                                                    if (((Button.GTPictureId_Base != "-1") && (((Button.GTPictureId_Value == -1)) | (pReloadValues))))
                                                    {
                                                        // Stored as returned.
                                                        Button.GTPictureId_Value = SolveXPath_Int(Button.GTPictureId_Base);
                                                        
                                                        // necessary to propagate value changes in case a button is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase), SubScreenSwitch.Id, SubScreenCase.Id));
                                                    }

                                                    // Pressed-state id.
                                                    if (((Button.PressedPictureId_Base != "-1") && (((Button.PressedPictureId_Value == -1)) | (pReloadValues))))
                                                    {
                                                        // Stored unchecked; -1 keeps it unsolved.
                                                        Button.PressedPictureId_Value = SolveXPath_Int(Button.PressedPictureId_Base);
                                                        
                                                        // necessary to propagate value changes in case a button is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase), SubScreenSwitch.Id, SubScreenCase.Id));
                                                    }

                                                    // GT pressed-state id; last integer id of the case
                                                    // button.
                                                    if (((Button.GTPressedPictureId_Base != "-1") && (((Button.GTPressedPictureId_Value == -1)) | (pReloadValues))))
                                                    {
                                                        // With pReloadValues true, all four ids with a real
                                                        // base are solved each call.
                                                        Button.GTPressedPictureId_Value = SolveXPath_Int(Button.GTPressedPictureId_Base);
                                                        
                                                        // necessary to propagate value changes in case a button is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase), SubScreenSwitch.Id, SubScreenCase.Id));
                                                    }

                                                    // Visibility re-solved every call when non-empty.
                                                    if (Button.Visible_Base != "")
                                                    {
                                                        // Stored as "true" or "false".
                                                        Button.Visible_Value = SolveXPath_Bool(Button.Visible_Base) == true ? "true" : "false";
                                                        
                                                        // necessary to propagate value changes in case a button is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase), SubScreenSwitch.Id, SubScreenCase.Id));
                                                    }

                                                    // GT visibility of the case button.
                                                    if (Button.GTVisible_Base != "")
                                                    {
                                                        // Last button-level step; nested picture boxes
                                                        // follow.
                                                        Button.GTVisible_Value = SolveXPath_Bool(Button.GTVisible_Base) == true ? "true" : "false";
                                                        
                                                        // necessary to propagate value changes in case a button is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase), SubScreenSwitch.Id, SubScreenCase.Id));
                                                    }

                                                    // Nested picture box path: picture box, button,
                                                    // switch Id, case Id.
                                                    if (Button.PictureBoxes != null)
                                                    {
                                                        // Plain picture id first, then GT, in this block.
                                                        foreach (XmlStateMachine_PictureBox PictureBox in Button.PictureBoxes)
                                                        {
                                                            // Perform XPath Resolving for PictureBox

                                                            if (((PictureBox.PictureId_Base != "-1") && (((PictureBox.PictureId_Value == -1)) | (pReloadValues))))
                                                            {
                                                                // Stored as returned.
                                                                PictureBox.PictureId_Value = SolveXPath_Int(PictureBox.PictureId_Base);
                                                                
                                                                // necessary to propagate value changes in case a picturebox is included in more
                                                                // than one keyboard definition.
                                                                if (pFireEditedEvents == true)
                                                                    SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                                        SubScreenSwitch.Id,
                                                                        SubScreenCase.Id));
                                                            }

                                                            // GT picture id; independent marker.
                                                            if (((PictureBox.GTPictureId_Base != "-1") && (((PictureBox.GTPictureId_Value == -1)) | (pReloadValues))))
                                                            {
                                                                // Stored unchecked.
                                                                PictureBox.GTPictureId_Value = SolveXPath_Int(PictureBox.GTPictureId_Base);
                                                                
                                                                // necessary to propagate value changes in case a picturebox is included in more
                                                                // than one keyboard definition.
                                                                if (pFireEditedEvents == true)
                                                                    SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                                        SubScreenSwitch.Id,
                                                                        SubScreenCase.Id));
                                                            }

                                                            // Re-solved each call when non-empty.
                                                            if (PictureBox.Visible_Base != "")
                                                            {
                                                                // Stored as a string.
                                                                PictureBox.Visible_Value = SolveXPath_Bool(PictureBox.Visible_Base) == true ? "true" : "false";
                                                                
                                                                // necessary to propagate value changes in case a picturebox is included in more
                                                                // than one keyboard definition.
                                                                if (pFireEditedEvents == true)
                                                                    SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                                        SubScreenSwitch.Id,
                                                                        SubScreenCase.Id));
                                                            }

                                                            // GT visibility of the nested picture box.
                                                            if (PictureBox.GTVisible_Base != "")
                                                            {
                                                                // Last picture box step; the button's labels follow.
                                                                PictureBox.GTVisible_Value = SolveXPath_Bool(PictureBox.GTVisible_Base) == true ? "true" : "false";
                                                                
                                                                // necessary to propagate value changes in case a picturebox is included in more
                                                                // than one keyboard definition.
                                                                if (pFireEditedEvents == true)
                                                                    SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                        new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                                        SubScreenSwitch.Id,
                                                                        SubScreenCase.Id));
                                                            }
                                                        } // foreach (XmlStateMachine_PictureBox PictureBox in Button.PictureBoxes)
                                                    } // if (Button.PictureBoxes != null)

                                                    // Nested labels report label, button, switch Id and
                                                    // case Id.
                                                    if (Button.Labels != null)
                                                    {
                                                        // Up to four solves per label.
                                                        foreach (XmlStateMachine_Label Label in Button.Labels)
                                                        {
                                                            // Perform XPath Resolving for Label
                                                            if (((Label.TextId_Base != "-1") && (((Label.TextId_Value == -1)) | (pReloadValues))))
                                                            {
                                                                // Integer text id under the usual rule.
                                                                Label.TextId_Value = SolveXPath_Int(Label.TextId_Base);
                                                                
                                                                // necessary to propagate value changes in case a label is included in more
                                                                // than one keyboard definition.
                                                                if (pFireEditedEvents == true)
                                                                    SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                                        SubScreenSwitch.Id,
                                                                        SubScreenCase.Id));
                                                            }

                                                            // GT text id.
                                                            if (((Label.GTTextId_Base != "-1") && (((Label.GTTextId_Value == -1)) | (pReloadValues))))
                                                            {
                                                                // Stored as returned.
                                                                Label.GTTextId_Value = SolveXPath_Int(Label.GTTextId_Base);
                                                                
                                                                // necessary to propagate value changes in case a label is included in more
                                                                // than one keyboard definition.
                                                                if (pFireEditedEvents == true)
                                                                    SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                                        SubScreenSwitch.Id,
                                                                        SubScreenCase.Id));
                                                            }

                                                            // Re-solved every call when non-empty.
                                                            if (Label.Visible_Base != "")
                                                            {
                                                                // Stored as "true" or "false".
                                                                Label.Visible_Value = SolveXPath_Bool(Label.Visible_Base) == true ? "true" : "false";
                                                                
                                                                // necessary to propagate value changes in case a label is included in more
                                                                // than one keyboard definition.
                                                                if (pFireEditedEvents == true)
                                                                    SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                                        SubScreenSwitch.Id,
                                                                        SubScreenCase.Id));
                                                            }

                                                            // GT visibility of the label.
                                                            if (Label.GTVisible_Base != "")
                                                            {
                                                                // Last nested step for this case button.
                                                                Label.GTVisible_Value = SolveXPath_Bool(Label.GTVisible_Base) == true ? "true" : "false";
                                                                
                                                                // necessary to propagate value changes in case a label is included in more
                                                                // than one keyboard definition.
                                                                if (pFireEditedEvents == true)
                                                                    SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                        new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                                        new StateMachineItemDefinition(Button.Id, Button.ObjectType, Button.ReadSwitch, Button.ReadCase),
                                                                        SubScreenSwitch.Id,
                                                                        SubScreenCase.Id));
                                                            }
                                                        } // foreach (XmlStateMachine_Label Label in Button.Labels)
                                                    } // if (Button.Labels != null)
                                                } // foreach (XmlStateMachine_Button Button in SubScreenCase.Buttons)
                                            } // if (SubScreenCase.Buttons != null)
                                            #endregion

                                            #region ---- Solve all picture boxes of current subscreencase ----
                                            // Picture boxes placed directly in the case report
                                            // only the picture box, switch Id and case Id.
                                            if (SubScreenCase.PictureBoxes != null)
                                            {
                                                // GT picture id first, then plain.
                                                foreach (XmlStateMachine_PictureBox PictureBox in SubScreenCase.PictureBoxes)
                                                {
                                                    // Perform XPath Resolving for PictureBox PictureBox

                                                    if (((PictureBox.GTPictureId_Base != "-1") && (((PictureBox.GTPictureId_Value == -1)) | (pReloadValues))))
                                                    {
                                                        // Stored as returned.
                                                        PictureBox.GTPictureId_Value = SolveXPath_Int(PictureBox.GTPictureId_Base);
                                                        
                                                        // necessary to propagate value changes in case a picturebox is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }

                                                    // Plain picture id.
                                                    if (((PictureBox.PictureId_Base != "-1") && (((PictureBox.PictureId_Value == -1)) | (pReloadValues))))
                                                    {
                                                        // Skipped once cached unless pReloadValues is true.
                                                        PictureBox.PictureId_Value = SolveXPath_Int(PictureBox.PictureId_Base);
                                                        
                                                        // necessary to propagate value changes in case a picturebox is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }

                                                    // Re-solved each call when non-empty.
                                                    if (PictureBox.Visible_Base != "")
                                                    {
                                                        // Stored as a string.
                                                        PictureBox.Visible_Value = SolveXPath_Bool(PictureBox.Visible_Base) == true ? "true" : "false";
                                                        
                                                        // necessary to propagate value changes in case a picturebox is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }

                                                    // GT visibility.
                                                    if (PictureBox.GTVisible_Base != "")
                                                    {
                                                        // Last picture box step; case labels follow.
                                                        PictureBox.GTVisible_Value = SolveXPath_Bool(PictureBox.GTVisible_Base) == true ? "true" : "false";
                                                        
                                                        // necessary to propagate value changes in case a picturebox is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(PictureBox.Id, PictureBox.ObjectType, PictureBox.ReadSwitch, PictureBox.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }
                                                } // foreach (XmlStateMachine_PictureBox PictureBox in SubScreenCase.PictureBoxes)
                                            } // if (SubScreenCase.PictureBoxes != null)
                                            #endregion

                                            #region ---- Solve all labels of current subscreencase ----
                                            // Case labels report the label, switch Id and case Id.
                                            if (SubScreenCase.Labels != null)
                                            {
                                                // Up to four solves per label.
                                                foreach (XmlStateMachine_Label Label in SubScreenCase.Labels)
                                                {
                                                    // Perform XPath Resolving for Label Label

                                                    if (((Label.TextId_Base != "-1") && (((Label.TextId_Value == -1)) | (pReloadValues))))
                                                    {
                                                        // Integer text id.
                                                        Label.TextId_Value = SolveXPath_Int(Label.TextId_Base);
                                                        
                                                        // necessary to propagate value changes in case a label is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }

                                                    // GT text id with its own marker.
                                                    if (((Label.GTTextId_Base != "-1") && (((Label.GTTextId_Value == -1)) | (pReloadValues))))
                                                    {
                                                        // Stored unchecked.
                                                        Label.GTTextId_Value = SolveXPath_Int(Label.GTTextId_Base);
                                                        
                                                        // necessary to propagate value changes in case a label is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }

                                                    // Re-solved every call when non-empty.
                                                    if (Label.Visible_Base != "")
                                                    {
                                                        // Stored as "true" or "false".
                                                        Label.Visible_Value = SolveXPath_Bool(Label.Visible_Base) == true ? "true" : "false";
                                                        
                                                        // necessary to propagate value changes in case a label is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }

                                                    // GT visibility of the case label.
                                                    if (Label.GTVisible_Base != "")
                                                    {
                                                        // Last label step; progress bars follow.
                                                        Label.GTVisible_Value = SolveXPath_Bool(Label.GTVisible_Base) == true ? "true" : "false";
                                                        
                                                        // necessary to propagate value changes in case a label is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(Label.Id, Label.ObjectType, Label.ReadSwitch, Label.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }
                                                } // foreach (XmlStateMachine_Label Label in SubScreenCase.Labels)
                                            } // if (SubScreenCase.Labels != null)
                                            #endregion

                                            #region ---- Solve all progress bars of current subscreencase ----
                                            // Case progress bars have the same four ids and two
                                            // flags as screen progress bars.
                                            if (SubScreenCase.ProgressBars != null)
                                            {
                                                // The path is bar, switch Id, case Id.
                                                foreach (XmlStateMachine_ProgressBar ProgressBar in SubScreenCase.ProgressBars)
                                                {
                                                    // Perform XPath Resolving for ProgressBar
                                                    if (((ProgressBar.FrontPictureId_Base != "-1") && (((ProgressBar.FrontPictureId_Value == -1)) | (pReloadValues))))
                                                    {
                                                        // Front picture id under the -1 rule.
                                                        ProgressBar.FrontPictureId_Value = SolveXPath_Int(ProgressBar.FrontPictureId_Base);
                                                        
                                                        // necessary to propagate value changes in case a progress bar is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(ProgressBar.Id, ProgressBar.ObjectType, ProgressBar.ReadSwitch, ProgressBar.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }

                                                    // GT front picture id.
                                                    if (((ProgressBar.GTFrontPictureId_Base != "-1") && (((ProgressBar.GTFrontPictureId_Value == -1)) | (pReloadValues))))
                                                    {
                                                        // Stored as returned.
                                                        ProgressBar.GTFrontPictureId_Value = SolveXPath_Int(ProgressBar.GTFrontPictureId_Base);
                                                        
                                                        // necessary to propagate value changes in case a progress bar is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(ProgressBar.Id, ProgressBar.ObjectType, ProgressBar.ReadSwitch, ProgressBar.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }

                                                    // Back picture id.
                                                    if (((ProgressBar.BackPictureId_Base != "-1") && (((ProgressBar.BackPictureId_Value == -1)) | (pReloadValues))))
                                                    {
                                                        // Stored unchecked.
                                                        ProgressBar.BackPictureId_Value = SolveXPath_Int(ProgressBar.BackPictureId_Base);
                                                        
                                                        // necessary to propagate value changes in case a progress bar is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(ProgressBar.Id, ProgressBar.ObjectType, ProgressBar.ReadSwitch, ProgressBar.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }

                                                    // GT back picture id.
                                                    if (((ProgressBar.GTBackPictureId_Base != "-1") && (((ProgressBar.GTBackPictureId_Value == -1)) | (pReloadValues))))
                                                    {
                                                        // With pReloadValues true, solved on each call for
                                                        // any base other than "-1".
                                                        ProgressBar.GTBackPictureId_Value = SolveXPath_Int(ProgressBar.GTBackPictureId_Base);
                                                        
                                                        // necessary to propagate value changes in case a progress bar is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(ProgressBar.Id, ProgressBar.ObjectType, ProgressBar.ReadSwitch, ProgressBar.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }


                                                    // Re-solved every call when non-empty.
                                                    if (ProgressBar.Visible_Base != "")
                                                    {
                                                        // Stored as a string.
                                                        ProgressBar.Visible_Value = SolveXPath_Bool(ProgressBar.Visible_Base) == true ? "true" : "false";
                                                        
                                                        // necessary to propagate value changes in case a progress bar is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(ProgressBar.Id, ProgressBar.ObjectType, ProgressBar.ReadSwitch, ProgressBar.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }

                                                    // GT visibility of the bar.
                                                    if (ProgressBar.GTVisible_Base != "")
                                                    {
                                                        // Last bar step; case sliders follow.
                                                        ProgressBar.GTVisible_Value = SolveXPath_Bool(ProgressBar.GTVisible_Base) == true ? "true" : "false";
                                                        
                                                        // necessary to propagate value changes in case a progress bar is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(ProgressBar.Id, ProgressBar.ObjectType, ProgressBar.ReadSwitch, ProgressBar.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }
                                                } // foreach ProgressBar in SubScreenCase.ProgressBars
                                            } // if (SubScreenCase.ProgressBars != null)
                                            #endregion

                                            #region ---- Solve all sliders of current subscreencase ----
                                            // Case sliders have six ids and two flags, matching
                                            // screen sliders.
                                            if (SubScreenCase.Sliders != null)
                                            {
                                                // The path is slider, switch Id, case Id.
                                                foreach (XmlStateMachine_Slider Slider in SubScreenCase.Sliders)
                                                {
                                                    // Perform XPath Resolving for Slider

                                                    if (((Slider.CursorImageId_Base != "-1") && (((Slider.CursorImageId_Value == -1)) | (pReloadValues))))
                                                    {
                                                        // Cursor image id.
                                                        Slider.CursorImageId_Value = SolveXPath_Int(Slider.CursorImageId_Base);
                                                        
                                                        // necessary to propagate value changes in case a slider is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(Slider.Id, Slider.ObjectType, Slider.ReadSwitch, Slider.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }

                                                    // GT cursor image id.
                                                    if (((Slider.GTCursorImageId_Base != "-1") && (((Slider.GTCursorImageId_Value == -1)) | (pReloadValues))))
                                                    {
                                                        // Stored as returned.
                                                        Slider.GTCursorImageId_Value = SolveXPath_Int(Slider.GTCursorImageId_Base);
                                                        
                                                        // necessary to propagate value changes in case a slider is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(Slider.Id, Slider.ObjectType, Slider.ReadSwitch, Slider.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }

                                                    // Front image id.
                                                    if (((Slider.FrontImageId_Base != "-1") && (((Slider.FrontImageId_Value == -1)) | (pReloadValues))))
                                                    {
                                                        // Stored unchecked.
                                                        Slider.FrontImageId_Value = SolveXPath_Int(Slider.FrontImageId_Base);
                                                        
                                                        // necessary to propagate value changes in case a slider is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(Slider.Id, Slider.ObjectType, Slider.ReadSwitch, Slider.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }

                                                    // GT front image id.
                                                    if (((Slider.GTFrontImageId_Base != "-1") && (((Slider.GTFrontImageId_Value == -1)) | (pReloadValues))))
                                                    {
                                                        // Stored as returned.
                                                        Slider.GTFrontImageId_Value = SolveXPath_Int(Slider.GTFrontImageId_Base);
                                                        
                                                        // necessary to propagate value changes in case a slider is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(Slider.Id, Slider.ObjectType, Slider.ReadSwitch, Slider.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }

                                                    // Back image id.
                                                    if (((Slider.BackImageId_Base != "-1") && (((Slider.BackImageId_Value == -1)) | (pReloadValues))))
                                                    {
                                                        // Stored unchecked.
                                                        Slider.BackImageId_Value = SolveXPath_Int(Slider.BackImageId_Base);
                                                        
                                                        // necessary to propagate value changes in case a slider is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(Slider.Id, Slider.ObjectType, Slider.ReadSwitch, Slider.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }

                                                    // GT back image id; last integer id.
                                                    if (((Slider.GTBackImageId_Base != "-1") && (((Slider.GTBackImageId_Value == -1)) | (pReloadValues))))
                                                    {
                                                        // Stored as returned.
                                                        Slider.GTBackImageId_Value = SolveXPath_Int(Slider.GTBackImageId_Base);
                                                        
                                                        // necessary to propagate value changes in case a slider is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(Slider.Id, Slider.ObjectType, Slider.ReadSwitch, Slider.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }


                                                    // Re-solved every call when non-empty.
                                                    if (Slider.Visible_Base != "")
                                                    {
                                                        // Stored as "true" or "false".
                                                        Slider.Visible_Value = SolveXPath_Bool(Slider.Visible_Base) == true ? "true" : "false";
                                                        
                                                        // necessary to propagate value changes in case a slider is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(Slider.Id, Slider.ObjectType, Slider.ReadSwitch, Slider.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }

                                                    // GT visibility; this is the last element step of
                                                    // the whole walk.
                                                    if (Slider.GTVisible_Base != "")
                                                    {
                                                        // After this, the loops unwind to the next slider,
                                                        // case, switch and screen, and the method returns
                                                        // when all are done.
                                                        Slider.GTVisible_Value = SolveXPath_Bool(Slider.GTVisible_Base) == true ? "true" : "false";
                                                        
                                                        // necessary to propagate value changes in case a slider is included in more
                                                        // than one keyboard definition.
                                                        if (pFireEditedEvents == true)
                                                            SubScreenCase.SetEdited(new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(Slider.Id, Slider.ObjectType, Slider.ReadSwitch, Slider.ReadCase),
                                                                SubScreenSwitch.Id,
                                                                SubScreenCase.Id));
                                                    }
                                                } // foreach (XmlStateMachine_Slider Slider in SubScreenCase.Sliders)
                                            } // if (SubScreenCase.Sliders != null)
                                            #endregion
                                        } // foreach (XmlStateMachine_SubScreenCase SubScreenCase in SubScreenSwitch.Cases)
                                    } // if (SubScreenSwitch.Cases != null)
                                    #endregion
                                } // foreach (XmlStateMachine_SubScreenSwitch SubScreenSwitch in Screen.SubScreenSwitches)
                            }
                            #endregion
                        } // foreach (XmlStateMachine_Screen Screen in Screens.Screens)
                    } // if (Screens != null)

                    #endregion
                } // if ((StateMachineXml != null) && (StateMachineXml.Body != null))
            }
            catch (Exception Exc)
            {
                // The exception is not rethrown. WriteException's return value becomes the result,
                // and any values solved before the failure stay in place.
                RetCode = GigaTouchGlobal.WriteException(Exc);
            }

            // Returns Ok after a full walk, including when StateMachineXml, its Body or every
            // collection is null and nothing was solved.
            return RetCode;
        }

    }
}
