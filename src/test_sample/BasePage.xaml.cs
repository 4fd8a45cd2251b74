/*
 * Gives derived pages helpers to show or hide a loading indicator and close the app, resolving
 * each platform implementation through DependencyService on every call.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace test_sample
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasePage : ContentPage
    {
        public void Show()
        {
            // An implementation of IProgressInterface must be registered for the running platform
            // before Show or Hide is called.
            var progress = DependencyService.Get<IProgressInterface>();
            progress.Show("Loading");
        }
        public void Hide()
        {
            var progress = DependencyService.Get<IProgressInterface>();
            progress.Hide();
        }
        public void CloseApp()
        {
            // An IAndroidMethods implementation must be registered for the running platform before
            // CloseApp is called.
            var androidMethods = DependencyService.Get<IAndroidMethods>();
            androidMethods.CloseApp();
        }
    }
}
