/*
 * Sets up the application when it is constructed: it registers a progress service, installs a
 * NavigationPage style with a black bar and then picks the first page. A stored non-null "userid"
 * opens home in a navigation page and resets "vid" to "0"; otherwise MainPage is shown.
 */
using Xamarin.Forms;

namespace test_sample
{
    public partial class App : Application
    {
		public string id{ set; get;}
        public App()
        {
			//Register for DependencyService
			DependencyService.Register<IProgressInterface>();

            InitializeComponent();
			// Replacing the dictionary after InitializeComponent discards any resources loaded
			// from XAML.
			Application.Current.Resources = new ResourceDictionary ();
// Setting Color here
			Color backgroundColor=Color.Black;
			Style baseStyle = new Style (typeof(NavigationPage)) {

				Setters = {
					new Setter{ 

						Property = NavigationPage.StyleProperty,
						Value = Font.SystemFontOfSize (15)
					},

					new Setter {

						Property = NavigationPage.BarBackgroundColorProperty,
						Value =backgroundColor








					}

				}

			};

			// Added without a key, so it acts as an implicit style for every NavigationPage.
			Current.Resources.Add (baseStyle);


			if (Application.Current.Properties.ContainsKey ("userid")) {
			
				id=Application.Current.Properties ["userid"]?.ToString ();
				if (id!=null) {
					Application.Current.Properties ["vid"] = "0";
					MainPage = new NavigationPage (new home () { Title = "Flickbucks" });
				} else


					MainPage = new MainPage ();


			

			} else {

			

				MainPage = new MainPage ();


			}

        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
