using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Infragistics.Win.UltraWinTree;

using GigaTouch;

namespace PopupScreen
{
    /// <summary>
    /// Icon sizes asked of the shell: 16 px for the detail and list views, 32 px for the others.
    /// </summary>
    public enum IconSize
    {
        Small = 0,
        Large = 1
    }

    /// <summary>
    /// File system helper of the explorer panel and popup: drives, folders and files of a tree
    /// node, the texts of their columns and the shell icons of files. Off Windows there is no
    /// shell: icons are then read from the file alone, and types are named by their extension.
    /// </summary>
    public class FileSystemSupport
    {
        #region shell
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        private const uint SHGFI_ICON = 0x000000100;
        private const uint SHGFI_TYPENAME = 0x000000400;
        private const uint SHGFI_LARGEICON = 0x000000000;
        private const uint SHGFI_SMALLICON = 0x000000001;
        private const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);
        #endregion

        /// <summary>
        /// Native icon handles whose icons are still shown. The callers hand them here instead of
        /// releasing them; they are destroyed when this helper is collected.
        /// </summary>
        private List<IntPtr> iconHandles = new List<IntPtr>();

        public List<IntPtr> IconHandles
        {
            get { return iconHandles; }
        }

        ~FileSystemSupport()
        {
            if (IsWindows)
            {
                foreach (IntPtr handle in iconHandles)
                {
                    DestroyIcon(handle);
                }
            }
            iconHandles.Clear();
        }

        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        #region drives
        /// <summary>
        /// Root of every logical drive, for example "C:\".
        /// </summary>
        public string[] GetLogicalDrives()
        {
            return Directory.GetLogicalDrives();
        }

        /// <summary>
        /// A drive that is not ready still gives its type; a root that names no drive gives
        /// Unknown, and the callers leave it out.
        /// </summary>
        public GigaTouchGlobal.DriveType GetDriveType(string pDrive)
        {
            GigaTouchGlobal.DriveType driveType = GigaTouchGlobal.DriveType.Unknown;

            switch (new DriveInfo(pDrive).DriveType)
            {
                case System.IO.DriveType.CDRom:
                    driveType = GigaTouchGlobal.DriveType.CDRom;
                    break;
                case System.IO.DriveType.Fixed:
                case System.IO.DriveType.Ram:
                    driveType = GigaTouchGlobal.DriveType.Fixed;
                    break;
                case System.IO.DriveType.Network:
                    driveType = GigaTouchGlobal.DriveType.Remote;
                    break;
                case System.IO.DriveType.Removable:
                    driveType = GigaTouchGlobal.DriveType.Removable;
                    break;
            }

            return driveType;
        }

        /// <summary>
        /// Name of a drive type as the tree shows it before the letter: "Local Disk (C:)".
        /// </summary>
        public string GetDisplayString(GigaTouchGlobal.DriveType pDriveType)
        {
            string displayString = "";

            switch (pDriveType)
            {
                case GigaTouchGlobal.DriveType.CDRom:
                    displayString = "CD Drive";
                    break;
                case GigaTouchGlobal.DriveType.Fixed:
                    displayString = "Local Disk";
                    break;
                case GigaTouchGlobal.DriveType.Remote:
                    displayString = "Network Drive";
                    break;
                case GigaTouchGlobal.DriveType.Removable:
                    displayString = "Removable Disk";
                    break;
            }

            return displayString;
        }

        /// <summary>
        /// Letters of the attributes column, in the order R H S A C E; "" for none of them.
        /// </summary>
        public string GetDisplayString(FileAttributes pAttributes)
        {
            StringBuilder letters = new StringBuilder();

            if ((pAttributes & FileAttributes.ReadOnly) != 0) letters.Append('R');
            if ((pAttributes & FileAttributes.Hidden) != 0) letters.Append('H');
            if ((pAttributes & FileAttributes.System) != 0) letters.Append('S');
            if ((pAttributes & FileAttributes.Archive) != 0) letters.Append('A');
            if ((pAttributes & FileAttributes.Compressed) != 0) letters.Append('C');
            if ((pAttributes & FileAttributes.Encrypted) != 0) letters.Append('E');

            return letters.ToString();
        }
        #endregion

        #region folders and files
        /// <summary>
        /// Sub-folders of the folder in the node's Tag, or none when the Tag holds no folder.
        /// </summary>
        public DirectoryInfo[] GetDirectories(UltraTreeNode pNode)
        {
            DirectoryInfo directory = pNode.Tag as DirectoryInfo;

            return directory != null ? directory.GetDirectories() : new DirectoryInfo[0];
        }

        /// <summary>
        /// Files of the folder in the node's Tag, or none when the Tag holds no folder.
        /// </summary>
        public FileInfo[] GetFiles(UltraTreeNode pNode)
        {
            DirectoryInfo directory = pNode.Tag as DirectoryInfo;

            return directory != null ? directory.GetFiles() : new FileInfo[0];
        }

        /// <summary>
        /// Type name of a file as the shell gives it ("Text Document"). Off Windows, or when the
        /// shell knows no name, the extension names it as Windows does: "TXT File", or "File"
        /// for a file without extension.
        /// </summary>
        public string GetFileType(string pFullFileName)
        {
            string typeName = "";

            if (IsWindows)
            {
                SHFILEINFO info = new SHFILEINFO();
                SHGetFileInfo(pFullFileName, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), SHGFI_TYPENAME | SHGFI_USEFILEATTRIBUTES);
                typeName = info.szTypeName;
            }

            if (string.IsNullOrEmpty(typeName))
            {
                string extension = Path.GetExtension(pFullFileName).TrimStart('.');
                typeName = extension != "" ? extension.ToUpper() + " File" : "File";
            }

            return typeName;
        }
        #endregion

        #region icons
        /// <summary>
        /// Icon of the file itself (executables, icons, bitmaps). The native handle comes back in
        /// pIconHandle for the caller to hand to IconHandles; it is IntPtr.Zero when there is none.
        /// </summary>
        public Icon IconFromFile(string pFullFileName, IconSize pSize, out IntPtr pIconHandle)
        {
            pIconHandle = IntPtr.Zero;

            if (!IsWindows)
            {
                return Icon.ExtractAssociatedIcon(pFullFileName);
            }

            return ShellIcon(pFullFileName, 0, SHGFI_ICON | SizeFlag(pSize), out pIconHandle);
        }

        /// <summary>
        /// Icon the shell shows for files of an extension (".txt"). Off Windows no such
        /// association exists and null is returned, which leaves the item without an image.
        /// </summary>
        public Icon IconFromFileExtension(string pExtension, IconSize pSize, out IntPtr pIconHandle)
        {
            pIconHandle = IntPtr.Zero;

            if (!IsWindows)
            {
                return null;
            }

            return ShellIcon(pExtension, FILE_ATTRIBUTE_NORMAL, SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | SizeFlag(pSize), out pIconHandle);
        }

        private static uint SizeFlag(IconSize pSize)
        {
            return pSize == IconSize.Small ? SHGFI_SMALLICON : SHGFI_LARGEICON;
        }

        private static Icon ShellIcon(string pPath, uint pAttributes, uint pFlags, out IntPtr pIconHandle)
        {
            SHFILEINFO info = new SHFILEINFO();

            SHGetFileInfo(pPath, pAttributes, ref info, (uint)Marshal.SizeOf(info), pFlags);
            pIconHandle = info.hIcon;

            return pIconHandle != IntPtr.Zero ? Icon.FromHandle(pIconHandle) : null;
        }
        #endregion
    }
}
