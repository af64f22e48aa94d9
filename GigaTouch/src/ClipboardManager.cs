/*
 * Keeps one copied object in a static field for the whole process, separate from the system
 * clipboard, and reports problems through a shared list of messages. CopyToClipboard classifies
 * its argument by runtime type name, wraps package grid rows, and replaces any earlier object.
 * PasteFromClipboard hands back the stored object without removing it, so it can be pasted
 * repeatedly until Clear runs. Callers read errorMessages after either call, because both methods
 * catch exceptions and report failures there rather than throwing.
 */
namespace GigaTouch {
    using Infragistics.Win.UltraWinGrid;
    using System;
    using System.Collections.Generic;

    internal static class ClipboardManager {
        /// <summary>
        /// Single stored object; each successful copy overwrites it.
        /// </summary>
        private static object clipboardObj;
        public static List<string> errorMessages;

        /// <summary>
        /// Matching uses only the simple type name, uppercased, so any class named String,
        /// TripleString and so on in any namespace matches. Null and unlisted types give None.
        /// </summary>
        private static ClipboardObjType GetObjectType(object obj) {
            if (obj != null) {
                switch (obj.GetType().Name.ToUpperInvariant()) {
                    case "ULTRAGRIDROW":
                        return ClipboardObjType.GridRow;

                    case "STRING":
                        return ClipboardObjType.String;

                    case "TRIPLESTRING":
                        return ClipboardObjType.TripleString;

                    case "STRINGVERSIONSTRING":
                        return ClipboardObjType.StringVersionString;

                    case "REPOSITORYNODE":
                        return ClipboardObjType.RepositoryNode;
                }
                return ClipboardObjType.None;
            }
            return ClipboardObjType.None;
        }

        public static void Clear() {
            clipboardObj = null;
            errorMessages = null;
        }

        /// <summary>
        /// An object of an unlisted type leaves ok as Fail, adds no message and keeps the existing
        /// clipboard object. Success does not reset errorMessages, so messages from an earlier call
        /// remain.
        /// </summary>
        public static GigaTouchGlobal.RetCodes CopyToClipboard(object obj) {
            GigaTouchGlobal.RetCodes ok = GigaTouchGlobal.RetCodes.Fail;
            try {
                switch (GetObjectType(obj)) {
                    case ClipboardObjType.GridRow: {
                        UltraGridRow row = (UltraGridRow)obj;
                        // Only rows whose Type cell holds Package are copied; for any other row
                        // the message list is replaced with a single localized message. A missing
                        // cell or a value of another type throws and is caught below.
                        if (((GigaTouchGlobal.ArchiveObject)row.Cells["Type"].Value) == GigaTouchGlobal.ArchiveObject.Package) {
                            clipboardObj = new PackageClipboardInfo((GigaTouch.Package.RepositoryNode)row.Cells["RepositoryNode"].Value);
                            ok = GigaTouchGlobal.RetCodes.Ok;
                            break;
                        }
                        errorMessages = new List<string>();
                        errorMessages.Add(GigaTouch.Localization.LocalizationManager.GetString("CannotCopyNoMMIRow"));
                        return GigaTouchGlobal.RetCodes.Fail;
                    }
                    case ClipboardObjType.String:
                        clipboardObj = (string)obj;
                        ok = GigaTouchGlobal.RetCodes.Ok;
                        break;

                    case ClipboardObjType.TripleString:
                        clipboardObj = (TripleString)obj;
                        ok = GigaTouchGlobal.RetCodes.Ok;
                        break;

                    case ClipboardObjType.StringVersionString:
                        clipboardObj = (PackageClipboardInfo)obj;
                        ok = GigaTouchGlobal.RetCodes.Ok;
                        break;

                    case ClipboardObjType.RepositoryNode:
                        clipboardObj = (GigaTouch.Package.RepositoryNode)obj;
                        ok = GigaTouchGlobal.RetCodes.Ok;
                        break;
                }
            }
            catch (Exception exception) {
                // The return code comes from WriteException, and the message is appended to any
                // list already present.
                ok = GigaTouchGlobal.WriteException(exception);
                if (errorMessages == null) {
                    errorMessages = new List<string>();
                }
                errorMessages.Add(exception.Message);
            }
            return ok;
        }

        public static object PasteFromClipboard() {
            // This local shadows the static field, which is why the field is read through the
            // class name.
            object clipboardObj = null;
            // Every paste starts a new message list, so it drops messages left by an earlier copy.
            errorMessages = new List<string>();
            try {
                if (ClipboardManager.clipboardObj != null) {
                    clipboardObj = ClipboardManager.clipboardObj;
                }
                else {
                    errorMessages.Add(GigaTouch.Localization.LocalizationManager.GetString("EmptyClipboard"));
                }
            }
            catch (Exception exception) {
                GigaTouchGlobal.WriteException(exception);
                errorMessages.Add(exception.Message);
            }
            return clipboardObj;
        }

        private enum ClipboardObjType {
            Unknown,
            None,
            GridRow,
            String,
            TripleString,
            StringVersionString,
            RepositoryNode
        }
    }
}
