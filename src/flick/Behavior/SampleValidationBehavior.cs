using System;
using Xamarin.Forms;


namespace flick.Behavior
{
    /// <summary>
    /// Shows the page's "Mes" label as required while the entry is empty; a page without that
    /// label is left alone.
    /// </summary>
    public class SampleValidationBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry bindable)
        {
            bindable.TextChanged += HandleTextChanged;
            base.OnAttachedTo(bindable);
        }

        void HandleTextChanged(object sender, TextChangedEventArgs e)
        {
            var mes = (sender as Entry).FindByName<Label>("Mes");
            if (mes == null)
            {
                return;
            }
            bool isEmpty = string.IsNullOrEmpty(e.NewTextValue);
            mes.IsVisible = isEmpty;
            mes.Text = isEmpty ? "* This field is required!" : "";
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= HandleTextChanged;
            base.OnDetachingFrom(bindable);
        }
    }
}
