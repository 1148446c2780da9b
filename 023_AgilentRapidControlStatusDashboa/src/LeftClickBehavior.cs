using System;
using System.Windows;
using System.Windows.Input;

namespace Agilent.RapidControl.StatusDashboard
{
    /// <summary>
    /// Simple helper class for binding left mouse click to a command object.  
    /// </summary>
    public static class LeftClickBehavior
    {
        /// <summary>
        /// The LeftClick attached property for binding a command to a element.
        /// </summary>
        public static DependencyProperty LeftClickCommandProperty = DependencyProperty.RegisterAttached("LeftClick",
            typeof(ICommand), typeof(LeftClickBehavior),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(LeftClickChanged)));

        ///<summary>
        ///Returns the command that has the left click command property set for the given target object
        ///</summary>
        ///<param name="target">target object</param>
        public static ICommand GetLeftClick(DependencyObject target)
        {
            // The registered name "LeftClick" must match the Get/Set method names for XAML to
            // recognise the attached property.
            return (ICommand)target.GetValue(LeftClickCommandProperty);
        }

        /// <summary>
        /// Sets the command to be bound to the given target objects left click command property for responding to left click events.
        /// </summary>
        /// <param name="target">target dependency property object</param>
        /// <param name="value">command to assign to target object</param>
        public static void SetLeftClick(DependencyObject target, ICommand value)
        {
            target.SetValue(LeftClickCommandProperty, value);
        }

        /// <summary>
        /// Left Click Changed method that registers itself to left mouse button up for FrameworkElements to execute agains the bound command on mouse up.
        /// </summary>
        /// <param name="target">target dependency property object</param>
        /// <param name="e">dependency property change event</param>
        private static void LeftClickChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            // Targets that are not UIElements are ignored, so setting the property on them does
            // nothing.
            UIElement element = target as UIElement;
            if (element != null)
            {
                //When the command property is set, add the left mouse event button up to a handler
                if (e.NewValue != null && e.OldValue == null)
                {
                    // Subscribe only on the null to non-null transition. Swapping one command for
                    // another keeps the single existing handler instead of adding a second.
                    element.MouseLeftButtonUp += ElementMouseLeftButtonUp;
                }
                //When the command is set to null, unregistter the handler
                else if (e.NewValue == null && e.OldValue != null)
                {
                    // Unsubscribe only when the command is cleared, which keeps exactly one
                    // handler per element.
                    element.MouseLeftButtonUp -= ElementMouseLeftButtonUp;
                }
            }
        }
        
        /// <summary>
        /// When the event is fired on left mouse button up, will fire the command to execute.
        /// </summary>
        /// <param name="sender">Object invoking event</param>
        /// <param name="e">MouseButton event arguments</param>
        private static void ElementMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // One static handler serves every element, so the element is always taken from sender.
            UIElement element = (UIElement)sender;
            //command will always exist, or we won't be registered here.
            ICommand command = (ICommand)element.GetValue(LeftClickCommandProperty);
            // Only RoutedCommand is executed. Any other ICommand implementation bound here is
            // silently ignored, and CanExecute is not checked.
            RoutedCommand routedCommand = command as RoutedCommand;
            if (routedCommand != null)
            {
                // The element is the routing target, so a matching CommandBinding must exist on it
                // or on one of its ancestors. The parameter is always null.
                routedCommand.Execute(null, element);
            }
        }
    }
}
