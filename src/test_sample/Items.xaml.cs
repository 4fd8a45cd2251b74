/*
 * Builds a shopping page that lists items from a bound model, shows the user's wallet balance in
 * the toolbar, and lets the user order an item from inside its own list row. The constructor
 * resets two app-wide flags, reads the stored user id, starts the wallet request and then builds
 * the list with LoadData. Each row starts with a header, image, description and an Order Now
 * button; tapping that button reveals a contact and quantity form whose Submit posts the order
 * and, on success, calls LoadData1. Both LoadData1 and the Load More button give the page a fresh
 * Itemmodel as its binding context, and the on-screen list picks that up through its Itemss
 * binding. State shared with other parts of the app goes through Application.Current.Properties
 * under the keys userid, btnloaders, itemscount and tick.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamarinForms.ViewModels;
using System.Net.Http.Headers;
using System.Net.Http;
using Newtonsoft.Json;
namespace test_sample
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Items : ContentPage
    {
        /// <summary>
        /// User id copied from the userid app property by the constructor and again by LoadData. It
        /// is appended to the wallet URL and sent as user_id with each order. It stays null when no
        /// user is stored.
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// Holds the interstitial ad service, resolved through DependencyService on each Load More
        /// click.
        /// </summary>
        IAdInterstitial adInterstitial;

        /// <summary>
        /// Backing field for IsEmail.
        /// </summary>
        private bool _isEmail;
        /// <summary>
        /// Raises OnPropertyChanged on each set, so any binding to IsEmail refreshes even when the
        /// value is unchanged.
        /// </summary>
        public bool IsEmail{
            get { return _isEmail; }
            set { _isEmail = value;
                OnPropertyChanged("IsEmail"); }
        }
        /// <summary>
        /// Shape for a JSON reply with a string success flag and a message.
        /// </summary>
        public class jsonResponseClass
        {
            public string success { get; set; }
            public String message { get; set; }
        }

        /// <summary>
        /// Shape for a JSON reply carrying a status and the wallet value as strings.
        /// </summary>
        public class jsonRes
        {
            public string status { get; set; }
            public String wallet { get; set; }
        }

        /// <summary>
        /// Shape of the wallet endpoint's reply, read by walletdata; a missing wallet field
        /// deserializes to 0.
        /// </summary>
        public class jsonResponseClass1
        {
            public int wallet { get; set; }
        }

        /// <summary>
        /// Shape of the booking endpoint's reply; the submit handler treats success == 1 as an
        /// accepted order.
        /// </summary>
        public class jsonResponseClass2
        {
            public int success { get; set; }
        }

        /// <summary>
        /// The flags are reset before anything reads them. Because btnloaders starts as "0", the
        /// ItemAppearing handler shows Load More for a logged-in user until something sets the flag
        /// to "1".
        /// </summary>
        public Items()
		{
            Application.Current.Properties["itemscount"] = 0;
            Application.Current.Properties["btnloaders"] = 0;

            // Without a stored userid, id stays unset and both the wallet request and any order go
            // out with no user id.
            if (Application.Current.Properties.ContainsKey("userid"))
            {
                id = Application.Current.Properties["userid"].ToString();
            }

            // Started without await, so LoadData builds the list while the wallet request is still
            // pending. The balance and wallet toolbar items appear only when the response comes
            // back.
            walletdata();
            LoadData();
           
		}

        /// <summary>
        /// Single toolbar item that shows the balance as its text; walletdata fills it in and adds
        /// it to the toolbar.
        /// </summary>
        ToolbarItem tbi = new ToolbarItem();


        /// <summary>
        /// Backing field for WalletItems.
        /// </summary>
        private int _walletItems;
        /// <summary>
        /// Last wallet balance read from the server. The setter raises no change notification, so
        /// walletdata copies the value into the toolbar item text by hand.
        /// </summary>
        public int WalletItems
        {
            get { return _walletItems; }
            set { _walletItems = value; }
        }
              


        /// <summary>
        /// Fetches the user's balance with a GET to the wallet endpoint plus the user id, and shows
        /// it in the toolbar next to a wallet button. It returns the balance, for example 120 when
        /// the reply is {"wallet":120}. A non-success status makes EnsureSuccessStatusCode throw,
        /// and then no toolbar items are added.
        /// </summary>
        public async Task<int> walletdata()
        {

        // A new HttpClient is created for each call to this method.
        HttpClient client = new HttpClient();
        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        client.DefaultRequestHeaders.Accept.Clear();
       // The id is concatenated straight onto the path, so a user id of 42 requests
       // .../app/wallet/42.
       HttpResponseMessage response = await client.GetAsync("http://giftshop.example/app/wallet/"+id);   

        response.EnsureSuccessStatusCode();
        string jsonResponse = await response.Content.ReadAsStringAsync();
        // The body must hold an integer wallet field, as jsonResponseClass1 declares; a fractional
        // or non-numeric value fails deserialization.
        var output = JsonConvert.DeserializeObject<jsonResponseClass1>(jsonResponse);

        // The page keeps the balance in WalletItems, and the method also returns it.
        WalletItems = output.wallet;

         // Priority 1 orders the balance after the wallet button (priority 0) in the primary
         // toolbar area.
         tbi.Text = WalletItems.ToString();
         tbi.Priority = 1;
         tbi.Order = ToolbarItemOrder.Primary;

         // The shared tbi instance is added here; the wallet button below is a new item with its
         // own navigation action.
         this.ToolbarItems.Add(tbi);
                
        //Adding wallet Toolbar item to Toolbar of page
        this.ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", () =>
        {
            //Code to be executed on Button triggered
            Navigation.PushAsync(new wallet(){ Title = "Galvilin" });
        }, ToolbarItemOrder.Primary, priority: 0));
                
        // The returned value is the same balance stored in WalletItems.
        return output.wallet;
        }

        /// <summary>
        /// Builds the visible page. It sets a fresh Itemmodel as the binding context, defines the
        /// row template with its inline order form, binds a ListView to the model's Itemss, and
        /// places the list above a Load More button. The binding context is set before Content, so
        /// the list resolves Itemss as soon as it joins the page.
        /// </summary>
        public void LoadData()
        {
            var model = new Itemmodel();

            if (Application.Current.Properties.ContainsKey("userid"))
            {
                id = Application.Current.Properties["userid"].ToString();
            }

            this.BindingContext = model;
            //Heading
            var ht = new Label
            {
                Text = "Trendy Items",
                Margin = new Thickness(6, 0, 0, 0),
                FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                TextColor = Color.Black,
                FontSize = 20
            };
            // Full-width button under the list. The ItemAppearing handler toggles its visibility,
            // and it is wired to btload_Clicked.
            var loadMoreButton = new Button
            {
                BackgroundColor = Color.FromHex("#FB3738"),
                TextColor = Color.White,
                Text = "Load More",
                FontSize = 18
            };

            //Binding Product datas to List view           
            var listviewitemss = new DataTemplate(() =>
            {

                //List content
                var gift_desc = new Label { Margin = new Thickness(0, 6, 0, 0), FontAttributes = FontAttributes.Bold, TextColor = Color.Black, FontSize = 16 };
                // The template factory runs once for each cell it creates. Every row gets its own
                // labels, entries and buttons, so the click handlers below change only the
                // controls in their own row.
                var giftname = new Label { Margin = new Thickness(0, 4, 0, 0), FontAttributes = FontAttributes.Bold, TextColor = Color.White, FontSize = 16, HorizontalOptions = LayoutOptions.Center  };
                // The negative top margin pulls the image 13 units up so it sits against the red
                // header block above it.
                var gift_image = new Image { Margin = new Thickness(0, -13, 0, 0) , WidthRequest = 400, HeightRequest = 200, HorizontalOptions = LayoutOptions.Start, Aspect = Aspect.Fill };
                var giftdescription = new Label { Margin = new Thickness(0, 6, 0, 0), FontAttributes = Xamarin.Forms.FontAttributes.Bold, TextColor = Color.Black, FontSize = 16, HorizontalOptions = LayoutOptions.Center };
                var walletimg = new Image { WidthRequest = 30, HeightRequest = 25, Source = "wallet1.png", HorizontalOptions = LayoutOptions.Center };

                // The contact form widgets all start hidden, so a new row shows only header,
                // image, description and the Order Now button.
                var contacttitle = new Label { Margin = new Thickness(0, 6, 0, 0), Text = "Contact Details", FontAttributes = FontAttributes.Bold, TextColor = Color.Black, FontSize = 15, IsVisible = false }; 
                var name = new Label { Margin = new Thickness(0, 6, 0, 0), Text = "Name :", FontAttributes = FontAttributes.Bold, TextColor = Color.Black, FontSize = 14 , IsVisible = false }; 
                var nameentry = new Entry { Margin = new Thickness(15, -5, 0, 0), Placeholder = "Name....", PlaceholderColor = Color.FromHex("#9c9898"), TextColor = Color.Black, FontSize = 14, Keyboard = Keyboard.Text, WidthRequest = 200, IsVisible = false };
               
                var contact = new Label { Margin = new Thickness(0, 6, 0, 0), Text = "Contact :", FontAttributes = FontAttributes.Bold, TextColor = Color.Black, FontSize = 14, IsVisible = false };
                var contactentry = new Entry { Margin = new Thickness(3, 0, 0, 0), Placeholder = "Contact....", PlaceholderColor = Color.FromHex("#9c9898"), TextColor = Color.Black, Keyboard = Keyboard.Telephone, FontSize = 14, WidthRequest = 200, IsVisible = false };

                var email = new Label { Margin = new Thickness(0, 6, 0, 0),Text = "Email :", FontAttributes = FontAttributes.Bold, TextColor = Color.Black, FontSize = 14, IsVisible = false};
                var emailentry = new Entry {  Margin = new Thickness(18,-5, 0, 0), Placeholder = "Email....", PlaceholderColor = Color.FromHex("#9c9898"), TextColor = Color.Black, Keyboard = Keyboard.Email, FontSize = 14, WidthRequest = 200, IsVisible = false};

                var qty = new Label { Margin = new Thickness(0, 6, 0, 0), Text = "Quantity :", FontAttributes = FontAttributes.Bold, TextColor = Color.Black, FontSize = 14, IsVisible = false };
                var value = new Label { Margin = new Thickness(0, 6, 0, 0), FontAttributes = FontAttributes.Italic, TextColor = Color.Black, FontSize = 14, IsVisible = false };
                // The numeric keyboard limits input on the phone's keyboard, but the text is sent
                // as typed, and an empty entry sends an empty or null qty.
                var qtyentry = new Entry { Placeholder = "Quantity....", PlaceholderColor = Color.FromHex("#9c9898"), TextColor = Color.Black, Keyboard = Keyboard.Numeric, FontSize = 14, WidthRequest = 200, IsVisible = false };

                // Shows the item's gift_rate. Its text is also sent as the price field on submit,
                // so the posted price is whatever this label displays.
                var pricedetail = new Label { Margin = new Thickness(0, 6, 0, 0), FontAttributes = FontAttributes.Bold, TextColor = Color.White, FontSize = 14 };

                // Order Now button; tapping it swaps itself for the hidden contact form in the
                // same row.
                var partbtn = new Button
                {
                    BackgroundColor = Color.FromHex("#FB3738"),
                    Text = "Order Now",
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.Center,
                    FontSize = 16,
                    WidthRequest = 380,
                    HeightRequest = 40,
                    IsVisible = true
                };

                // Starts hidden and appears only after Order Now is tapped. Its CommandParameter
                // carries the row's gift id.
                var submittbtn = new Button
                {
                    Margin = new Thickness(0, 0, 0, 10),
                    BackgroundColor = Color.FromHex("#FB3738"),
                    Text = "Submit",
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.Center,
                    FontSize = 15,
                    WidthRequest = 100,
                    HeightRequest = 40,
                    IsVisible = false
                };

                // Binding giftid into CommandParameter lets the submit handler find which item the
                // row shows without a reference to the data object.
                submittbtn.SetBinding(Button.CommandParameterProperty, "giftid");
                // The paths are resolved on each row's binding context, which is the Itemss
                // element for that row.
                giftname.SetBinding(Label.TextProperty, "giftname");
                giftdescription.SetBinding(Label.TextProperty, "gift_description");
                pricedetail.SetBinding(Label.TextProperty, "gift_rate");
                gift_image.SetBinding(Image.SourceProperty, "giftimage");        
                gift_desc.SetBinding(Label.TextProperty,"exist");

                // Shows the order form in place: Order Now is hidden and the contact title, name,
                // contact, email and quantity fields plus Submit are made visible. Nothing is sent
                // at this point.
                partbtn.Clicked += async (sender, e) =>
                {
                    // Hiding Order Now first keeps a second tap from running this handler again in
                    // the same row.
                    partbtn.IsVisible = false;
                    contacttitle.IsVisible = true;
                    contact.IsVisible = true;
                    name.IsVisible = true;
                    email.IsVisible = true;
                    contactentry.IsVisible = true;
                    emailentry.IsVisible = true;
                    nameentry.IsVisible = true;
                    submittbtn.IsVisible = true;
                    qty.IsVisible = true;
                    qtyentry.IsVisible = true;

                };

                //Submitting contact details for the request to purchase product
                submittbtn.Clicked += async (sender, e) =>
                {
                    // Takes the page's id as it is when Submit is tapped, not when the row was
                    // built.
                    string user_id = id;
                    HttpClient client = new HttpClient();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.DefaultRequestHeaders.Accept.Clear();

                    // Reads the gift id bound into CommandParameter; a row with no giftid makes
                    // ToString throw here, before any request is made.
                    string item_id = submittbtn.CommandParameter.ToString();
                                  
                    // Posts the order as form fields item_id, user_id, price, qty, no (the contact
                    // entry) and email. Entries the user left untouched may hold null text.
                    var parameters = new FormUrlEncodedContent(new[] 
                                    {    
                                        new KeyValuePair<string, string>("item_id",item_id),
                                        new KeyValuePair<string, string>("user_id",user_id),
                                        new KeyValuePair<string, string>("price",pricedetail.Text),
                                        new KeyValuePair<string, string>("qty",qtyentry.Text),
                                        new KeyValuePair<string, string>("no",contactentry.Text),
                                        new KeyValuePair<string, string>("email",emailentry.Text)
                                    }
                     );

                    // Only HttpRequestException is caught, so network failures and non-success
                    // status codes both end in the same retry alert.
                    try
                    {
                        // The booking endpoint is called over https, while the wallet request
                        // above uses http.
                        HttpResponseMessage response = await client.PostAsync("https://www.giftshop.example/app/booking", parameters);

                        // A non-success status throws HttpRequestException and lands in the catch
                        // below.
                        response.EnsureSuccessStatusCode();
                        string jsonResponse = await response.Content.ReadAsStringAsync();
                        // The reply must carry an integer success field; {"success":1} counts as
                        // accepted.
                        var output = JsonConvert.DeserializeObject<jsonResponseClass2>(jsonResponse);

                        // Any other success value, such as 0, closes the handler with no message
                        // and leaves the form open.
                        if (output.success == 1)
                        {
                            // The alert is not awaited, so LoadData1 runs while the alert is still
                            // on screen.
                            DisplayAlert("", "Submitted Successfully", "OK");
                            // Gives the page a fresh Itemmodel, and the list re-reads Itemss
                            // through its binding, so the submitted row is rebuilt in its initial
                            // collapsed state.
                            LoadData1();
                        }
                    }
                    catch (HttpRequestException)
                    {
                        // Shown for connection failures and for HTTP error codes alike; the typed
                        // form stays in the row so the user can submit again.
                        await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
                    }
                };

                //Structure of the List Item
                var viewcell1 = new ViewCell
                {
                    View = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Padding = new Thickness(5, 5, 0, 0),
                        Children = {
                                new StackLayout
                                {
                                    // The header block, image, description and order form are laid
                                    // out side by side inside this row.
                                    Orientation = StackOrientation.Horizontal,
                                
                                    Children = {
                                        new StackLayout
                                        {
                                            // The red header block is moved up 7 units with
                                            // TranslationY, which shifts its drawing without
                                            // changing the space the layout reserves for it.
                                            BackgroundColor = Color.FromHex("#FB3738"),
                                            Orientation = StackOrientation.Vertical,
                                            TranslationY = -7,
                                            Children = {
                                                new Image { Margin = new Thickness(2,8,2,11), WidthRequest = 50, HeightRequest = 50, Source = "galvilin.jpg" },
                                                new StackLayout
                                                {
                                                    Orientation = StackOrientation.Horizontal,
                                                    Children = {
                                                        giftname,
                                                        pricedetail,
                                                    }
                                                }
                                            }
                                        },
                                        new StackLayout
                                        {
                                            Children = {
                                                gift_image,
                                            }
                                        },
                                        new StackLayout
                                        {
                                            Orientation = StackOrientation.Vertical,
                                            Children = {
                                                giftdescription,
                                            }
                                        },
                                         new StackLayout
                                        {
                                         VerticalOptions = LayoutOptions.CenterAndExpand,
                                         HorizontalOptions = LayoutOptions.CenterAndExpand,
                                         Orientation = StackOrientation.Horizontal,
                                         Children = {
                                                    partbtn,
                                                    contacttitle,
                                                    new StackLayout
                                                    {
                                                        Orientation = StackOrientation.Vertical,
                                                        Children = {
                                                            name,
                                                            nameentry,
                                                        }
                                                    },
                                                    new StackLayout
                                                    {
                                                        Orientation = StackOrientation.Vertical,
                                                        Children = {
                                                            contact,
                                                            contactentry,
                                                        }
                                                    },
                                                    new StackLayout
                                                    {
                                                        Orientation = StackOrientation.Vertical,
                                                        Children = {
                                                            email,
                                                            emailentry,
                                                        }
                                                    },
                                                    new StackLayout
                                                    {
                                                        Orientation = StackOrientation.Vertical,
                                                        Children = {
                                                            qty,
                                                            qtyentry,
                                                        }
                                                    },
                                                    new StackLayout
                                                    {
                                                        Orientation = StackOrientation.Vertical,
                                                        Children = {
                                                            submittbtn,
                                                        }
                                                    },                                       

                                            }
                                        }

                                
                                    }
                                }
                        }
                    }
                };

                // Each call returns a new cell tree, which is what keeps per-row state such as
                // form visibility separate.
                return viewcell1;
            });



            //End of binding content for the list view
            var listviewmovies = new ListView { HasUnevenRows = true };
            // Binds the list to Itemss on the inherited binding context, so replacing the page's
            // BindingContext later swaps the rows without touching the ListView.
            listviewmovies.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "Itemss");
            // Uneven row heights let each row size to its own content instead of one fixed height.
            listviewmovies.ItemTemplate = listviewitemss;

            //Contents listed in the list view for iteratations
            listviewmovies.ItemSelected += listviewitems_ItemSelected;

            //When the user is logged in, shows or hides the Load More button depending on the loader flag
            listviewmovies.ItemAppearing += (sender, e) =>
            {
                // For guests the handler does nothing, and Load More keeps whatever visibility it
                // had, visible by default.
                if (Application.Current.Properties.ContainsKey("userid"))
                {

                    // Compares the flag's string form, so a stored int 1 and a string "1" both
                    // hide the button. Any other value, including the constructor's 0, shows it.
                    if (Application.Current.Properties["btnloaders"].ToString() == "1")
                    {
                        // Runs on every row that appears, so a change to btnloaders takes effect
                        // the next time a row scrolls in.
                        loadMoreButton.IsVisible = false;
                    }
                    else
                    {
                        // Any value other than "1", including the constructor's 0, shows the
                        // button.
                        loadMoreButton.IsVisible = true;
                    }

                }
            };

            // Load More shows an ad and then reloads the model through btload_Clicked.
            loadMoreButton.Clicked += btload_Clicked;

            // The page content is the list with the Load More button stacked under it.
            Content = new StackLayout
            {
                Children = { listviewmovies, loadMoreButton },
                Padding = new Thickness(5, 10)
            };
        }

        //Items in the list view, when it is active on selected
        void listviewitems_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			// Clearing the selection below raises ItemSelected again with a null item, and this
			// early return ends that second call instead of looping.
			if (e.SelectedItem == null) return;

			// The sender is the ListView that raised the event.
			ListView lpr = (ListView)sender;
			// Resetting the selection keeps a tapped row from staying highlighted. Tapping a row
			// does nothing else; ordering goes through the buttons inside the row.
			lpr.SelectedItem = null;

			
		}

        //When appirng of the contents, tick value for the content load will by default 1
        protected override void OnAppearing()
        {
            // The base call runs first, then tick is set to 1 in the app-wide property store each
            // time this page appears; nothing in this class reads tick.
            base.OnAppearing();
            // Stored as an int, unlike userid, which this page reads through ToString.
            Application.Current.Properties["tick"] = 1;
        }

        //Content loaded, after user clicked the load button
        public void LoadData1()
        {
            // Gives the page a new Itemmodel, and the list already in Content re-reads Itemss
            // through its inherited binding. It then builds a row template and ListView the same
            // way LoadData does. The image and Order Now button are slightly narrower here, 350
            // and 330 wide against 400 and 380. The rows built by this template have no click
            // handlers on Order Now or Submit.
            var model = new Itemmodel();

            // Setting BindingContext on the page is what refreshes the on-screen list: the list's
            // Itemss binding resolves against the new model.
            this.BindingContext = model;

            //Binding Product datas to List view           
            var listviewitemss = new DataTemplate(() =>
            {

                //List content
                var gift_desc = new Label { Margin = new Thickness(0, 6, 0, 0), FontAttributes = FontAttributes.Bold, TextColor = Color.Black, FontSize = 16 };
                // Same per-row controls as LoadData's template; each cell gets its own instances.
                var giftname = new Label { Margin = new Thickness(0, 4, 0, 0), FontAttributes = FontAttributes.Bold, TextColor = Color.White, FontSize = 16, HorizontalOptions = LayoutOptions.Center  };
                // Top margin is -12 here against -13 in LoadData, a one-unit difference in how far
                // the image is pulled under the header.
                var gift_image = new Image { Margin = new Thickness(0, -12, 0, 0) , WidthRequest = 350, HeightRequest = 200, HorizontalOptions = LayoutOptions.Start, Aspect = Aspect.Fill };
                var giftdescription = new Label { FontAttributes = Xamarin.Forms.FontAttributes.Bold, TextColor = Color.Black, FontSize = 16, HorizontalOptions = LayoutOptions.Center};
                var walletimg = new Image { WidthRequest = 30, HeightRequest = 25, Source = "wallet1.png", HorizontalOptions = LayoutOptions.Center };

                var contacttitle = new Label { Margin = new Thickness(0, 6, 0, 0), Text = "Contact Details", FontAttributes = FontAttributes.Bold, TextColor = Color.Black, FontSize = 15, IsVisible = false }; 
                var name = new Label { Margin = new Thickness(0, 6, 0, 0), Text = "Name :", FontAttributes = FontAttributes.Bold, TextColor = Color.Black, FontSize = 14 , IsVisible = false }; 
                var nameentry = new Entry { Margin = new Thickness(15, -5, 0, 0), Placeholder = "Name....", PlaceholderColor = Color.FromHex("#9c9898"), TextColor = Color.Black, FontSize = 14, Keyboard = Keyboard.Text, WidthRequest = 200, IsVisible = false };
               
                var contact = new Label { Margin = new Thickness(0, 6, 0, 0), Text = "Contact :", FontAttributes = FontAttributes.Bold, TextColor = Color.Black, FontSize = 14, IsVisible = false };
                var contactentry = new Entry { Margin = new Thickness(3, 0, 0, 0), Placeholder = "Contact....", PlaceholderColor = Color.FromHex("#9c9898"), TextColor = Color.Black, Keyboard = Keyboard.Telephone, FontSize = 14, WidthRequest = 200, IsVisible = false };

                var email = new Label { Margin = new Thickness(0, 6, 0, 0), Text = "Email :", FontAttributes = FontAttributes.Bold, TextColor = Color.Black, FontSize = 14, IsVisible = false};
                var emailentry = new Entry {  Margin = new Thickness(18,-5, 0, 0), Placeholder = "Email....", PlaceholderColor = Color.FromHex("#9c9898"), TextColor = Color.Black, Keyboard = Keyboard.Email, FontSize = 14, WidthRequest = 200, IsVisible = false};

                var qty = new Label { Margin = new Thickness(0, 6, 0, 0), Text = "Quantity :", FontAttributes = FontAttributes.Bold, TextColor = Color.Black, FontSize = 14, IsVisible = false }; 
                var value = new Label { Margin = new Thickness(0, 6, 0, 0), FontAttributes = FontAttributes.Italic, TextColor = Color.Black, FontSize = 14, IsVisible = false };
                var qtyentry = new Entry { Placeholder = "Quantity....", PlaceholderColor = Color.FromHex("#9c9898"), TextColor = Color.Black, Keyboard = Keyboard.Numeric, FontSize = 14, WidthRequest = 200, IsVisible = false };

                var pricedetail = new Label { Margin = new Thickness(0, 6, 0, 0), FontAttributes = FontAttributes.Bold, TextColor = Color.White, FontSize = 14 };

                var partbtn = new Button
                {
                    BackgroundColor = Color.FromHex("#FB3738"),
                    Text = "Order Now",
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.Center,
                    FontSize = 16,
                    WidthRequest = 330,
                    HeightRequest = 40,
                    IsVisible = true
                };

                var submittbtn = new Button
                {
                    Margin = new Thickness(0, 0, 0, 10),
                    BackgroundColor = Color.FromHex("#FB3738"),
                    Text = "Submit",
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.Center,
                    FontSize = 15,
                    WidthRequest = 100,
                    HeightRequest = 40,
                    IsVisible = false
                };

                // Same binding paths as LoadData, so both templates read giftid, giftname,
                // gift_description, gift_rate, giftimage and exist from each row.
                submittbtn.SetBinding(Button.CommandParameterProperty, "giftid");
                giftdescription.SetBinding(Label.TextProperty, "gift_description");
                giftname.SetBinding(Label.TextProperty, "giftname");
                pricedetail.SetBinding(Label.TextProperty, "gift_rate");
                gift_image.SetBinding(Image.SourceProperty, "giftimage");            
                gift_desc.SetBinding(Label.TextProperty,"exist");

                //Structure of the List Item
                var viewcell1 = new ViewCell
                {
                    View = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Padding = new Thickness(5, 5, 0, 0),
                        Children = {
                                new StackLayout
                                {
                                    // The row's blocks are laid out side by side, as in LoadData.
                                    Orientation = StackOrientation.Horizontal,
                                
                                    Children = {
                                        new StackLayout
                                        {
                                            // The header is shifted up 7 units, as in LoadData.
                                            BackgroundColor = Color.FromHex("#FB3738"),
                                            Orientation = StackOrientation.Vertical,
                                            TranslationY = -7,
                                            Children = {
                                                new Image { Margin = new Thickness(2,8,2,11), WidthRequest = 50, HeightRequest = 50, Source = "galvilin.jpg" },
                                                new StackLayout
                                                {
                                                    Orientation = StackOrientation.Horizontal,
                                                    Children = {
                                                        giftname,
                                                        pricedetail,
                                                    }
                                                }
                                            }
                                        },
                                        new StackLayout
                                        {
                                            Children = {
                                                gift_image,
                                            }
                                        },
                                        new StackLayout
                                        {
                                            Orientation = StackOrientation.Vertical,
                                            Children = {
                                                giftdescription,
                                            }
                                        },
                                         new StackLayout
                                        {
                                         VerticalOptions = LayoutOptions.CenterAndExpand,
                                         HorizontalOptions = LayoutOptions.CenterAndExpand,
                                         Orientation = StackOrientation.Horizontal,
                                         Children = {
                                                    partbtn,
                                                    contacttitle,
                                                    new StackLayout
                                                    {
                                                        Orientation = StackOrientation.Vertical,
                                                        Children = {
                                                            name,
                                                            nameentry,
                                                        }
                                                    },
                                                    new StackLayout
                                                    {
                                                        Orientation = StackOrientation.Vertical,
                                                        Children = {
                                                            contact,
                                                            contactentry,
                                                        }
                                                    },
                                                    new StackLayout
                                                    {
                                                        Orientation = StackOrientation.Vertical,
                                                        Children = {
                                                            email,
                                                            emailentry,
                                                        }
                                                    },
                                                    new StackLayout
                                                    {
                                                        Orientation = StackOrientation.Vertical,
                                                        Children = {
                                                            qty,
                                                            qtyentry,
                                                        }
                                                    },
                                                    new StackLayout
                                                    {
                                                        Orientation = StackOrientation.Vertical,
                                                        Children = {
                                                            submittbtn,
                                                        }
                                                    },                                       

                                            }
                                        }

                                
                                    }
                                }
                        }
                    }
                };

                // A new cell tree is returned for each row.
                return viewcell1;
            });
                     

            //End of Layout for the list items
            var listviewmovies = new ListView { HasUnevenRows = true };
            // Bound to Itemss on this list's own binding context.
            listviewmovies.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "Itemss");
            // The list uses the narrower template built above.
            listviewmovies.ItemTemplate = listviewitemss;

            //Content items in the list view
            listviewmovies.ItemSelected += listviewitems_ItemSelected;
        }

        //Clicked for the button named (Load more)
        public void btload_Clicked(object sender, EventArgs e)
        {
            // The ad service is resolved anew on each click, through the platform implementation
            // registered with DependencyService.
            adInterstitial = DependencyService.Get<IAdInterstitial>();
            // ShowAd is called before the reload, so the ad and the refreshed list are requested
            // in that order.
            adInterstitial.ShowAd();

            // The reload itself is the same one a successful order triggers.
            LoadData1();
           
        }

        //Back button option, when user clicked close on all page will be exit
        protected override bool OnBackButtonPressed()
        {
            // Back closes the whole app through the platform service instead of popping this page.
            DependencyService.Get<IAndroidMethods>().CloseApp();
            // Returning true tells Xamarin.Forms the back press is handled, so the default
            // navigation back does not also run.
            return true;
        }
	}
}
