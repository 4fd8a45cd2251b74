/*
 * Shows a scrollable list of videos from a YoutubeViewModel, keeps a wallet balance in the toolbar
 * and records views when a video is tapped. The constructor builds the list and starts a wallet
 * fetch. OnAppearing fetches the balance again through walletdata1, which clears the toolbar
 * before rebuilding it. A tap posts to three server endpoints in order and copies the chosen
 * video's fields into Application.Current.Properties, then opens a viewvideo page that reads them.
 * Application.Current.Properties is the shared state between this page and the pages it opens.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Xamarin.Forms;
using XamarinForms.Models;
using XamarinForms.ViewModels;
using Newtonsoft.Json;
using test_sample;


namespace XamarinForms.Views
{
    /// <summary>
    /// Page that pairs the video feed with reward bookkeeping; the Show and Hide calls around a tap
    /// come from BasePage.
    /// </summary>
    public class YoutubeViewPage : BasePage
    {
         /// <summary>
         /// Interstitial ad service resolved through DependencyService at the moment an ad is
         /// shown.
         /// </summary>
         IAdInterstitial adInterstitial;
        /// <summary>
        /// Backing field for WalletItems, set from the last wallet response.
        /// </summary>
        int _walletItems;
        /// <summary>
        /// One toolbar item instance that shows the balance; both wallet methods reuse it and only
        /// change its text.
        /// </summary>
        ToolbarItem tbi;
        /// <summary>
        /// User id read from the "userid" property; it is appended to the wallet request path, so
        /// it stays null when no user is stored.
        /// </summary>
        public string id { get; set; }

        public void ShowAd()
        {
            // The service is looked up on every call, so the platform implementation registered at
            // that time is used.
            adInterstitial = DependencyService.Get<IAdInterstitial>();
            adInterstitial.ShowAd();
        }
        public YoutubeViewPage()
        {

            tbi = new ToolbarItem();
            // Resets the per-page counters each time a new instance is built; the ItemAppearing
            // handler below reads "btnload".
            Application.Current.Properties["youtubecount"] = 0;
            Application.Current.Properties["btnload"] = 0;
            // Only copies the id when the key exists, because indexing a missing key in Properties
            // throws.
            if (Application.Current.Properties.ContainsKey("userid") )
            { 
                this.id = Application.Current.Properties["userid"].ToString();
            }

            // Starts the wallet fetch without awaiting it, so the constructor finishes and the
            // page renders while the request runs.
            walletdata();

          
            BackgroundColor = Color.White;
            // The list below binds to "YoutubeItems" on this view model, and that binding follows
            // any later change of BindingContext.
            BindingContext = new YoutubeViewModel();
            // Each row is a red header strip with a logo and two labels, then the thumbnail, then
            // a row with view and like counts, then the title.
            var dataTemplate = new DataTemplate(() =>
            {
                var title = new Label
                {
                    TextColor = Color.FromHex("#9a9696"),
                    FontSize = 14,

                    Margin = new Thickness(0, 0, 0, 20)
                };

                var description = new Label
                {
                    TextColor = Color.FromHex("#c2c2c2"),
                    FontSize = 14,
                };
                // Bound below to ViewCount; label1 and likecount get the same format.
                var viewcount = new Label { TextColor = Color.FromHex("#403636"), FontSize = 14 };
                var likecount = new Label { TextColor = Color.FromHex("#403636"), FontSize = 15 };
                var label = new Label { Text = "Flick Bucks", FontAttributes = FontAttributes.Bold, TextColor = Color.FromHex("#fff"), FontSize = 16, Margin =new Thickness(0, 6, 0, 0) };
                // Shows the item's DislikeCount under the fixed header text.
                var label1 = new Label { TextColor = Color.FromHex("#fff"), FontSize = 16 };
                var eyeImage = new Image { WidthRequest = 35, HeightRequest = 25, Source = "eye.png" };
                var balance = new Image { WidthRequest = 35, HeightRequest = 25, Source = "wallet1.png" };
                var thumbnail = new Image { WidthRequest = 390, HeightRequest = 360,Aspect=Aspect.Fill };
               
                title.SetBinding(Label.TextProperty, "Title");
                description.SetBinding(Label.TextProperty, "Description");
                thumbnail.SetBinding(Image.SourceProperty, "HighThumbnailUrl");
                // The "{0:n0}" format adds group separators and no decimals, so 1234567 appears as
                // "1,234,567" in an en-US culture.
                viewcount.SetBinding(Label.TextProperty, new Binding("ViewCount", stringFormat: "{0:n0}"));
                likecount.SetBinding(Label.TextProperty, new Binding("LikeCount", stringFormat: "{0:n0}"));
                label1.SetBinding(Label.TextProperty, new Binding("DislikeCount", stringFormat: "{0:n0}"));
                return new ViewCell
                {
                    View = new StackLayout { Orientation = StackOrientation.Vertical,Padding=new Thickness(5,5,0,0), Children = {
                        new StackLayout{BackgroundColor=Color.FromHex("#FB3738"), Orientation=StackOrientation.Horizontal,TranslationY=-7,
                                    Children= {
                            new Image {WidthRequest=50,Margin=new Thickness(2,8,2,11),HeightRequest=50,Source="galvilin.jpg" },
                            new StackLayout{Orientation=StackOrientation.Vertical,Children= {label,label1} },
                        } },
                        new StackLayout{TranslationY=-7,Orientation=StackOrientation.Horizontal,Padding=new Thickness(0,-13,-10,0),Children= {thumbnail } },
                        new StackLayout{Orientation=StackOrientation.Horizontal, Children= {eyeImage,viewcount,balance,likecount} },
                        title
                    }
                    }
                };
            });
            // HasUnevenRows lets each ViewCell size to its content instead of sharing a fixed row
            // height.
            var listView = new ListView {HasUnevenRows = true };
            listView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "YoutubeItems");
            listView.ItemTemplate = dataTemplate;
            // Tapping a row runs the view recording and navigation in ListViewOnItemTapped.
            listView.ItemTapped += ListViewOnItemTapped;
            // The "Load More" button swaps in a fresh view model through btload_Clicked.
            var btn = new Button { BackgroundColor = Color.FromHex("#FB3738"), TextColor = Color.White, Text = "Load More", HeightRequest = 40, FontSize = 18 };

            // Thickness(5,10) sets 5 units of padding on the left and right and 10 on the top and
            // bottom.
            var vertical = new StackLayout {Padding=new Thickness(5,10) };
            var lblGroup = new Label()
            {
              Text="Videos", Margin = new Thickness(5, 0, 0, 0), FontAttributes = FontAttributes.Bold, TextColor = Color.Black, FontSize = 20
            };
           
            vertical.Children.Add(listView);
            vertical.Children.Add(btn);

            btn.Clicked += btload_Clicked;
            // The button's visibility is checked again each time a row scrolls into view. When
            // "btnload" reads "1" the button is hidden, and any other value shows it. Nothing
            // changes when no user id is stored.
            listView.ItemAppearing += (sender, e) =>
            {

                if (Application.Current.Properties.ContainsKey("userid"))
                {
                  if(Application.Current.Properties["btnload"].ToString()== "1"){
                        btn.IsVisible = false;
                    }
                  else
                    {
                        btn.IsVisible = true;
                    }
                  }
               
            };
           Content = vertical;

        }
        /// <summary>
        /// Balance from the last wallet response; the setter only stores the value.
        /// </summary>
        public int WalletItems
        {
            get { return _walletItems;  }
            set
            {
                _walletItems = value;
            }
        }
        /// <summary>
        /// Fetches the balance for id as JSON, shows it on tbi and adds tbi plus a "wallet" item to
        /// the toolbar. The wallet item opens the wallet page. A non-success status makes
        /// EnsureSuccessStatusCode throw, so the toolbar stays as it was.
        /// </summary>
        public async Task<int> walletdata()
        {
            var httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            httpClient.DefaultRequestHeaders.Accept.Clear();

            HttpResponseMessage response = await httpClient.GetAsync(string.Format("http://rewards.example/app/wallet/" + id));

            response.EnsureSuccessStatusCode();
            string responseJsonString = await response.Content.ReadAsStringAsync();
            // The JSON is expected to carry an integer "wallet" field; Newtonsoft matches it to
            // jsonResponseClass1.wallet.
            jsonResponseClass1 responsejsonResponseClass1 = JsonConvert.DeserializeObject<jsonResponseClass1>(responseJsonString);
            WalletItems = responsejsonResponseClass1.wallet;

            tbi.Text = WalletItems.ToString();

            tbi.Priority = 2;

            // Secondary order puts both items in the overflow menu, where Priority 2 places the
            // balance after the wallet entry's priority 1.
            tbi.Order = ToolbarItemOrder.Secondary;
            ToolbarItems.Add(tbi);

            ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", () => {
                Navigation.PushAsync(new wallet() { Title = "Galvilin" });
            }, ToolbarItemOrder.Secondary, 1));

            return responsejsonResponseClass1.wallet;
        }
        /// <summary>
        /// Same request and toolbar setup as walletdata, except that it clears ToolbarItems first.
        /// Because of that, repeated refreshes from OnAppearing replace the two items instead of
        /// adding more.
        /// </summary>
        public async Task<int> walletdata1()
        {
            var httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            httpClient.DefaultRequestHeaders.Accept.Clear();

            HttpResponseMessage response = await httpClient.GetAsync(string.Format("http://rewards.example/app/wallet/" + id));

            response.EnsureSuccessStatusCode();
            string responseJsonString = await response.Content.ReadAsStringAsync();
            jsonResponseClass1 responsejsonResponseClass1 = JsonConvert.DeserializeObject<jsonResponseClass1>(responseJsonString);
            WalletItems = responsejsonResponseClass1.wallet;
            // Clearing here also removes tbi, which is added back two steps later with its new
            // text.
            ToolbarItems.Clear();

            tbi.Text =WalletItems.ToString();

            tbi.Priority = 2;

            tbi.Order = ToolbarItemOrder.Secondary;
            ToolbarItems.Add(tbi);

            ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", () => {

                Navigation.PushAsync(new wallet() { Title = "Galvilin" });
            }, ToolbarItemOrder.Secondary, 1));

            return responsejsonResponseClass1.wallet;
        }
        /// <summary>
        /// Refreshes the balance each time the page becomes visible, for example after returning
        /// from the video or wallet page.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Not awaited, so the "tick" flag below is set before the balance arrives.
            walletdata1();
            Application.Current.Properties["tick"] = 1;
        }
        /// <summary>
        /// Opens the wallet page, like the toolbar item's action.
        /// </summary>
        void tbi_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new wallet() { Title = "Galvilin" });
           
        }
        /// <summary>
        /// Asks the platform service to close the app; returning true tells Xamarin.Forms the back
        /// press is handled, so no pop navigation happens.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            DependencyService.Get<IAndroidMethods>().CloseApp();
            return true;

        }
        /// <summary>
        /// Records a view for the tapped item, then opens the player after storing its data in
        /// Application.Current.Properties. The properties are only written when all requests
        /// succeed.
        /// </summary>
        async void ListViewOnItemTapped(object sender, ItemTappedEventArgs itemTappedEventArgs)
        {
            Show();
            var videoViewModel = itemTappedEventArgs.Item as YoutubeItem;
            // A null item ends the handler, and setting SelectedItem to null below clears the row
            // highlight so the same row can be tapped again.
            if (itemTappedEventArgs.Item == null) return;
            var listView = sender as ListView;
            listView.SelectedItem = null;
            jsonResponseClass2 responsejsonResponseClass2;
            try
            {
                using (var client = new HttpClient())
                {

                // All three form bodies are built before any request; update_view gets only
                // item_id, check_view adds user_id, and add_view also adds category.
                var values = new[]
                      {
                        new KeyValuePair<string, string>("item_id", videoViewModel?.item_id.ToString()),
                    };

           
                var content = new FormUrlEncodedContent(values);

                var values1 = new[]
                      {
                        new KeyValuePair<string, string>("user_id", Application.Current.Properties["userid"].ToString()),
                         new KeyValuePair<string, string>("item_id", videoViewModel?.item_id.ToString()),
                    };


                var content1 = new FormUrlEncodedContent(values1);


                var values2 = new[]
                      {
                        new KeyValuePair<string, string>("user_id", Application.Current.Properties["userid"].ToString()),
                         new KeyValuePair<string, string>("item_id", videoViewModel?.item_id.ToString()),
                        new KeyValuePair<string, string>("category", videoViewModel?.category.ToString()),


                    };


                var content2 = new FormUrlEncodedContent(values2);

                // The update_view response supplies the "views" string that is stored below for
                // the player page.
                var result = await client.PostAsync("http://rewards.example/app/update_view", content);

                result.EnsureSuccessStatusCode();

                var response =await result.Content.ReadAsStringAsync();
      
                responsejsonResponseClass2 = JsonConvert.DeserializeObject<jsonResponseClass2>(response);

                var result1 = await client.PostAsync("http://rewards.example/app/check_view", content1);
                result1.EnsureSuccessStatusCode();

                var response1 = await result1.Content.ReadAsStringAsync();

                var responsejsonResponseClass3 = JsonConvert.DeserializeObject<jsonResponseClass3>(response1);
                // A "0" status from check_view is the only case that posts add_view. Any other
                // value skips that request.
                if(responsejsonResponseClass3.status=="0")
                { 
                 var result2 = await client.PostAsync("http://rewards.example/app/add_view", content2);
                    result2.EnsureSuccessStatusCode();

                var response2 = await result2.Content.ReadAsStringAsync();

            
                    var responsejsonResponseClass4 = JsonConvert.DeserializeObject<jsonResponseClass3>(response2);
                }
                }
            }
            catch (HttpRequestException)
            {
                Hide();
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
                return;
            }

            Application.Current.Properties["youtubeid"] = videoViewModel?.VideoId;
            Application.Current.Properties["desc"] = videoViewModel?.Description;
            // responsejsonResponseClass2 is always assigned by this point, since any path that
            // skips update_view leaves through the catch.
            Application.Current.Properties["views"] = responsejsonResponseClass2.views;
            // The LikeCount value is stored under "token", and realtoken is stored separately.
            Application.Current.Properties["token"] = videoViewModel?.LikeCount;
            Application.Current.Properties["title"] = videoViewModel?.Title;
            Application.Current.Properties["realtoken"] = videoViewModel?.realtoken;
            Application.Current.Properties["category"] = videoViewModel?.category;
            Application.Current.Properties["item_id"] = videoViewModel?.item_id;
            // Returning false makes the timer run once, so after one second the overlay is hidden
            // and the player is pushed once as a modal inside its own NavigationPage.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                Hide();
                Navigation.PushModalAsync(new NavigationPage(new viewvideo()));
                return false;
            });

        }
        /// <summary>
        /// Shows interstitial ads and then assigns a new YoutubeViewModel. The on-screen list,
        /// bound to "YoutubeItems", switches to the new model's items.
        /// </summary>
        public void btload_Clicked(object sender, EventArgs e)
        {
            ShowAd();
            adInterstitial=DependencyService.Get<IAdInterstitial>();
            adInterstitial.ShowAd();
            // The BindingContext set here flows down to the existing list, whose binding then
            // reads YoutubeItems from the new instance.
            BindingContext = new YoutubeViewModel();
            var dataTemplate = new DataTemplate(() =>
            {
                var title = new Label
                {
                    TextColor = Color.FromHex("#9a9696"),
                    FontSize = 14,
                    Margin = new Thickness(0, 0, 0, 20)
                };

                var description = new Label
                {
                    TextColor = Color.FromHex("#c2c2c2"),
                    FontSize = 14,
                };
                var viewcount = new Label { TextColor = Color.FromHex("#403636"), FontSize =14 };
                var likecount = new Label { TextColor = Color.FromHex("#403636"), FontSize = 15 };
                var label = new Label { Text = "Flick Bucks", FontAttributes =FontAttributes.Bold, TextColor = Color.FromHex("#fff"), FontSize = 16, Margin = new Thickness(0, 6, 0, 0) };
                var label1 = new Label {  TextColor = Color.FromHex("#fff"), FontSize = 16 };
                var eyeImage = new Image { WidthRequest = 35, HeightRequest = 25, Source = "eye.png" };
                var balance = new Image { WidthRequest = 35, HeightRequest = 25, Source = "wallet1.png" };
                var thumbnail = new Image { WidthRequest = 390, HeightRequest = 360, Aspect = Aspect.Fill };

                title.SetBinding(Label.TextProperty, "Title");
                description.SetBinding(Label.TextProperty, "Description");
                thumbnail.SetBinding(Image.SourceProperty, "HighThumbnailUrl");
                viewcount.SetBinding(Label.TextProperty, new Binding("ViewCount",stringFormat: "{0:n0}"));
                likecount.SetBinding(Label.TextProperty, new Binding("LikeCount", stringFormat: "{0:n0}"));
                label1.SetBinding(Label.TextProperty, new Binding("DislikeCount", stringFormat: "{0:n0}"));
                return new ViewCell
                {
                    View = new StackLayout { Orientation = StackOrientation.Vertical, Padding = new Thickness(5, 5, 0, 0), Children = {
                        new StackLayout{BackgroundColor=Color.FromHex("#FB3738"), Orientation=StackOrientation.Horizontal,TranslationY=-7,
                                    Children= {
                            new Image {WidthRequest=50,Margin=new Thickness(2,8,2,11),HeightRequest=50,Source="galvilin.jpg" },
                            new StackLayout{Orientation=StackOrientation.Vertical,Children= {label,label1} },
                        } },
                        new StackLayout{TranslationY=-7,Orientation=StackOrientation.Horizontal,Padding=new Thickness(0,-13,-10,0),Children= {thumbnail } },
                        new StackLayout{Orientation=StackOrientation.Horizontal, Children= {eyeImage,viewcount,balance,likecount} },
                        title
                    }
                    }
                };
            });
            // The list and layout built here stay local to this handler, and Content is not
            // reassigned.
            var listView = new ListView { HasUnevenRows = true };
            listView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "YoutubeItems");
            listView.ItemTemplate = dataTemplate;
            listView.ItemTapped += ListViewOnItemTapped;

            var vertical = new StackLayout { Padding=new Thickness(5,10) };
            vertical.Children.Add(listView);

        }
        /// <summary>
        /// Same steps as the timer callback in ListViewOnItemTapped, with a bool return in the
        /// shape Device.StartTimer expects.
        /// </summary>
        bool hx()
        {
            Hide();
            Navigation.PushModalAsync(new NavigationPage(new viewvideo()));
            return false;
        }

        /// <summary>
        /// Shape of the wallet endpoint's JSON, read by both wallet methods.
        /// </summary>
        public class jsonResponseClass1
        {
            public int wallet { get; set; }
        }

        /// <summary>
        /// Shape of the update_view response; "views" is stored under the "views" property and
        /// status is read only into this object.
        /// </summary>
        public class jsonResponseClass2
        {
            public string views { get; set; }
            public string status { get; set; }
        }

        /// <summary>
        /// Shape of the check_view response, also used to parse the add_view response.
        /// </summary>
        public class jsonResponseClass3
        {
            public string status { get; set; }
        }
    }
}
