/*
 * Builds a page entirely in code. It shows either a list of movies with a Participate button or a
 * list of past winners, plus a toolbar with a wallet count fetched from a web service. The
 * constructor seeds flags in Application.Current.Properties, reads the user id from there, starts
 * the wallet request and calls LoadData. LoadData checks the user's ticket status, binds the page
 * to a new TicketModel and replaces Content. The two header buttons switch views by rewriting the
 * visi and visible flags and then calling LoadData or win, each of which sets its own
 * BindingContext and rebuilds the layout from scratch. OnAppearing refreshes the wallet toolbar
 * every time the page is shown.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using XamarinForms.Models;
using XamarinForms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ImageCircle.Forms.Plugin.Abstractions;


namespace test_sample
{
	/// <summary>
	/// Every view on this page is created in code, not XAML. LoadData and win each replace both
	/// Content and BindingContext, so whichever of them ran last decides what is on screen and what
	/// every binding path resolves against.
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public class ticket :BasePage
	{
        /// <summary>
        /// Holds the ad service resolved by the most recent ShowAd call or by btload_Clicked. It is
        /// reassigned on each of those calls rather than cached, so nothing depends on the value it
        /// held before.
        /// </summary>
        private IAdInterstitial adInterstitial;
        /// <summary>
        /// Resolves the platform ad implementation through DependencyService and asks it to show an
        /// interstitial. The Participate handler and the Load More handler call it before their own
        /// work starts.
        /// </summary>
        public void ShowAd()
        {
            adInterstitial = DependencyService.Get<IAdInterstitial>();
            adInterstitial.ShowAd();
        }
        /// <summary>
        /// Shape of the reply to the add_lotto post. success is compared with the string "1", and
        /// message is shown in an alert when it differs. Json.NET matches these lower-case names to
        /// the JSON fields case-insensitively by default.
        /// </summary>
        public class jsonResponseClass
        {
            public string success { get; set; }
            public string message { get; set; }

        }
        /// <summary>
        /// Shape of the wallet reply; only the integer wallet field is read. A JSON object without
        /// that field leaves wallet at 0, and that 0 is then shown in the toolbar.
        /// </summary>
        public class jsonResponseClass1
        {
            public int wallet { get; set; }

        }
        /// <summary>
        /// One toolbar item shared by walletdata and walletdata1. Both clear ToolbarItems and add
        /// this same instance back with fresh Text, so the visible count is updated on a single
        /// object.
        /// </summary>
        ToolbarItem tbi = new ToolbarItem();
        /// <summary>
        /// The keys are seeded before anything reads them. LoadData parses visi with
        /// Convert.ToBoolean, and the list's ItemAppearing handler reads btnloader. Reading a key
        /// that was never stored through the Properties indexer throws KeyNotFoundException.
        /// </summary>
        public ticket()
		{
            // tick, moviescount and btnloader are stored as the int 0. btnloader is later compared
            // through ToString, where this 0 becomes "0" and so never equals "1".
            Application.Current.Properties["tick"] = 0;
            Application.Current.Properties["moviescount"] = 0;
            Application.Current.Properties["btnloader"] = 0;
            // visi and visible hold the strings "true" and "false" because they are turned back
            // into booleans with Convert.ToBoolean(...ToString()). The movie layout reads visi and
            // the winners layout reads visible, so exactly one of the two starts visible.
            Application.Current.Properties["visi"]="true";
             Application.Current.Properties["visible"]="false";
            // id must be set before walletdata and LoadData run, since both append it to their
            // request paths. With no userid entry id stays null, and string concatenation then
            // appends nothing to the path.
            if (Application.Current.Properties.ContainsKey("userid"))
            {
                id = Application.Current.Properties["userid"].ToString();
            }
            // walletdata is started without awaiting it, so the constructor goes straight on to
            // LoadData while the wallet request is in flight. The toolbar fills in when the reply
            // arrives, and any exception stays inside the returned Task.
            walletdata();

            LoadData();
        }
        /// <summary>
        /// User id appended to every GET path and sent as user_id in the participate post. It is
        /// refreshed from Application.Current.Properties in the constructor and again inside
        /// LoadData and LoadData1.
        /// </summary>
        public string id { get; set; }
        int _walletItems;

        /// <summary>
        /// Last wallet count read from the server. It is written by both wallet methods, shown as
        /// the toolbar text and appended to the winner_page title in winButton_Clicked.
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
        /// Fetches the wallet count for id and rebuilds the toolbar as two items: tbi showing the
        /// number, and a wallet icon item that opens the wallet page. It returns the count it
        /// stores. For example, a reply of {"wallet":40} sets WalletItems to 40 and tbi.Text to
        /// "40", and returns 40.
        /// </summary>
        public async Task<int> walletdata()
        {


            var client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Accept.Clear();

            HttpResponseMessage response = await client.GetAsync("http://movietickets.example/app/wallet/" + id);
            // A non-success status throws HttpRequestException here, before ToolbarItems is
            // touched. In that case the toolbar keeps whatever items it already had.
            response.EnsureSuccessStatusCode();

            string result = await response.Content.ReadAsStringAsync();

            var resultObject = JsonConvert.DeserializeObject<jsonResponseClass1>(result);
            WalletItems = resultObject.wallet;
            // Clearing first stops repeated runs, from the constructor and from every OnAppearing,
            // from stacking duplicate toolbar items. tbi is re-added after its Text changes.
            ToolbarItems.Clear();

            tbi.Text = WalletItems.ToString();


            // tbi gets priority 2 and the wallet icon item below gets priority 1; both use the
            // primary toolbar area.
            tbi.Priority = 2;
            tbi.Order = ToolbarItemOrder.Primary;
            ToolbarItems.Add(tbi);


            // Each tap pushes a new wallet page titled "Galvilin"; the Task returned by PushAsync
            // is not awaited inside the lambda.
            ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", () =>
                        {
                            Navigation.PushAsync(new wallet { Title = "Galvilin" });
                        }, ToolbarItemOrder.Primary, 1));


            return resultObject.wallet;
        }
        /// <summary>
        /// Repeats walletdata's request, parsing and toolbar rebuild. This is the method
        /// OnAppearing calls, so the count is read again whenever the page becomes visible, for
        /// instance after coming back from the wallet page.
        /// </summary>
        public async Task<int> walletdata1()
        {

            var client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Accept.Clear();

            HttpResponseMessage response = await client.GetAsync("http://movietickets.example/app/wallet/" + id);
            response.EnsureSuccessStatusCode();

            string result = await response.Content.ReadAsStringAsync();

            var resultObject = JsonConvert.DeserializeObject<jsonResponseClass1>(result);
            WalletItems = resultObject.wallet;

            ToolbarItems.Clear();


            tbi.Text = WalletItems.ToString();


            tbi.Priority = 2;
            tbi.Order = ToolbarItemOrder.Primary;
            ToolbarItems.Add(tbi);


            ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", () =>
            {
                Navigation.PushAsync(new wallet { Title = "Galvilin" });
            }, ToolbarItemOrder.Primary, 1));


            return resultObject.wallet;
        }
        /// <summary>
        /// Maps a JSON object with an integer life field.
        /// </summary>
        public class jsonResponseClass3
        {
            public int life { get; set; }

        }
        /// <summary>
        /// Maps a JSON object with an integer exist field.
        /// </summary>
        public class jsonResponseClass4
        {
            public int exist { get; set; }

        }

        /// <summary>
        /// Builds the movie view. It checks the user's ticket status to decide whether the win
        /// banner shows, binds the page to a fresh TicketModel and defines the per-movie cell. It
        /// then replaces Content with the header buttons, banner, list and Load More button. Being
        /// async void, its callers (the constructor, the movie buttons and the Participate handler)
        /// cannot await it.
        /// </summary>
        public async void LoadData()
		{

            // The win banner starts hidden and only a status reply of "1" can reveal it. Its
            // Clicked handler is attached from inside the cell template further down, not here.
            var winButton = new Button
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#FB3738"),
                TextColor = Color.White,

                HeightRequest = 37,
                FontAttributes = FontAttributes.Bold,
                WidthRequest = 335,
                Margin = new Thickness(14, 0, 0, 0),
                Text = "You won the ticket !!!",
                FontSize = 15,


            };


            var client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Accept.Clear();
            // GetStringAsync starts the request here but is awaited inside the try. A failed
            // request or a non-success status therefore raises HttpRequestException at the await,
            // where the catch below handles it.
            var response = client.GetStringAsync("http://movietickets.example/app/myTickets/" + id);
            try
            {
                // The reply is read as a JSON object. The status value, read as a string, must
                // equal "1" for the banner to show; any other value, or no status key, keeps it
                // hidden.
                JObject resultObject = JsonConvert.DeserializeObject<dynamic>(await response);
                resultObject.Value<JArray>("mytickes");

                if (resultObject.Value<string>("status") == "1")
                {
                    winButton.IsVisible = true;
                }
                else
                {
                    winButton.IsVisible = false;
                }
            }
            catch (HttpRequestException)
            {
                // Without the reply the win is not known, so the button stays hidden.
            }


            // Setting the page's BindingContext is what feeds the list. Its ItemsSource binding to
            // MoviesItems, and through it every cell binding, resolves against this TicketModel.
            var ticketModel = new TicketModel();
            this.BindingContext = ticketModel;
            // This re-read happens after the myTickets request above, which used the id already
            // held. It only affects later uses, such as the user_id field in the participate post.
            if (Application.Current.Properties.ContainsKey("userid"))
            {
                id = Application.Current.Properties["userid"].ToString();
            }


            // Header button that rebuilds this movie view through btmovie_Clicked. The grey
            // btwinner beside it switches to the winners view.
            var btmovie = new Button
            {
                BackgroundColor = Color.FromHex("#FB3738"),
                TextColor = Color.White,
                Text = "Upcoming Movies",
                WidthRequest = 172,
                HeightRequest = 35,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(14, 0, 0, 0),
                FontSize = 14,

            };


            // The -14 left margin pulls this button back against btmovie, whose own left margin is
            // 14, so the pair sits side by side.
            var btwinner = new Button
            {
                BackgroundColor = Color.FromHex("#555"),
                TextColor = Color.White,
                Text = "Lucky Winners",
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(-14, 0, 0, 0),
                WidthRequest = 172,
                HeightRequest = 35,
                FontSize = 14,

            };


            // Shown or hidden by the list's ItemAppearing handler according to btnloader; tapping
            // it runs btload_Clicked.
            var loadMoreButton = new Button
            {
                BackgroundColor = Color.FromHex("#FB3738"),
                TextColor = Color.White,
                Text = "Load More",
                HeightRequest = 40,
                FontSize = 18,
            };


            // The factory runs once for each cell the ListView creates, so every control declared
            // inside it belongs to a single row. winButton, client, ticketModel and id are
            // captured from LoadData and shared by all rows.
            var template = new DataTemplate(() =>
            {
                // Carries the row's Filmid as its CommandParameter. The click handler reads it
                // back from the sender, so each row posts its own film id.
                var participateButton = new Button
                {
                    BackgroundColor = Color.FromHex("#FB3738"),
                    BorderRadius = 5,
                    Text = "Participate",
                    WidthRequest = 355,
                    HeightRequest = 37,
                    TextColor = Color.White,
                    FontSize = 16,

                };


                var filmNameLabel = new Label
                {
                    Margin = new Thickness(0, 6, 0, 0),
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.FromHex("#fff"),
                    FontSize = 16,

                };
                var releaseDateLabel = new Label
                {
                    TextColor = Color.FromHex("#fff"),
                    FontSize = 16,

                };

                var existLabel = new Label
                {
                    TextColor = Color.Black,
                    FontSize = 16,

                };


                var districtPromptLabel = new Label
                {
                    Text = "Submit your district to participate",
                    TextColor = Color.FromHex("#16ae9f"),
                    FontSize = 18,

                    Margin = new Thickness(0, 0, 0, 5)

                };
                var luckLabel = new Label
                {
                    Text = "Best of Luck...",
                    TextColor = Color.FromHex("#16ae9f"),
                    FontSize = 18,

                    Margin = new Thickness(0, 0, 0, 5)

                };
                var statusLuckLabel = new Label
                {
                    Text = "Best of Luck...",
                    TextColor = Color.FromHex("#16ae9f"),
                    FontSize = 18,

                    Margin = new Thickness(0, 0, 0, 5)

                };
                var districtPicker = new Picker
                {
                    Title = "District",
                    WidthRequest = 150,
                    VerticalOptions = LayoutOptions.CenterAndExpand

                };
                var filmImage = new Image
                {
                    WidthRequest = 365,
                    HeightRequest = 180,
                    Aspect = Aspect.Fill

                };
                // Each binding path is a property of one item in MoviesItems. visiblebtn drives
                // the Participate button, the district prompt and the picker together, while
                // labelVisible, visible and statVisible each control a single label.
                participateButton.SetBinding(Button.CommandParameterProperty, new Binding("Filmid"));
                filmNameLabel.SetBinding(Label.TextProperty, new Binding("Filmname"));
                participateButton.SetBinding(Button.IsVisibleProperty, new Binding("visiblebtn"));
                districtPromptLabel.SetBinding(Label.IsVisibleProperty, new Binding("visiblebtn"));
                filmImage.SetBinding(Image.SourceProperty, new Binding("Filmpic"));
                // The release date is shown as a two-digit day, a two-digit month and a four-digit
                // year, separated by hyphens.
                releaseDateLabel.SetBinding(Label.TextProperty, new Binding("Releasedate", stringFormat: "{0:dd-MM-yyyy}"));
                existLabel.SetBinding(Label.IsVisibleProperty, new Binding("labelVisible"));
                luckLabel.SetBinding(Label.IsVisibleProperty, new Binding("visible"));
                statusLuckLabel.SetBinding(Label.IsVisibleProperty, new Binding("statVisible"));
                existLabel.SetBinding(Label.TextProperty, new Binding("Exist"));
                districtPicker.SetBinding(Picker.IsVisibleProperty, new Binding("visiblebtn"));
                // The picker is filled from DistrictItems as that collection stands when the cell
                // is created. Items added to it later are not copied into pickers that already
                // exist.
                foreach (var item in ticketModel.DistrictItems)
                {
                    districtPicker.Items.Add(item.District.ToString());
                }



                // Participate flow: show an ad, build a random ten-character code, and post it
                // with the row's film id, the user id and a fixed location to add_lotto. On
                // success it rebuilds the movie view; otherwise it shows the server's message.
                participateButton.Clicked += async (sender, e) =>
                {
                    ShowAd();
                    var filmId = ((Button)sender).CommandParameter;

                    string Location = "Thrissur";
                    // The alphabet has 36 symbols, so random.Next(36) returns 0 through 35. Index
                    // 0 picks A and index 35 picks 9, and ten picks allow 36^10 different codes.
                    const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
                    var stringChars = new char[10];
                    var random = new Random();

                    for (int i = 0; i < stringChars.Length; i++)
                    {
                        stringChars[i] = chars[random.Next(chars.Length)];
                    }

                    var lotto = new String(stringChars);



                    // Sent as application/x-www-form-urlencoded with the four fields lotto_no,
                    // movie_id, user_id and location.
                    var content = new FormUrlEncodedContent(new[]

                    {

                       new KeyValuePair<string, string>("lotto_no",lotto),
                       new KeyValuePair<string, string>("movie_id",filmId.ToString()),
                       new KeyValuePair<string, string>("user_id",id),
                        new KeyValuePair<string, string>("location",Location)

                    });

                    // Reuses the HttpClient created at the top of LoadData.
                    // EnsureSuccessStatusCode throws on a non-2xx status, and this handler has no
                    // catch around it.
                    HttpResponseMessage response1 = await client.PostAsync("http://movietickets.example/app/add_lotto", content);
                    response1.EnsureSuccessStatusCode();
                    string responseText = await response1.Content.ReadAsStringAsync();


                    var resultObject1 = JsonConvert.DeserializeObject<jsonResponseClass>(responseText);
                    // success is compared as a string, so only the exact text "1" counts. LoadData
                    // is then started without awaiting, which binds a new TicketModel and replaces
                    // the whole page content.
                    if (resultObject1.success == "1")
                    {
                        LoadData();
                    }

                    else
                    {
                        await DisplayAlert("Alert", resultObject1.message, "OK");
                    }
                    return;


                };
                // The template runs for every cell, but winButton is one shared button. Removing
                // the handler before adding it keeps a single subscription, so one tap runs
                // winButton_Clicked once however many rows were built.
                winButton.Clicked -= winButton_Clicked;
                winButton.Clicked += winButton_Clicked;


                // Return an assembled ViewCell.
                return new ViewCell
                {

                    View = new StackLayout
                    {

                        Orientation = StackOrientation.Vertical,
                        Padding = new Thickness(5, 5, 0, 0),
                        Children = {
                            new StackLayout
                            {


                                // Red header strip with a fixed logo image beside the film name
                                // and date. TranslationY -7 shifts it 7 units up after layout
                                // without changing its measured size.
                                BackgroundColor = Color.FromHex("#FB3738"),
                                Orientation = StackOrientation.Horizontal,
                                TranslationY = -7,

                                Children =
                                {
                                   new Image{Margin= new Thickness(2,6,2,4), WidthRequest=50,HeightRequest=50, Source="galvilin.jpg" },
                                    new StackLayout
                                    {
                                       Orientation = StackOrientation.Vertical,
                                        Children = {filmNameLabel,releaseDateLabel},
                                    }
                                }

                            },


                            new StackLayout
                            {
                                Padding = new Thickness(0,-7,0,0),
                             Orientation = StackOrientation.Horizontal,
                                 TranslationY = -7,
                               Children = {filmImage}


                            },
                            new StackLayout
                            {
                            Orientation = StackOrientation.Horizontal,
                                Children = {participateButton,existLabel}

                            },
                            new StackLayout
                            {
                                Orientation = StackOrientation.Horizontal,
                                Children = {statusLuckLabel,luckLabel}

                            }


                        }
                    }
                };
            });


            // HasUnevenRows lets each cell take its own measured height instead of one fixed row
            // height.
            var listView = new ListView
            {
                HasUnevenRows = true,
            };

            // Bound by path rather than to an object, so the list follows the page's
            // BindingContext. That is how LoadData1 can refresh it by swapping in a new
            // TicketModel.
            listView.SetBinding(ListView.ItemsSourceProperty, "MoviesItems");

            listView.ItemTemplate = template;
            // The ItemSelected handler only clears the selection; tapping a row does nothing else.
            listView.ItemSelected += listviewticket_ItemSelected;
            btmovie.Clicked += btmovie_Clicked;
            // Runs as each row comes on screen. The else pairs with the inner if, so nothing
            // changes when no userid is stored. With one stored, a btnloader of "1" hides Load
            // More, and anything else (such as the 0 from the constructor) shows it.
            listView.ItemAppearing += (sender, e) =>
            {
                if (Application.Current.Properties.ContainsKey("userid"))
                    if (Application.Current.Properties["btnloader"].ToString() == "1")
                    {

                        loadMoreButton.IsVisible = false;

                    }
                    else
                    {

                        loadMoreButton.IsVisible = true;
                    }
            };
            btwinner.Clicked += btwinner_Clicked;
            loadMoreButton.Clicked += btload_Clicked;


            // The whole movie layout's visibility comes from visi. The constructor and
            // btmovie_Clicked set it to "true" just before LoadData runs, and Convert.ToBoolean
            // turns that into true.
            var pageLayout = new StackLayout
            {
                IsVisible = Convert.ToBoolean(Application.Current.Properties["visi"].ToString()),
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(5, 10),

                Children =
                    {

                        new StackLayout
                        {

                            // Tab row with the two header buttons; the winners view builds the
                            // same pair with its own handlers.
                            Children = { btmovie,btwinner },
                            Orientation = StackOrientation.Horizontal


                        },

                          new StackLayout
                        {
                            Margin = new Thickness(0, 0, 0, 0),
                              Children = { winButton },
                            Orientation = StackOrientation.Horizontal


                        },
                        new StackLayout
                        {

                                Margin = new Thickness(8, 2, 3, -15),
                            Children =
                            {
                                listView,
                                new StackLayout
                                {
                                    Children = {loadMoreButton },

                                    Orientation = StackOrientation.Vertical
                                }
                            },
                            Orientation = StackOrientation.Vertical


                        }

                    }
            };

            // Build the page.
            this.Content = pageLayout;

        }
        /// <summary>
        /// Runs every time the page is shown. walletdata1 is started without awaiting it, so
        /// OnAppearing returns before the toolbar updates.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            walletdata1();

        }


        /// <summary>
        /// Opens the wallet page titled "Galvilin", the same action as the lambda on the toolbar
        /// wallet icon.
        /// </summary>
        void tbi_Clicked(object sender, EventArgs e)
        {

                Navigation.PushAsync(new wallet { Title = "Galvilin" });
           
        }
        /// <summary>
        /// Repeats LoadData's status check, TicketModel binding and cell template, with different
        /// sizes. Its cells wire no Participate click and its layout has no Load More button.
        /// Replacing this.BindingContext is what reaches the list already in Content.
        /// </summary>
        public async void LoadData1()
		{
            var winButton = new Button
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#FB3738"),
                TextColor = Color.White,

                HeightRequest = 37,
                FontAttributes = FontAttributes.Bold,
                WidthRequest = 335,
                Margin = new Thickness(14, 0, 0, 0),
                Text = "You won the ticket !!!",
                FontSize = 15,


            };


            var client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Accept.Clear();
            // As in LoadData, the request is awaited inside the try, so only a failed request or a
            // non-success status lands in the catch.
            var response = client.GetStringAsync("http://movietickets.example/app/myTickets/" + id);
            try
            {
                JObject resultObject = JsonConvert.DeserializeObject<dynamic>(await response);
                resultObject.Value<JArray>("mytickes");

                if (resultObject.Value<string>("status") == "1")
                {
                    winButton.IsVisible = true;
                }
                else
                {
                    winButton.IsVisible = false;
                }
            }
            catch (HttpRequestException)
            {
                // Without the reply the win is not known, so the button stays hidden.
            }


            // The list currently in Content binds MoviesItems through the page's BindingContext,
            // so swapping in a new TicketModel here changes what that list shows.
            var ticketModel = new TicketModel();
            this.BindingContext = ticketModel;
            if (Application.Current.Properties.ContainsKey("userid"))
            {
                id = Application.Current.Properties["userid"].ToString();
            }


            var btmovie = new Button
            {
                BackgroundColor = Color.FromHex("#FB3738"),
                TextColor = Color.White,
                Text = "Upcoming Movies",
                WidthRequest = 172,
                HeightRequest = 35,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(14, 0, 0, 0),
                FontSize = 14,

            };


            var btwinner = new Button
            {
                BackgroundColor = Color.FromHex("#555"),
                TextColor = Color.White,
                Text = "Lucky Winners",
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(-14, 0, 0, 0),
                WidthRequest = 172,
                HeightRequest = 35,
                FontSize = 14,

            };


            var template = new DataTemplate(() =>
            {
                // The button is 325 wide here, against 355 in LoadData's template.
                var participateButton = new Button
                {
                    BackgroundColor = Color.FromHex("#FB3738"),
                    BorderRadius = 5,
                    Text = "Participate",
                    WidthRequest = 325,
                    HeightRequest = 37,
                    TextColor = Color.White,
                    FontSize = 16,

                };


                var filmNameLabel = new Label
                {

                    Margin = new Thickness(0, 6, 0, 0),
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.FromHex("#fff"),
                    FontSize = 16,

                };
                var releaseDateLabel = new Label
                {
                    TextColor = Color.FromHex("#fff"),
                    FontSize = 16,

                };

                var existLabel = new Label
                {
                    TextColor = Color.Black,
                    FontSize = 16,

                };


                var districtPromptLabel = new Label
                {
                    Text = "Submit your district to participate",
                    TextColor = Color.FromHex("#16ae9f"),
                    FontSize = 18,

                    Margin = new Thickness(0, 0, 0, 5)

                };
                var luckLabel = new Label
                {
                    Text = "Best of Luck...",
                    TextColor = Color.FromHex("#16ae9f"),
                    FontSize = 18,

                    Margin = new Thickness(0, 0, 0, 5)

                };
                var statusLuckLabel = new Label
                {
                    Text = "Best of Luck...",
                    TextColor = Color.FromHex("#16ae9f"),
                    FontSize = 18,

                    Margin = new Thickness(0, 0, 0, 5)

                };
                var districtPicker = new Picker
                {
                    Title = "District",
                    WidthRequest = 150,
                    VerticalOptions = LayoutOptions.CenterAndExpand

                };
                // The film image is 330 by 240 here, against 365 by 180 in LoadData's template.
                var filmImage = new Image
                {
                    WidthRequest = 330,
                    HeightRequest = 240,
                    Aspect = Aspect.Fill

                };
                participateButton.SetBinding(Button.CommandParameterProperty, new Binding("Filmid"));
                filmNameLabel.SetBinding(Label.TextProperty, new Binding("Filmname"));
                participateButton.SetBinding(Button.IsVisibleProperty, new Binding("visiblebtn"));
                districtPromptLabel.SetBinding(Label.IsVisibleProperty, new Binding("visiblebtn"));
                filmImage.SetBinding(Image.SourceProperty, new Binding("Filmpic"));
                releaseDateLabel.SetBinding(Label.TextProperty, new Binding("Releasedate", stringFormat: "{0:dd-MM-yyyy}"));
                existLabel.SetBinding(Label.IsVisibleProperty, new Binding("labelVisible"));
                luckLabel.SetBinding(Label.IsVisibleProperty, new Binding("visible"));
                statusLuckLabel.SetBinding(Label.IsVisibleProperty, new Binding("statVisible"));
                existLabel.SetBinding(Label.TextProperty, new Binding("Exist"));
                districtPicker.SetBinding(Picker.IsVisibleProperty, new Binding("visiblebtn"));
                // Fills each row's picker from the new TicketModel's DistrictItems as the cell is
                // created.
                foreach (var item in ticketModel.DistrictItems)
                {
                    districtPicker.Items.Add(item.District.ToString());
                }


                // Return an assembled ViewCell.
                return new ViewCell
                {

                    View = new StackLayout
                    {

                        Orientation = StackOrientation.Vertical,
                        Padding = new Thickness(5, 5, 0, 0),
                        Children = {
                            new StackLayout
                            {


                                BackgroundColor = Color.FromHex("#FB3738"),
                                Orientation = StackOrientation.Horizontal,
                                TranslationY = -7,

                                Children =
                                {
                                   new Image{Margin= new Thickness(2,6,2,4), WidthRequest=50,HeightRequest=50, Source="galvilin.jpg" },
                                    new StackLayout
                                    {
                                       Orientation = StackOrientation.Vertical,
                                        Children = {filmNameLabel,releaseDateLabel},
                                    }
                                }

                            },


                            new StackLayout
                            {
                                Padding = new Thickness(0,-7,0,0),
                             Orientation = StackOrientation.Horizontal,
                                 TranslationY = -7,
                               Children = {filmImage}


                            },
                            new StackLayout
                            {
                            Orientation = StackOrientation.Horizontal,
                                Children = {participateButton,existLabel}

                            },
                            new StackLayout
                            {
                                Orientation = StackOrientation.Horizontal,
                                Children = {statusLuckLabel,luckLabel}

                            }


                        }
                    }
                };
            });


            // Bound to MoviesItems in the same way as LoadData's list.
            var listView = new ListView
            {
                HasUnevenRows = true,
            };

            listView.SetBinding(ListView.ItemsSourceProperty, "MoviesItems");

            listView.ItemTemplate = template;
            listView.ItemSelected += listviewticket_ItemSelected;
            btmovie.Clicked += btmovie_Clicked;

            btwinner.Clicked += btwinner_Clicked;


            var pageLayout = new StackLayout
            {
                IsVisible = Convert.ToBoolean(Application.Current.Properties["visi"].ToString()),
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(5, 10),

                Children =
                    {

                        new StackLayout
                        {

                            Children = { btmovie,btwinner },
                            Orientation = StackOrientation.Horizontal


                        },

                          new StackLayout
                        {
                            Margin = new Thickness(0, 0, 0, 0),
                              Children = { winButton },
                            Orientation = StackOrientation.Horizontal


                        },
                        new StackLayout
                        {

                                Margin = new Thickness(8, 2, 3, -15),
                            Children = { listView},
                            Orientation = StackOrientation.Vertical


                        }

                    }
            };
        }

        /// <summary>
        /// Load More handler. It resets tick to 0, shows interstitials, then starts LoadData1
        /// without awaiting it to bind a new TicketModel.
        /// </summary>
        public void btload_Clicked(object sender, EventArgs e)
        {
            Application.Current.Properties["tick"] = 0;
            ShowAd();
            adInterstitial = DependencyService.Get<IAdInterstitial>();
            adInterstitial.ShowAd();
            LoadData1();
        }



        /// <summary>
        /// Builds the winners view. It binds the page to a new WinnerModel and lists WinnersItems
        /// with a cell showing the film, a WINNERS heading and four winner slots. It then replaces
        /// Content with a scrollable layout.
        /// </summary>
        public void win()
        {

            // From here on every binding path on the page resolves against this WinnerModel, not
            // the TicketModel set by LoadData.
            var winner = new WinnerModel();
            this.BindingContext = winner;
            // These header buttons are wired to btmovie1_Clicked and btwinner1_Clicked, which set
            // the same flags as btmovie_Clicked and btwinner_Clicked.
            var btmovie = new Button
            {
                BackgroundColor = Color.FromHex("#FB3738"),
                TextColor = Color.White,
                Text = "Upcoming Movies",
                WidthRequest = 172,
                HeightRequest = 35,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(14, 0, 0, 0),
                FontSize = 14

            };


            var btwinner = new Button
            {
                BackgroundColor = Color.FromHex("#555"),
                TextColor = Color.White,
                Text = "Lucky Winners",
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(-14, 0, 0, 0),
                WidthRequest = 172,
                HeightRequest = 35,
                FontSize = 14

            };

            // Per-row template. One item of WinnersItems fills all four slots through numbered
            // properties: Winnername1 to 4, Winnerimage1 to 4 and Lottonum1 to 4.
            var template = new DataTemplate(() =>
            {
                var lottoNum1 = new Label
                {
                    TextColor = Color.Black,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 14
                };

                var winnerName1 = new Label
                {
                    TextColor = Color.Black,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 14

                };

                var winnerImage1 = new Image
                {
                    WidthRequest = 50,
                    HeightRequest = 50,
                    Aspect = Aspect.Fill

                };

                var lottoNum2 = new Label
                {
                    TextColor = Color.Black,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 14

                };

                var winnerName2 = new Label
                {
                    TextColor = Color.Black,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 14

                };

                var winnerImage2 = new Image
                {
                    WidthRequest = 50,
                    HeightRequest = 50,
                    Aspect = Aspect.Fill

                };


                var lottoNum3 = new Label
                {
                    TextColor = Color.Black,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 14

                };

                var winnerImage3 = new Image
                {
                    WidthRequest = 50,
                    HeightRequest = 50,
                    Aspect = Aspect.Fill

                };

                var winnerName3 = new Label
                {
                    TextColor = Color.Black,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 14

                };




                var lottoNum4 = new Label
                {
                    TextColor = Color.Black,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 14

                };
                var winnerName4 = new Label
                {
                    TextColor = Color.Black,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 14

                };

                var winnerImage4 = new Image
                {
                    WidthRequest = 50,
                    HeightRequest = 50,
                    Aspect = Aspect.Fill

                };


                // Fixed heading placed between the film strip and the winner slots; 400 wide with
                // centred text.
                var winnersTitle = new Label
                {
                    Text = "WINNERS",
                    TextColor = Color.FromHex("#26a69a"),
                    WidthRequest = 400,
                    HeightRequest = 35,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 18

                };

                var Filmnames = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.White,
                    FontSize = 17

                };

                var Filmreldates = new Label
                {
                    TextColor = Color.White,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 16

                };

                var filmImage = new Image
                {
                    WidthRequest = 70,
                    HeightRequest = 60,
                    Aspect = Aspect.Fill

                };



                // Each slot binds its name, image and code to the properties with the matching
                // number, so slot 2 reads Winnername2, Winnerimage2 and Lottonum2.
                winnerName1.SetBinding(Label.TextProperty, new Binding("Winnername1"));
                winnerImage1.SetBinding(Image.SourceProperty, new Binding("Winnerimage1"));
                lottoNum1.SetBinding(Label.TextProperty, new Binding("Lottonum1"));
                winnerName2.SetBinding(Label.TextProperty, new Binding("Winnername2"));
                winnerImage2.SetBinding(Image.SourceProperty, new Binding("Winnerimage2"));
                lottoNum2.SetBinding(Label.TextProperty, new Binding("Lottonum2"));
                winnerName3.SetBinding(Label.TextProperty, new Binding("Winnername3"));
                winnerImage3.SetBinding(Image.SourceProperty, new Binding("Winnerimage3"));
                lottoNum3.SetBinding(Label.TextProperty, new Binding("Lottonum3"));
                winnerName4.SetBinding(Label.TextProperty, new Binding("Winnername4"));
                winnerImage4.SetBinding(Image.SourceProperty, new Binding("Winnerimage4"));
                lottoNum4.SetBinding(Label.TextProperty, new Binding("Lottonum4"));
                // With a string value the n0 specifier has no effect, so the label reads "Movie: "
                // followed by the name.
                Filmnames.SetBinding(Label.TextProperty, new Binding("Filmnames", stringFormat: "Movie: {0:n0}"));
                filmImage.SetBinding(Image.SourceProperty, new Binding("Filmpics"));
                // dd-MMM-yyyy writes the month as its abbreviated name in the current culture,
                // after the fixed "Result: " prefix.
                Filmreldates.SetBinding(Label.TextProperty, new Binding("Filmreldates", stringFormat: "Result: {0:dd-MMM-yyyy}"));


                // Return an assembled ViewCell.
                return new ViewCell
                {

                    View = new StackLayout
                    {

                        Orientation = StackOrientation.Vertical,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(5, 5, 0, 0),
                        Children = {
                            new StackLayout
                            {

                            // Red strip holding the film image and a padded column with the film
                            // name and result date.
                            BackgroundColor = Color.FromHex("#FB3738"),
                            Orientation = StackOrientation.Horizontal,
                              TranslationY = -7,

                                Children =
                                {

                                    filmImage,
                                  new StackLayout
                                  {
                                      Padding = new Thickness(0,6,0,6),
                                      Orientation = StackOrientation.Vertical,
                                      Children ={Filmnames,Filmreldates}

                                  }

                                }

                            },
                            new StackLayout
                            {
                                 Orientation = StackOrientation.Horizontal,
                                 Children =
                                {
                                winnersTitle

                                    }

                                   },

                                   new StackLayout
                                  {
                                         Orientation = StackOrientation.Horizontal,
                                      TranslationY = -7,
                                      Children =
                                {
                                        new StackLayout
                                  {
                                         // Slots one to three each put the winner image in a
                                         // padded column beside a column with the name above the
                                         // code.
                                         Padding = new Thickness(10,10,10,0),
                                      Orientation = StackOrientation.Horizontal,
                                      Children ={winnerImage1 }
                                  },
                                  new StackLayout
                                  {
                                         Padding = new Thickness(0,10,0,0),
                                      Orientation = StackOrientation.Vertical,
                                      Children ={winnerName1,lottoNum1}
                                  }

                                    }

                                   },

                                   new StackLayout
                                  {
                                   Orientation = StackOrientation.Horizontal,
                                       TranslationY = -7,
                                      Children =
                                {
                                        new StackLayout
                                  {
                                         Padding = new Thickness(10,10,10,0),
                                      Orientation = StackOrientation.Horizontal,
                                      Children ={winnerImage2 }
                                  },
                                  new StackLayout
                                  {
                                         Padding = new Thickness(0,10,0,0),
                                      Orientation = StackOrientation.Vertical,
                                      Children ={winnerName2,lottoNum2}
                                  }

                                    }
                                  },

                                   new StackLayout
                                  {
                                   Orientation = StackOrientation.Horizontal,
                                       TranslationY = -7,
                                      Children =
                                {
                                        new StackLayout
                                  {
                                         Padding = new Thickness(10,10,10,0),
                                      Orientation = StackOrientation.Horizontal,
                                      Children ={winnerImage3 }
                                  },
                                  new StackLayout
                                  {
                                         Padding = new Thickness(0,10,0,0),
                                      Orientation = StackOrientation.Vertical,
                                      Children ={winnerName3,lottoNum3}
                                  }

                                    }
                                    },
                                     new StackLayout
                                  {
                                            Orientation = StackOrientation.Horizontal,
                                       TranslationY = -7,
                                      Children =
                                {
                                        new StackLayout
                                  {
                                            // The fourth slot's column holds the name and code
                                            // only.
                                            Orientation = StackOrientation.Vertical,
                                      Children =
                                      {
                                         winnerName4,
                                         lottoNum4

                                      }
                                  }

                                    }
                                  }


                        }
                    }
                };
            });


            // The template is set in the initializer here, while LoadData assigns it after
            // construction; either way it is set before the list is shown.
            var listView = new ListView
            {
                HasUnevenRows = true,


                ItemTemplate = template,
            };
            // Resolves WinnersItems on the WinnerModel set as BindingContext at the top of win.
            listView.SetBinding(ListView.ItemsSourceProperty, "WinnersItems");
            listView.ItemSelected += listviewmovies_ItemSelected;
            btmovie.Clicked += btmovie1_Clicked;
            btwinner.Clicked += btwinner1_Clicked;


            // Visibility comes from visible, which the winners buttons set to "true" just before
            // calling win.
            var list1 = new StackLayout
            {
                IsVisible = Convert.ToBoolean(Application.Current.Properties["visible"].ToString()),
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(5, 10),

                Children =
                    {
                        new ScrollView
                        {
                            // The ScrollView lets the tab row and the 340-high framed list scroll
                            // as one unit.
                            Orientation = ScrollOrientation.Vertical,
                            Content = new StackLayout
                            {
                                Children =
                                {
                                    new StackLayout
                                    {

                                        Children = { btmovie,btwinner },
                                        Orientation = StackOrientation.Horizontal


                                    },
                                    new Frame{ HeightRequest=340,Content=new StackLayout
                                    {
                                        Margin=new Thickness(0,-8,0,-25),
                                        HeightRequest=340,
                                        Children ={ listView },
                                        Orientation=StackOrientation.Vertical

                                    }
                                    }
                                }
                            }
                        }
                    }
            };

            // Replaces whatever view was showing. The movie layout is not kept and is rebuilt by
            // LoadData when a movie button is tapped.
            this.Content = list1;
        }

        /// <summary>
        /// A back press closes the app through the IAndroidMethods service. Returning true tells
        /// Xamarin.Forms the press was handled, so the default back navigation does not run.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {

            var androidMethods = DependencyService.Get<IAndroidMethods>();
            androidMethods.CloseApp();
            return true;
        }

        /// <summary>
        /// Resets moviescount and btnloader to 0 so Load More shows again, sets visi and visible
        /// for the movie view, then rebuilds it with LoadData.
        /// </summary>
        public void btmovie1_Clicked(object sender, EventArgs e)
        {

            Application.Current.Properties["moviescount"] = 0;
            Application.Current.Properties["btnloader"] = 0;
            Application.Current.Properties["visi"] = "true";
            Application.Current.Properties["visible"] = "false";
            LoadData();

        }


        /// <summary>
        /// Flips the flags so the winners layout is visible and the movie flag is off, then
        /// rebuilds the page through win.
        /// </summary>
        public void btwinner1_Clicked(object sender, EventArgs e)
        {

            Application.Current.Properties["visi"] = "false";
            Application.Current.Properties["visible"] = "true";
            win();

        }


        /// <summary>
        /// Setting SelectedItem to null raises ItemSelected again with a null item. The early
        /// return ends that second call, so rows never stay highlighted.
        /// </summary>
        void listviewmovies_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }
            ((ListView)sender).SelectedItem = null;
        }

        /// <summary>
        /// Same clear-selection pattern: the null check stops the second event raised by resetting
        /// SelectedItem.
        /// </summary>
        void listviewwinners_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }
            ((ListView)sender).SelectedItem = null;
        }


        /// <summary>
        /// Calls Show, then schedules a timer that fires after six seconds and calls Hide, sets the
        /// back-button title and pushes winner_page. Returning false from the callback makes
        /// Device.StartTimer fire once only. The method has no await, so it returns as soon as the
        /// timer is scheduled.
        /// </summary>
        async void winButton_Clicked(object sender, EventArgs e)
        {
            Show();
            Device.StartTimer(TimeSpan.FromSeconds(6), () =>
             {
                 Hide();
                 NavigationPage.SetBackButtonTitle(this, "Galvilin");
                 // The title is "Galvilin", a run of spaces, then the wallet count; with
                 // WalletItems at 40 it ends in "40".
                 Navigation.PushAsync(new winner_page { Title = "Galvilin                       " + WalletItems });
                 return false;

             }
             );
        }


        /// <summary>
        /// Movie tab handler. It resets moviescount and btnloader to 0, sets visi to "true" and
        /// visible to "false", then rebuilds the movie view through LoadData.
        /// </summary>
        public void btmovie_Clicked(object sender, EventArgs e)
        {


            Application.Current.Properties["moviescount"] = 0;
            Application.Current.Properties["btnloader"] = 0;
            Application.Current.Properties["visi"] = "true";
            Application.Current.Properties["visible"] = "false";
            LoadData();

        }


        /// <summary>
        /// Winners tab handler. It hides the movie flag and shows the winners flag before win
        /// rebuilds the page, so the new layout starts visible.
        /// </summary>
        public void btwinner_Clicked(object sender, EventArgs e)
        {


            Application.Current.Properties["visi"] = "false";
            Application.Current.Properties["visible"] = "true";
            win();

        }

        /// <summary>
        /// Clears the selection on the movie list. The null check returns early on the event raised
        /// by that reset, which stops it from repeating.
        /// </summary>
        void listviewticket_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }
            ((ListView)sender).SelectedItem = null;
        }
    }
}
