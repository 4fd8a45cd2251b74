/*
 * Tests each new text of the Entry character by character and sets the Message label's visibility
 * and text from the result.
 */
using System;
using System.Linq;
using Xamarin.Forms;


namespace flick.Behavior
{
    /// <summary>
    /// Shows the page's "Message" label while the entry holds anything but digits.
    /// </summary>
    public class NumberValidationBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry bindable)
        {
            bindable.TextChanged += HandleTextChanged;
            base.OnAttachedTo(bindable);
        }

        void HandleTextChanged(object sender, TextChangedEventArgs e)
        {
            // All is true for empty text, so a cleared entry counts as valid; char.IsDigit also
            // accepts decimal digits of other scripts, while "-5" and "1.5" fail.
            bool isValid = (e.NewTextValue ?? "").All(char.IsDigit);
            var message = (sender as Entry).FindByName<Label>("Message");
            message.IsVisible = !isValid;
            message.Text = isValid ? "" : "* Only numbers are allowed!";
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= HandleTextChanged;
            base.OnDetachingFrom(bindable);
        }
    }
}
