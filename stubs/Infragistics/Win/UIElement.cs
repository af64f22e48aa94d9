// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the element tree a control is drawn from, used by the code to find what lies under the mouse.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public class UIElement
    {
        private readonly List<UIElement> childElements = new List<UIElement>();

        public UIElement(UIElement parent, Control control, Rectangle rect, object context)
        {
            this.Parent = parent;
            this.Control = control ?? (parent != null ? parent.Control : null);
            this.Rect = rect;
            this.Context = context;
            if (parent != null)
                parent.childElements.Add(this);
        }

        public UIElement Parent { get; private set; }

        /// <summary>The control the element is drawn on.</summary>
        public Control Control { get; private set; }

        /// <summary>The element's bounds in the control's client coordinates.</summary>
        public Rectangle Rect { get; set; }

        /// <summary>The object the element shows (a row, a cell, a node ...).</summary>
        public object Context { get; protected set; }

        public List<UIElement> ChildElements { get { return childElements; } }

        public UIElement ElementFromPoint(Point point)
        {
            return ElementFromPoint(point, UIElementInputType.Mouse);
        }

        /// <summary>The innermost element whose bounds hold the point, or null.</summary>
        public virtual UIElement ElementFromPoint(Point point, UIElementInputType inputType)
        {
            if (!Rect.Contains(point))
                return null;
            for (int i = childElements.Count - 1; i >= 0; i--)
            {
                UIElement found = childElements[i].ElementFromPoint(point, inputType);
                if (found != null)
                    return found;
            }
            return this;
        }

        /// <summary>The nearest context of the given type, from this element up to the root.</summary>
        public object GetContext(Type type)
        {
            for (UIElement element = this; element != null; element = element.Parent)
            {
                if (element.Context != null && type.IsInstanceOfType(element.Context))
                    return element.Context;
            }
            return null;
        }
    }

    public class UIElementEventArgs : EventArgs
    {
        public UIElementEventArgs(UIElement element)
        {
            this.Element = element;
        }

        public UIElement Element { get; private set; }
    }

    public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);
}
