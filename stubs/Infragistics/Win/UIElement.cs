// Stand-in for the third-party UI suite's UI element: a drawn part of a control (its rectangle, parent and child
// elements) and the objects it stands for (its context), looked up through its ancestors.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win
{
    public class UIElement
    {
        /// <summary>The objects the element stands for (a header, a cell, the rows), searched by GetContext.</summary>
        internal readonly List<object> Contexts = new List<object>();

        public UIElement(UIElement parent)
        {
            Parent = parent;
            ChildElements = new UIElementsCollection();
        }

        public UIElement Parent { get; private set; }
        public UIElementsCollection ChildElements { get; private set; }
        public Rectangle Rect { get; set; }

        /// <summary>The first element of the type (or a type derived from it) below this one, depth first; null if none.</summary>
        public UIElement GetDescendant(Type type)
        {
            foreach (UIElement child in ChildElements)
            {
                if (type.IsInstanceOfType(child))
                    return child;
                UIElement found = child.GetDescendant(type);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>The nearest element of the type above this one; null if none.</summary>
        public UIElement GetAncestor(Type type)
        {
            for (UIElement element = Parent; element != null; element = element.Parent)
                if (type.IsInstanceOfType(element))
                    return element;
            return null;
        }

        /// <summary>The deepest element below this one (or this one) whose rectangle holds the point; null if none.</summary>
        public virtual UIElement ElementFromPoint(Point point)
        {
            foreach (UIElement child in ChildElements)
            {
                UIElement found = child.ElementFromPoint(point);
                if (found != null)
                    return found;
            }
            return Rect.Contains(point) ? this : null;
        }

        /// <summary>The item the user selects through this element (a grid row), from its contexts; null if none.</summary>
        public Infragistics.Shared.ISelectableItem SelectableItem
        {
            get { return GetContext(typeof(Infragistics.Shared.ISelectableItem)) as Infragistics.Shared.ISelectableItem; }
        }

        /// <summary>The context object of the type of this element or, failing that, of its nearest ancestor that has one.</summary>
        public object GetContext(Type type)
        {
            for (UIElement element = this; element != null; element = element.Parent)
                foreach (object context in element.Contexts)
                    if (type.IsInstanceOfType(context))
                        return context;
            return null;
        }

        /// <summary>Redraws the element's area (elements that know their control override it).</summary>
        public virtual void Invalidate(bool recursive) { }
    }
}
