// Stand-in for Microsoft.WindowsAPICodePack.Shell.PropertySystem, written from the callers in
// GigaTouch: the one system property the program reads, System.ParsingPath.

namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem
{
    public class ShellProperties
    {
        internal ShellProperties(ShellObject shellObject)
        {
            System = new PropertySystem(shellObject);
        }

        /// <summary>Properties of the System.* group.</summary>
        public PropertySystem System { get; }

        public class PropertySystem
        {
            internal PropertySystem(ShellObject shellObject)
            {
                ParsingPath = new ShellProperty<string>(shellObject.ParsingName);
            }

            /// <summary>System.ParsingPath: the full path of a file system item.</summary>
            public ShellProperty<string> ParsingPath { get; }
        }
    }

    public class ShellProperty<T>
    {
        internal ShellProperty(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
