/*
 * Sets "vid" to "0" and opens the home page modally inside a NavigationPage 100 ms after
 * construction; the timer returns false, so this happens once per page instance.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace test_sample
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page1 : ContentPage
    {

        public Page1 ()
        {

            InitializeComponent ();

            Device.StartTimer(TimeSpan.FromMilliseconds(100), ()=>
                {
                    Application.Current.Properties["vid"] = "0";
                    Navigation.PushModalAsync (new NavigationPage  (new home(){ Title="Galvilin"}) {});
                    return false;

                });
		}
	}
}
