// Stand-in for FLib.UI.NET45's validators: only the members this program calls.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace FLib.UI.Data.Validators
{
    /// <summary>
    /// HasErrorsChanged is raised on an element each time WPF's validation of its bindings starts
    /// or stops reporting errors.
    /// </summary>
    public static class Validation
    {
        public static readonly RoutedEvent HasErrorsChangedEvent = EventManager.RegisterRoutedEvent(
            "HasErrorsChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Validation));

        private static readonly DependencyPropertyDescriptor HasError =
            DependencyPropertyDescriptor.FromProperty(System.Windows.Controls.Validation.HasErrorProperty, typeof(FrameworkElement));

        public static void AddHasErrorsChangedHandler(DependencyObject element, RoutedEventHandler handler)
        {
            var target = (UIElement)element;
            target.AddHandler(HasErrorsChangedEvent, handler);
            HasError.RemoveValueChanged(target, RaiseHasErrorsChanged);
            HasError.AddValueChanged(target, RaiseHasErrorsChanged);
        }

        public static int GetErrorsCount(DependencyObject element)
        {
            return System.Windows.Controls.Validation.GetErrors(element).Count;
        }

        private static void RaiseHasErrorsChanged(object sender, EventArgs e)
        {
            ((UIElement)sender).RaiseEvent(new RoutedEventArgs(HasErrorsChangedEvent, sender));
        }
    }

    /// <summary>
    /// Refuses a value that is null, empty or only white space.
    /// </summary>
    public class NotEmptyValidator : ValidationRule
    {
        public string Message { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            return string.IsNullOrWhiteSpace(value as string) ? new ValidationResult(false, Message) : ValidationResult.ValidResult;
        }
    }
}
