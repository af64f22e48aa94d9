// Stand-in for Microsoft.WindowsAPICodePack.Shell, written from the callers in GigaTouch:
// shell items over the file system (files, folders, drives) and the Computer folder, which lists
// the drives. ExplorerBrowser lists a container's entries through GetChildren.

using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public abstract class ShellObject
    {
        private ShellProperties properties;

        internal ShellObject(string parsingName, string name)
        {
            ParsingName = parsingName;
            Name = name;
        }

        /// <summary>Display name: the file or folder name, or the drive's root.</summary>
        public string Name { get; }

        /// <summary>Full path of a file system item, or the shell's name of a virtual folder.</summary>
        public string ParsingName { get; }

        public ShellProperties Properties => properties ?? (properties = new ShellProperties(this));

        /// <summary>Display name of a path: its last part, or the whole path for a root.</summary>
        internal static string NameOfPath(string path)
        {
            string name = Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
            return name == "" ? path : name;
        }
    }

    public abstract class ShellContainer : ShellObject
    {
        internal ShellContainer(string parsingName, string name)
            : base(parsingName, name)
        {
        }

        /// <summary>Entries shown when the container is browsed.</summary>
        internal abstract IEnumerable<ShellObject> GetChildren();
    }

    public abstract class ShellFolder : ShellContainer
    {
        internal ShellFolder(string parsingName, string name)
            : base(parsingName, name)
        {
        }
    }

    public class ShellFileSystemFolder : ShellFolder
    {
        private ShellFileSystemFolder(string path)
            : base(path, NameOfPath(path))
        {
        }

        /// <summary>The folder at the path; throws DirectoryNotFoundException when there is none.</summary>
        public static ShellFileSystemFolder FromFolderPath(string path)
        {
            string absPath = Path.GetFullPath(path);
            if (!Directory.Exists(absPath))
                throw new DirectoryNotFoundException("The directory \"" + path + "\" does not exist.");
            return new ShellFileSystemFolder(absPath);
        }

        /// <summary>Subfolders first, then files, each sorted by name.</summary>
        internal override IEnumerable<ShellObject> GetChildren()
        {
            List<ShellObject> children = new List<ShellObject>();
            string[] folders = Directory.GetDirectories(ParsingName);
            string[] files = Directory.GetFiles(ParsingName);
            Array.Sort(folders, StringComparer.OrdinalIgnoreCase);
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            foreach (string folder in folders) children.Add(new ShellFileSystemFolder(folder));
            foreach (string file in files) children.Add(new ShellFile(file));
            return children;
        }
    }

    public class ShellFile : ShellObject
    {
        internal ShellFile(string path)
            : base(path, NameOfPath(path))
        {
        }

        /// <summary>The file at the path; throws FileNotFoundException when there is none.</summary>
        public static ShellFile FromFilePath(string path)
        {
            string absPath = Path.GetFullPath(path);
            if (!File.Exists(absPath))
                throw new FileNotFoundException("The file \"" + path + "\" does not exist.", path);
            return new ShellFile(absPath);
        }
    }

    public static class KnownFolders
    {
        /// <summary>The Computer folder, whose entries are the ready drives.</summary>
        public static ShellContainer Computer => new ComputerFolder();

        private class ComputerFolder : ShellFolder
        {
            public ComputerFolder()
                : base("::{20D04FE0-3AEA-1069-A2D8-08002B30309D}", "Computer")
            {
            }

            internal override IEnumerable<ShellObject> GetChildren()
            {
                List<ShellObject> children = new List<ShellObject>();
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    if (drive.IsReady) children.Add(ShellFileSystemFolder.FromFolderPath(drive.RootDirectory.FullName));
                }
                return children;
            }
        }
    }
}
