using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GigaTouch.PopupScreen;
using Xunit;

namespace GigaTouch.Screens.Tests
{
    /// <summary>
    /// Starts the program's static state the way Program.Main does before it opens the main form
    /// (InitApplication: user folder, configurations, log, localization, temporary folder,
    /// repository, resources), with the user folder under HOME set by the run settings, and
    /// closes it afterwards (CloseApplication).
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        /// <summary>The folder of HOME and TMPDIR, as the run settings give it.</summary>
        private static readonly string TestsRoot = Path.GetDirectoryName(Environment.GetEnvironmentVariable("HOME"));

        public ProgramFixture()
        {
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("HOME"));
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("TMPDIR"));
            // No splash screen: it is a separate window the tests don't drive.
            SetMember(null, "showSplash", false);
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, ProgramType.GetMethod("InitApplication", All).Invoke(null, null));
            // The startup check for updates would go to the network.
            SetMember(GetMember(null, "UserConfig"), "CheckForUpgradesOnStartUp", false);
            // A first start shows the change log popup; these tests start as a later start does.
            SetMember(null, "VersionChanged", false);
        }

        public void Dispose()
        {
            ProgramType.GetMethod("CloseApplication", All).Invoke(null, null);
            if (TestsRoot.EndsWith("GigaTouch.Screens.Tests"))
                try { Directory.Delete(TestsRoot, true); } catch (IOException) { }
        }

        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        /// <summary>The program's Program class (internal to the program).</summary>
        public static readonly Type ProgramType = typeof(frmMain).Assembly.GetType("GigaTouch.Program");

        /// <summary>A field or property of pTarget, or of Program when pTarget is null.</summary>
        public static object GetMember(object pTarget, string pName)
        {
            Type type = pTarget == null ? ProgramType : pTarget.GetType();
            PropertyInfo property = type.GetProperty(pName, All);
            return property != null ? property.GetValue(pTarget) : type.GetField(pName, All).GetValue(pTarget);
        }

        public static void SetMember(object pTarget, string pName, object pValue)
        {
            Type type = pTarget == null ? ProgramType : pTarget.GetType();
            PropertyInfo property = type.GetProperty(pName, All);
            if (property != null)
                property.SetValue(pTarget, pValue);
            else
                type.GetField(pName, All).SetValue(pTarget, pValue);
        }

        /// <summary>The first control of type T inside pParent, as the user finds it on the form.</summary>
        public static T Find<T>(Control pParent) where T : Control
        {
            foreach (Control child in pParent.Controls)
            {
                if (child is T found)
                    return found;
                T inner = Find<T>(child);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        /// <summary>
        /// Lets the forms handle their pending window messages (layout, paint, clicks), then
        /// raises Idle as the program's message loop does when it has nothing left to do.
        /// </summary>
        public static void Pump()
        {
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                Application.RaiseIdle(EventArgs.Empty);
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// An Application.Idle handler that runs pUser once, on the first pass that finds a popup
        /// showing, and then unhooks itself. The caller hooks it, and unhooks it when done.
        /// </summary>
        public static EventHandler OnPopup(Action<frmPopup> pUser)
        {
            EventHandler user = null;
            user = (sender, e) =>
            {
                frmPopup popup = Application.OpenForms.OfType<frmPopup>().FirstOrDefault(f => f.Visible);
                if (popup == null)
                    return;
                Application.Idle -= user;
                pUser(popup);
            };
            return user;
        }

        /// <summary>
        /// A person's left click at a point of a control: the button-down and button-up messages
        /// the window system delivers, handled by the control as a real click.
        /// </summary>
        public static void Click(Control pControl, System.Drawing.Point pPoint)
        {
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            IntPtr lParam = (IntPtr)((pPoint.Y << 16) | (pPoint.X & 0xFFFF));
            object down = Message.Create(pControl.Handle, 0x0201 /* WM_LBUTTONDOWN */, (IntPtr)1, lParam);
            wndProc.Invoke(pControl, new object[] { down });
            object up = Message.Create(pControl.Handle, 0x0202 /* WM_LBUTTONUP */, IntPtr.Zero, lParam);
            wndProc.Invoke(pControl, new object[] { up });
            Pump();
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}
