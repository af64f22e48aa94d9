using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GigaTouch.Editors.Tests
{
    /// <summary>
    /// The text editor of format strings: the arrow keys move the selection to the editable
    /// character on their side, stepping over a format specifier ('%', width, precision and type);
    /// a typed key stores its character there, and a control key nothing.
    /// </summary>
    public class FormattedTextEditorTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private static readonly Type EditorType = typeof(frmMain).Assembly.GetType("GigaTouch.Editors.CFormattedUltraTextEditor");
        private static readonly PropertyInfo SelectionStart = EditorType.GetProperty("SelectionStart");
        private static readonly MethodInfo KeyDown = EditorType.GetMethod("OnKeyDown", Private);

        /// <summary>Gives pEditor pText, as Init does, and enters its edit mode, which marks what is editable.</summary>
        private static void Start(Control pEditor, string pText)
        {
            EditorType.GetMethod("Init").Invoke(pEditor, new object[] { pText });
            EditorType.GetMethod("OnBeforeEnterEditMode", Private).Invoke(pEditor, new object[] { new CancelEventArgs() });
        }

        [Fact]
        public void ArrowKeysMoveToTheEditableCharacterOnTheirSide()
        {
            using (Control editor = (Control)Activator.CreateInstance(EditorType, true))
            {
                Start(editor, "a%db");

                SelectionStart.SetValue(editor, 3);
                KeyDown.Invoke(editor, new object[] { new KeyEventArgs(Keys.Left) });
                Assert.Equal(0, SelectionStart.GetValue(editor));

                KeyDown.Invoke(editor, new object[] { new KeyEventArgs(Keys.Right) });
                Assert.Equal(3, SelectionStart.GetValue(editor));

                Start(editor, "a%5.2fb");
                SelectionStart.SetValue(editor, 0);
                KeyDown.Invoke(editor, new object[] { new KeyEventArgs(Keys.Right) });
                Assert.Equal(6, SelectionStart.GetValue(editor));
            }
        }

        [Fact]
        public void TypedKeysStoreTheirCharacterAndControlKeysNothing()
        {
            using (Control editor = (Control)Activator.CreateInstance(EditorType, true))
            {
                Start(editor, "a%db");
                MethodInfo keyPress = EditorType.GetMethod("OnKeyPress", Private);

                foreach (var key in new[] { Tuple.Create(Keys.X, 'x'), Tuple.Create(Keys.Enter, '\r'), Tuple.Create(Keys.Back, '\b') })
                {
                    SelectionStart.SetValue(editor, 3);
                    KeyEventArgs down = new KeyEventArgs(key.Item1);
                    KeyDown.Invoke(editor, new object[] { down });
                    if (!down.SuppressKeyPress)
                        keyPress.Invoke(editor, new object[] { new KeyPressEventArgs(key.Item2) });
                }
                Assert.Equal("a%dx", editor.Text);
            }
        }
    }
}
