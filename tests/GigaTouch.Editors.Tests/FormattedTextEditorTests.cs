using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GigaTouch.Editors.Tests
{
    /// <summary>
    /// The text editor of format strings: the arrow keys move the selection to the editable
    /// character on their side, stepping over a format specifier ('%', width, precision and type).
    /// </summary>
    public class FormattedTextEditorTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        [Fact]
        public void ArrowKeysMoveToTheEditableCharacterOnTheirSide()
        {
            Type type = typeof(frmMain).Assembly.GetType("GigaTouch.Editors.CFormattedUltraTextEditor");
            PropertyInfo selectionStart = type.GetProperty("SelectionStart");
            using (Control editor = (Control)Activator.CreateInstance(type, true))
            {
                type.GetMethod("Init").Invoke(editor, new object[] { "a%db" });
                type.GetMethod("OnBeforeEnterEditMode", Private).Invoke(editor, new object[] { new CancelEventArgs() });
                MethodInfo keyDown = type.GetMethod("OnKeyDown", Private);

                selectionStart.SetValue(editor, 3);
                keyDown.Invoke(editor, new object[] { new KeyEventArgs(Keys.Left) });
                Assert.Equal(0, selectionStart.GetValue(editor));

                keyDown.Invoke(editor, new object[] { new KeyEventArgs(Keys.Right) });
                Assert.Equal(3, selectionStart.GetValue(editor));

                type.GetMethod("Init").Invoke(editor, new object[] { "a%5.2fb" });
                type.GetMethod("OnBeforeEnterEditMode", Private).Invoke(editor, new object[] { new CancelEventArgs() });
                selectionStart.SetValue(editor, 0);
                keyDown.Invoke(editor, new object[] { new KeyEventArgs(Keys.Right) });
                Assert.Equal(6, selectionStart.GetValue(editor));
            }
        }

        [Fact]
        public void TypedKeysStoreTheirCharacterAndControlKeysNothing()
        {
            Type type = typeof(frmMain).Assembly.GetType("GigaTouch.Editors.CFormattedUltraTextEditor");
            PropertyInfo selectionStart = type.GetProperty("SelectionStart");
            using (Control editor = (Control)Activator.CreateInstance(type, true))
            {
                type.GetMethod("Init").Invoke(editor, new object[] { "a%db" });
                type.GetMethod("OnBeforeEnterEditMode", Private).Invoke(editor, new object[] { new CancelEventArgs() });
                MethodInfo keyDown = type.GetMethod("OnKeyDown", Private);
                MethodInfo keyPress = type.GetMethod("OnKeyPress", Private);

                foreach (var key in new[] { Tuple.Create(Keys.X, 'x'), Tuple.Create(Keys.Enter, '\r'), Tuple.Create(Keys.Back, '\b') })
                {
                    selectionStart.SetValue(editor, 3);
                    KeyEventArgs down = new KeyEventArgs(key.Item1);
                    keyDown.Invoke(editor, new object[] { down });
                    if (!down.SuppressKeyPress)
                        keyPress.Invoke(editor, new object[] { new KeyPressEventArgs(key.Item2) });
                }
                Assert.Equal("a%dx", editor.Text);
            }
        }
    }
}
