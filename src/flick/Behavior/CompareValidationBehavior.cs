/*
 * Checks an Entry against a bindable Text value on each text change, showing a mismatch message in
 * a Label named "error" that is looked up from the entry's name scope when there is a mismatch and
 * hiding it when the values match. The handler is attached and detached together with the
 * behavior.
 */
using System;
using Xamarin.Forms;


namespace flick.Behavior
{
    public class CompareValidationBehavior : Behavior<Entry>
    {
        public static BindableProperty TextProperty =
            BindableProperty.Create<CompareValidationBehavior, string>(tc => tc.Text, String.Empty);
       public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
       protected override void OnAttachedTo(Entry bindable)
        {
            bindable.TextChanged += HandleTextChanged;
            base.OnAttachedTo(bindable);
        }

        void HandleTextChanged(object sender, TextChangedEventArgs e)
        {
			
			
				// Text is read only when the entry changes, so a later change to Text alone leaves
				// the label unchanged.
				bool matches = (e.NewTextValue == Text);
				var error= (sender as Entry).FindByName<Label> ("error");
				
				if (matches) {
					error.IsVisible = false;
					error.Text = "";
				
				} else {
				
				error.IsVisible = true;
					error.Text = "* Password mismatch!";
				
				}
				
				
			
	
		}

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= HandleTextChanged;
            base.OnDetachingFrom(bindable);
        }
    }
}
