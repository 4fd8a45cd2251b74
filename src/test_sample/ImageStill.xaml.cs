/*
 * Shows a scrolling list of image entries bound to a view model's ImageStillItems, with a red
 * "Load More" button below it, and shows the user's wallet balance in the toolbar. The constructor
 * reads the stored user id from the app's persisted Properties, resets two counters there, starts
 * the wallet request and builds the list. The wallet request fetches a JSON balance for that id,
 * keeps it in WalletItems and rebuilds the toolbar with the number and an icon that opens the
 * wallet page. OnAppearing repeats the request each time the page becomes visible. Tapping "Read
 * more" stores the entry's id and opens the detail page, while the button shows an interstitial ad
 * and swaps in a fresh view model.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using XamarinForms.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Net.NetworkInformation;

namespace test_sample
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageStill : ContentPage
    {
        /// <summary>
        /// User id copied from Properties["userid"] in the constructor; it stays null when the key
        /// is absent, and it is appended as the last segment of the wallet URL.
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// Filled from DependencyService each time an ad is shown, so the platform project supplies
        /// the actual implementation.
        /// </summary>
        IAdInterstitial adInterstitial;
        public void ShowAd()
        {
            // DependencyService.Get returns null when no implementation is registered, in which
            // case the following ShowAd call throws.
            adInterstitial = DependencyService.Get<IAdInterstitial>();

            adInterstitial.ShowAd();
        }
        /// <summary>
        /// One toolbar item reused across wallet refreshes; only its Text changes, so each refresh
        /// clears the toolbar and re-adds this same instance.
        /// </summary>
        ToolbarItem tbi = new ToolbarItem();
        public ImageStill()
        {

            // Temporary context; LoadData replaces it with an ImageStillModel so the list's
            // "ImageStillItems" binding resolves against the model and not the page.
            BindingContext = this;
            if (Application.Current.Properties.ContainsKey("userid"))
            {
                id = Application.Current.Properties["userid"].ToString();
            }
            // Both counters start at 0, so the Load More button starts visible; only a stored
            // value whose text is "1" hides it in the ItemAppearing handler.
            Application.Current.Properties["imagestillcount"] = 0;
            Application.Current.Properties["btnimagestillloader"] = 0;

            // Started without await, so construction continues into LoadData while the request
            // runs; the toolbar fills in when the response arrives, and any exception stays inside
            // the returned Task.
            walletdata();
            LoadData();
        }
        private int _walletItems;


        /// <summary>
        /// Plain property without change notification; the row tap handler reads it to put the
        /// current balance into the detail page title.
        /// </summary>
        public int WalletItems
        {
            get
            {

                return _walletItems;
            }
            set
            {

                _walletItems = value;
            }
        }

        /// <summary>
        /// GETs the wallet endpoint for id; EnsureSuccessStatusCode throws on any non-2xx status
        /// before the body is parsed. For a body of {"wallet":25}, WalletItems becomes 25, the
        /// toolbar shows "25" next to the wallet icon, and 25 is returned.
        /// </summary>
        public async Task<int> walletdata()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            client.DefaultRequestHeaders.Accept.Clear();
            var response = await client.GetAsync("http://app-host.example/app/wallet/" + id);
            response.EnsureSuccessStatusCode();

            jsonResponseClass1 users = JsonConvert.DeserializeObject<jsonResponseClass1>(await response.Content.ReadAsStringAsync());
            WalletItems = users.wallet;
            // Clearing first means repeated calls leave exactly the two items instead of stacking
            // duplicates.
            this.ToolbarItems.Clear();
            tbi.Text = WalletItems.ToString();
            // Priorities 2 and 1 set the relative order of the number and the icon among the
            // primary items.
            tbi.Priority = 2;
            tbi.Order = ToolbarItemOrder.Primary;
            this.ToolbarItems.Add(tbi);
            this.ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", () =>
            {
                // PushAsync is not awaited; each tap pushes a new wallet page.
                Navigation.PushAsync(new wallet() { Title = "Galvilin" });
            }, ToolbarItemOrder.Primary, 1));
            return users.wallet;
        }

        /// <summary>
        /// Performs the same request and toolbar rebuild as walletdata; OnAppearing calls this one.
        /// </summary>
        public async Task<int> walletdata1()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            client.DefaultRequestHeaders.Accept.Clear();
            var response = await client.GetAsync("http://app-host.example/app/wallet/" + id);
            response.EnsureSuccessStatusCode();

            jsonResponseClass1 users = JsonConvert.DeserializeObject<jsonResponseClass1>(await response.Content.ReadAsStringAsync());
            WalletItems = users.wallet;
            this.ToolbarItems.Clear();
            tbi.Text = WalletItems.ToString();
            tbi.Priority = 2;
            tbi.Order = ToolbarItemOrder.Primary;
            this.ToolbarItems.Add(tbi);
            this.ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", () =>
            {
                Navigation.PushAsync(new wallet() { Title = "Galvilin" });
            }, ToolbarItemOrder.Primary, 1));
            return users.wallet;
        }

        /// <summary>
        /// Builds the page entirely in code: a row template, a list bound to the model's items, and
        /// a Load More button, then sets them as Content.
        /// </summary>
        public void LoadData()
        {
            Application.Current.Properties["imagestillcount"] = 0;
            Application.Current.Properties["btnimagestillloader"] = 0;
            // The list binds to this model's ImageStillItems through the page's BindingContext,
            // which child views inherit.
            var vm = new ImageStillModel();
            BindingContext = vm;
            Button btns = new Button
            {
                BackgroundColor = Color.FromHex("#FB3738"),
                TextColor = Color.White,
                Text = "Load More",
                HeightRequest = 40,
                FontSize = 18
            };

            // The factory runs once for each cell the list creates, so each row gets its own
            // labels, image and tap recognizer.
            var template = new DataTemplate(() =>
            {
                var lbltitle = new Label
                {
                    Margin = new Thickness(0, 6, 0, 0),
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.White,
                    FontSize = 16
                };
                var imgdescription = new Image
                {
                    WidthRequest = 180,
                    Aspect = Aspect.Fill
                };

                var lbldescription = new Label
                {
                    Margin = new Thickness(0, 0, 5, 0),
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.Black,
                    FontSize = 15
                };

                var lblread = new Label
                {
                    Margin = new Thickness(0, 0, 5, 0),
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    TextColor = Color.CornflowerBlue,
                    Text = "Read more",
                    FontSize = 15
                };
                var lblread1 = new Label
                {
                    Margin = new Thickness(0, 0, 5, 0),
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.CornflowerBlue,
                    Text = "Read more",
                    FontSize = 15,
                    IsVisible = false
                };

                lbltitle.SetBinding(Label.TextProperty, new Binding("Title"));
                imgdescription.SetBinding(Image.SourceProperty, new Binding("MainPic"));
                lbldescription.SetBinding(Label.TextProperty, new Binding("Description"));
                lblread1.SetBinding(Label.TextProperty, new Binding("Still_id"));
                var tapGestureRecognizer = new TapGestureRecognizer();
                // Command and parameter are bound to the row's item, so CommandParameter carries
                // that item's Still_id, which the Tapped handler reads.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("MyCommand"));
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Still_id"));
                // Tapped fires alongside the bound command. The id is written to
                // Properties["stillid"] as a string before the detail page is pushed, and the
                // title appends the balance after a run of spaces, e.g. a balance of 25 ends the
                // title with "25".
                tapGestureRecognizer.Tapped += (s, e) =>
                {
                    // handle the TapGestureRecognizer event
                    Application.Current.Properties["stillid"] = tapGestureRecognizer.CommandParameter.ToString();
                    Navigation.PushAsync(new ImageStillDetails() { Title = "Galvilin                         " + WalletItems.ToString() });
                };

                // Only the "Read more" label carries the recognizer; taps on the title or image
                // only go through the list's ItemSelected handler.
                lblread.GestureRecognizers.Add(tapGestureRecognizer);
                var cell = new ViewCell
                {
                    View = new StackLayout
                    {
                        Padding = new Thickness(5, 5, 0, 0),
                        Orientation = StackOrientation.Vertical,
                        Children = {
                            new StackLayout{
                                // The -7 translations on both stacks and the -13 top padding on
                                // the image stack pull the red title bar and the image upward,
                                // tightening the gaps between them.
                                TranslationY=-7,
                                Orientation = StackOrientation.Vertical,
                                Children = {
                                    new StackLayout{
                                        TranslationY=-7,
                                        Padding = new Thickness(10, 10, 0, 10),
                                        BackgroundColor = Color.FromHex("#FB3738"),
                                        Orientation = StackOrientation.Horizontal,
                                        Children={
                                            lbltitle,

                                        }
                                    },
                                    new StackLayout{
                                        Padding = new Thickness(0, -13, 0, 0),
                                        Orientation = StackOrientation.Vertical,
                                        Children={
                                            imgdescription,

                                        }

                                    },
                            new StackLayout{

                                Orientation = StackOrientation.Vertical,
                                Children={
                                    lbldescription,
                                    lblread,

                                }

                            },
                                            }
                            }
                        }
                    }

                };
                return cell;
            });
            // Uneven rows let each cell size to its own content, since descriptions differ in
            // length.
            ListView listviewimages = new ListView()
            {
                HasUnevenRows = true
            };
            listviewimages.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "ImageStillItems");
            listviewimages.ItemTemplate = template;
            btns.Clicked += btload_Clicked;
            listviewimages.ItemSelected += listviewimages_ItemSelected;
            // ItemAppearing fires as each row scrolls into view, so the flag is rechecked
            // repeatedly and the button follows its latest stored value. Without a stored userid
            // the check is skipped and visibility stays as it was, visible by default.
            listviewimages.ItemAppearing += (sender, e) =>
            {
                if (Application.Current.Properties.ContainsKey("userid"))
                {
                    // Properties holds objects, so the value is compared through ToString; an int
                    // 1 and a string "1" both match.
                    if (Application.Current.Properties["btnimagestillloader"].ToString() == "1")
                    {
                        btns.IsVisible = false;
                    }
                    else
                    {
                        btns.IsVisible = true;
                    }

                }
            };
            // The button sits in the same vertical stack, directly under the list.
            Content = new StackLayout
            {
                Padding = new Thickness(5, 10),
                Children = {
                     listviewimages,btns
                  }
            };
        }
        /// <summary>
        /// Swaps the page's BindingContext for a fresh ImageStillModel. Because child views inherit
        /// BindingContext, the list already in Content rebinds to the new model's ImageStillItems.
        /// The template and list built afterwards have no tap recognizer and are held only in the
        /// local layout.
        /// </summary>
        public void LoadData1()
        {
            var vm = new ImageStillModel();
            BindingContext = vm;

            var template = new DataTemplate(() =>
            {
                var lbltitle = new Label
                {
                    Margin = new Thickness(0, 6, 0, 0),
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.White,
                    FontSize = 16
                };
                var imgdescription = new Image
                {
                    WidthRequest = 180,
                    Aspect = Aspect.Fill
                };

                var lbldescription = new Label
                {
                    Margin = new Thickness(0, 0, 5, 0),
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.Black,
                    FontSize = 15
                };

                // Unlike in LoadData, this "Read more" label uses Start layout options and gets no
                // tap recognizer.
                var lblread = new Label
                {
                    Margin = new Thickness(0, 0, 5, 0),
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.CornflowerBlue,
                    Text = "Read more",
                    FontSize = 15
                };
                var lblread1 = new Label
                {
                    Margin = new Thickness(0, 0, 5, 0),
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.CornflowerBlue,
                    Text = "Read more",
                    FontSize = 15,
                    IsVisible = false
                };

                lbltitle.SetBinding(Label.TextProperty, new Binding("Title"));
                imgdescription.SetBinding(Image.SourceProperty, new Binding("MainPic"));
                lbldescription.SetBinding(Label.TextProperty, new Binding("Description"));
                lblread1.SetBinding(Label.TextProperty, new Binding("Still_id"));
                var cell = new ViewCell
                {
                    View = new StackLayout
                    {

                        Padding = new Thickness(5, 5, 0, 0),
                        Orientation = StackOrientation.Vertical,
                        Children = {
                            new StackLayout{
                                TranslationY=-7,
                                Orientation = StackOrientation.Vertical,
                                Children = {
                                    new StackLayout{
                                        TranslationY=-7,
                                        Padding = new Thickness(10, 10, 0, 10),
                                        BackgroundColor = Color.FromHex("#FB3738"),
                                        Orientation = StackOrientation.Horizontal,
                                        Children={
                                            lbltitle,

                                        }
                                    },
                                    new StackLayout{
                                        Padding = new Thickness(0, -13, 0, 0),
                                        Orientation = StackOrientation.Vertical,
                                        Children={
                                            imgdescription,

                                        }

                                    },
                            new StackLayout{

                                Orientation = StackOrientation.Vertical,
                                Children={
                                    lbldescription,
                                    lblread,

                                }

                            },
                                            }
                            }
                        }
                    }

                };
                return cell;
            });
            ListView listviewimages = new ListView()
            {
                HasUnevenRows = true
            };
            listviewimages.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "ImageStillItems");
            listviewimages.ItemTemplate = template;
            listviewimages.ItemSelected += listviewimages_ItemSelected;

            var layout = new StackLayout
            {
                Padding = new Thickness(5, 10),
                Children = {
                     listviewimages
                  }
            };
        }
        /// <summary>
        /// Sets Properties["tick"] to 1 and re-fetches the balance without awaiting, so the toolbar
        /// shows the server's current value whenever the page becomes visible, including when
        /// returning from a pushed page.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            Application.Current.Properties["tick"] = 1;
            walletdata1();

        }

        /// <summary>
        /// Returning true marks the back press as handled, so no navigation pop happens; the
        /// platform CloseApp service is called instead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            DependencyService.Get<IAndroidMethods>().CloseApp();
            return true;
        }

        /// <summary>
        /// Calls ShowAd on the interstitial service twice in a row, once through ShowAd() and once
        /// directly, and then swaps in a fresh view model through LoadData1.
        /// </summary>
        public void btload_Clicked(object sender, EventArgs e)
        {
            ShowAd();
            adInterstitial = DependencyService.Get<IAdInterstitial>();

            adInterstitial.ShowAd();

            LoadData1();
        }
        /// <summary>
        /// Setting SelectedItem back to null raises ItemSelected again with a null item; the early
        /// return ends that second call, and the row does not stay highlighted.
        /// </summary>
        void listviewimages_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }
            else
            {
                ((ListView)sender).SelectedItem = null;
            }
        }

        /// <summary>
        /// Shape of the wallet response, {"wallet": number}; Json.NET matches the property name
        /// case-insensitively, and a body without the field leaves wallet at 0.
        /// </summary>
        public class jsonResponseClass1
        {
            public int wallet { get; set; }
        }
    }
}
