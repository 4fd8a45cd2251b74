/*
 * Watches the Entry's TextChanged and, when the new text is longer than MaxLength, writes back its
 * first MaxLength characters. That write raises TextChanged again, which finds the text short
 * enough and stops.
 */
using System;
using Xamarin.Forms;


namespace flick.Behavior
{
    /// <summary>
    /// Keeps the entry's text to MaxLength characters.
    /// </summary>
    public class MaxLengthValidatorBehavior : Behavior<Entry>
    {
        /// <summary>
        /// With the default of 0, every typed character is removed again until MaxLength is set.
        /// </summary>
        public static readonly BindableProperty MaxLengthProperty =
            BindableProperty.Create("MaxLength", typeof(int), typeof(MaxLengthValidatorBehavior), 0);
        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        protected override void OnAttachedTo(Entry bindable)
        {
            bindable.TextChanged += HandleTextChanged;
            base.OnAttachedTo(bindable);
        }

        void HandleTextChanged(object sender, TextChangedEventArgs e)
        {
            // Pasting "123456" with MaxLength 4 leaves "1234".
            if (e.NewTextValue != null && e.NewTextValue.Length > MaxLength)
            {
                (sender as Entry).Text = e.NewTextValue.Substring(0, MaxLength);
            }
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= HandleTextChanged;
            base.OnDetachingFrom(bindable);
        }
    }
}
