/*
 * Tests each new text of the Entry against an address pattern and sets the visibility and text of
 * the errorMessage label found in the entry's name scope.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;


namespace flick.Behavior
{
    /// <summary>
    /// Shows the page's "errorMessage" label while the entry does not hold an email address.
    /// </summary>
    public class EmailValidatorBehavior : Behavior<Entry>
    {
        const string emailRegex = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";

        protected override void OnAttachedTo(Entry bindable)
        {
            bindable.TextChanged += HandleTextChanged;
            base.OnAttachedTo(bindable);
        }

        void HandleTextChanged(object sender, TextChangedEventArgs e)
        {
            // Null text is tested as empty, which fails the pattern, so a cleared entry shows the
            // error.
            bool isValid = Regex.IsMatch(e.NewTextValue ?? "", emailRegex);
            var errorMessage = (sender as Entry).FindByName<Label>("errorMessage");
            errorMessage.IsVisible = !isValid;
            errorMessage.Text = isValid ? "" : "* Enter a valid email address!";
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= HandleTextChanged;
            base.OnDetachingFrom(bindable);
        }
    }
}
