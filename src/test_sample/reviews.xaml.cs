/*
 * Shows a page listing film ratings and reviews, with the user's wallet balance in the toolbar.
 * The constructor reads the stored user id, starts a wallet request that fills the toolbar, and
 * builds the list through LoadData, which binds to a new ReviewModel. OnAppearing repeats the
 * wallet request so the count refreshes whenever the page comes back into view. Tapping a row
 * saves that film's id and a flag in the shared application properties, then opens the details
 * page. Paging state is shared with other pages through the "reviewcount" and "btnreviewloader"
 * properties.
 */
namespace test_sample
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;

	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	using XamarinForms.Models;
	using XamarinForms.ViewModels;
	using Microsoft.CSharp;
	using System.Net.Http;
	using Newtonsoft.Json;

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class reviews : ContentPage
	{
		/// <summary>
		/// Holds the last interstitial implementation resolved through DependencyService; each call
		/// to ShowAd resolves it again.
		/// </summary>
		private IAdInterstitial adInterstitial;
		public void ShowAd()
		{
			adInterstitial = DependencyService.Get<IAdInterstitial>();
			adInterstitial.ShowAd();
		}
		/// <summary>
		/// The user id, taken from the application properties; it becomes the last segment of the
		/// wallet request URL.
		/// </summary>
		public string id { get; set; }
		/// <summary>
		/// One toolbar item, kept for the page's lifetime, that shows the wallet count; both wallet
		/// methods reuse it rather than creating a new one.
		/// </summary>
		ToolbarItem tbi = new ToolbarItem();

		public reviews()
		{
			// The id must be set before walletdata runs, because that method builds its URL from
			// it; without a stored "userid" the id stays null and the URL ends at the path's
			// slash.
			if (Application.Current.Properties.ContainsKey("userid"))
			{

				id = Application.Current.Properties["userid"].ToString();
				

			}

			// These two keys always exist after construction, so the ItemAppearing handler can
			// call ToString on "btnreviewloader" without checking for the key.
			Application.Current.Properties["reviewcount"] = 0;
			Application.Current.Properties["btnreviewloader"] = 0;
			// The call is not awaited, so the constructor goes on to LoadData while the request is
			// in flight and the toolbar fills in later.
			walletdata();

			LoadData();
		}
		int _walletItems;
		public int WalletItems
		{
			get { return _walletItems; }
			set { _walletItems = value; }
		}
		/// <summary>
		/// Shape of the wallet response: JSON such as {"wallet": 12} deserializes to wallet = 12.
		/// </summary>
		public class jsonResponseClass1
		{
			public int wallet { get; set; }
		}
		/// <summary>
		/// Fetches the wallet count, stores it in WalletItems and rebuilds the toolbar as a count
		/// label plus a wallet icon that opens the wallet page.
		/// </summary>
		public async Task<int> walletdata()
		{
			var client = new HttpClient();
			client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
			client.DefaultRequestHeaders.Accept.Clear();

			HttpResponseMessage response = await client.GetAsync("http://rewards.example/app/wallet/" + id);
			// A non-success status throws here, before the toolbar is cleared, so the previous
			// toolbar stays in place.
			response.EnsureSuccessStatusCode();
			jsonResponseClass1 jsonModel = JsonConvert.DeserializeObject<jsonResponseClass1>(await response.Content.ReadAsStringAsync());
			WalletItems = jsonModel.wallet;
			// Clearing first means repeated calls replace the two items instead of adding
			// duplicates.
			ToolbarItems.Clear();


			// With a response of {"wallet": 12}, the toolbar label reads "12".
			tbi.Text = WalletItems.ToString();
			// The count gets priority 2 and the wallet icon priority 1; these numbers set the two
			// items' relative order.
			tbi.Priority = 2;
			tbi.Order = ToolbarItemOrder.Primary;
			ToolbarItems.Add(tbi);
			ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", () =>
			{
				Navigation.PushAsync(new wallet() { Title = "Galvilin" });
			}, ToolbarItemOrder.Primary, 1));


			return jsonModel.wallet;
		}
		/// <summary>
		/// Does the same work as walletdata and is the version OnAppearing calls, so the count
		/// refreshes each time the page is shown.
		/// </summary>
		public async Task<int> walletdata1()
		{
			var client = new HttpClient();
			client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
			client.DefaultRequestHeaders.Accept.Clear();

			HttpResponseMessage response = await client.GetAsync("http://rewards.example/app/wallet/" + id);
			response.EnsureSuccessStatusCode();
			jsonResponseClass1 jsonModel = JsonConvert.DeserializeObject<jsonResponseClass1>(await response.Content.ReadAsStringAsync());
			WalletItems = jsonModel.wallet;

			ToolbarItems.Clear();
			tbi.Text = WalletItems.ToString();
			tbi.Priority = 2;
			tbi.Order = ToolbarItemOrder.Primary;
			ToolbarItems.Add(tbi);
			ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", () =>
			{
				Navigation.PushAsync(new wallet() { Title = "Galvilin" });
			}, ToolbarItemOrder.Primary, 1));


			return jsonModel.wallet;
		}
		/// <summary>
		/// Resets the shared paging keys, binds the page to a new ReviewModel and builds the
		/// content: a review list with a "Load More" button beneath it.
		/// </summary>
		public void LoadData()
		{
			Application.Current.Properties["reviewcount"] = 0;
			Application.Current.Properties["btnreviewloader"] = 0;
			var model = new ReviewModel();
			// The page's BindingContext is inherited by the list view, which is why the list can
			// bind its ItemsSource to the model's "ReviewsItems" by name.
			BindingContext = model;

		

			var lbl = new Label { Text = "RATINGS & REVIEWS", FontAttributes = FontAttributes.Bold, Margin = new Thickness(5, 6, 0, 0), TextColor = Color.Black, FontSize = 20 };
			
			var btns = new Button
			{
				BackgroundColor = Color.FromHex("#FB3738"),
				TextColor = Color.White,
				Text = "Load More",
				HeightRequest = 40,
				FontSize = 18

			};
			// The template builds a fresh cell for each item, and the cell's bindings resolve
			// against that item's properties.
			var template = new DataTemplate(() =>
												   {
													   //Sets up the text on the film name
													   var filmnames = new Label { FontAttributes = FontAttributes.Bold, Margin = new Thickness(0, 6, 0, 0), TextColor = Color.White, FontSize = 16 };

													   //Sets up the film image
													   var filmsimage = new Image { WidthRequest = 180, HeightRequest = 150, Aspect = Aspect.AspectFill };

													   //Total Reviews

													   var reviewCount = new Label { FontAttributes = FontAttributes.Bold, Margin = new Thickness(0, 0, 8, 0), VerticalOptions = LayoutOptions.EndAndExpand, HorizontalOptions = LayoutOptions.EndAndExpand, TextColor = Color.Black, FontSize = 15 };
													   var voteCount = new Label { FontAttributes = FontAttributes.Bold, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center, TextColor = Color.Black, FontSize = 15 };




													   var img = new Image
													   {
														   Source = "love.png",
														   WidthRequest = 20,
														   HeightRequest = 25,
														   Aspect = Aspect.Fill


													   };
													   var percent = new Label { FontAttributes = FontAttributes.Bold, TextColor = Color.Black, FontSize = 15 };






													   filmnames.SetBinding(Label.TextProperty, new Binding("Filmnames"));
													   filmsimage.SetBinding(Image.SourceProperty, new Binding("Filmpics"));
													   voteCount.SetBinding(Label.TextProperty, new Binding("Filmratecount"));
													   reviewCount.SetBinding(Label.TextProperty, new Binding("Filmreviewcount"));
													   percent.SetBinding(Label.TextProperty, new Binding("Filmper"));

													   // Only the percentage label hides with "ratevisible"
													   // in this template; the vote and review counts stay
													   // visible.
													   percent.SetBinding(Label.IsVisibleProperty, new Binding("ratevisible"));
													   var viewCell = new ViewCell();
													   viewCell.View = new StackLayout
													   {

														   Orientation = StackOrientation.Vertical,
														   Padding = new Thickness(5, 5, 0, 13),
														   Children = {
																   new StackLayout { Orientation = StackOrientation.Vertical, TranslationY = -7,  
																   Children={
																	   new StackLayout { Padding = new Thickness(10, 10, 0, 7), BackgroundColor=Color.FromHex("#FB3738"), Orientation = StackOrientation.Horizontal, TranslationY = -7, Children = {
																		new Image { Margin=new Thickness(2,8,2,2), WidthRequest=35, HeightRequest=35, Source="galvilin.jpg" },

							new StackLayout { Orientation=StackOrientation.Vertical, VerticalOptions = LayoutOptions.CenterAndExpand,
								Children ={
									filmnames
									
								}
							}

						}
																	   },//film

																	   new StackLayout { Padding = new Thickness(0,-13,0,0), Orientation = StackOrientation.Vertical, Children = {
																		filmsimage
																	} },

													   new StackLayout
													   {
														   Orientation=StackOrientation.Horizontal,
														   Children = {

															   new StackLayout
															   {
																   VerticalOptions=LayoutOptions.StartAndExpand,HorizontalOptions=LayoutOptions.StartAndExpand,
																   Orientation = StackOrientation.Horizontal,
																   Children =
																			{
																		 img,percent
																			}
															   },
															   voteCount,reviewCount,

														   }
													   }

															}
																   }

														   }
													   };
													   return viewCell;
												   });
			// Build our List using our App specific Data Template above, and Data from the ViewModel
			var listView = new ListView { HasUnevenRows = true };

			listView.SetBinding(ListView.ItemsSourceProperty, "ReviewsItems");

			listView.ItemTemplate = template;

			btns.Clicked += btload_Clicked;
			listView.ItemTapped += ListViewOnItemTapped;
		

			// Button visibility is checked each time a row appears. When "btnreviewloader" holds 1
			// (as an int or a string, since ToString is compared), the button hides; otherwise it
			// shows. If no "userid" is stored, the button keeps its current visibility.
			listView.ItemAppearing += (sender, e) =>
			{
				if (Application.Current.Properties.ContainsKey("userid"))
				{
					if (Application.Current.Properties["btnreviewloader"].ToString()=="1")
					{

						btns.IsVisible = false;
					}
					else
					{
						btns.IsVisible = true;
					}
					
				}

			};

			// Build the page.
			var stacks = new StackLayout { Padding = new Thickness(5, 10) };

			stacks.Children.Add(listView);
			stacks.Children.Add(btns);
			//Content is where child elements get placed, kinda like "Content" in Contest Panes.
			Content = stacks;
		}
		/// <summary>
		/// Runs each time the page becomes visible. It starts a wallet refresh without awaiting it
		/// and sets "tick" to 1 in the shared properties.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
			walletdata1();

			Application.Current.Properties["tick"] = 1;
		}


		/// <summary>
		/// Returning true marks the back press as handled, so the page is not popped; the platform
		/// CloseApp call runs instead.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
			DependencyService.Get<IAndroidMethods>().CloseApp();
			return true;
		}
		/// <summary>
		/// Shows an interstitial ad and assigns a new ReviewModel. Because the page's existing list
		/// binds "ReviewsItems" through the inherited context, it rebinds to the new model's items.
		/// </summary>
		public void btload_Clicked(object sender, EventArgs e)
		{
			ShowAd();
			adInterstitial = DependencyService.Get<IAdInterstitial>();
			adInterstitial.ShowAd();
			var model = new ReviewModel();
			BindingContext = model;

		

			var template = new DataTemplate(() =>
			{
					 //Sets up the text on the film name
					 var filmnames = new Label { FontAttributes = FontAttributes.Bold, Margin = new Thickness(0, 6, 0, 0), TextColor = Color.White, FontSize = 16 };

					 //Sets up the film image
					 var filmsimage = new Image { WidthRequest = 180, HeightRequest = 150, Aspect = Aspect.AspectFill };

					 //Total Reviews

					 var reviewCount = new Label { FontAttributes = FontAttributes.Bold, Margin = new Thickness(0, 0, 8, 0), VerticalOptions = LayoutOptions.EndAndExpand, HorizontalOptions = LayoutOptions.EndAndExpand, TextColor = Color.Black, FontSize = 15 };
					 var voteCount = new Label { FontAttributes = FontAttributes.Bold, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center, TextColor = Color.Black, FontSize = 15 };




					 var img = new Image
					 {
						 Source = "love.png",
						 WidthRequest = 20,
						 HeightRequest = 25,
						 Aspect = Aspect.Fill


					 };
					 var percent = new Label { FontAttributes = FontAttributes.Bold, TextColor = Color.Black, FontSize = 15 };




					 // Set up the bindings with no converters
					 filmnames.SetBinding(Label.TextProperty, new Binding("Filmnames"));
					 filmsimage.SetBinding(Image.SourceProperty, new Binding("Filmpics"));
					 voteCount.SetBinding(Label.TextProperty, new Binding("Filmratecount"));
					 reviewCount.SetBinding(Label.TextProperty, new Binding("Filmreviewcount"));
					 // Unlike the template in LoadData, this template also hides the vote and
					 // review counts when "ratevisible" is false.
					 voteCount.SetBinding(Label.IsVisibleProperty, new Binding("ratevisible"));
					
					 reviewCount.SetBinding(Label.IsVisibleProperty, new Binding("ratevisible"));
					 percent.SetBinding(Label.TextProperty, new Binding("Filmper"));

					 percent.SetBinding(Label.IsVisibleProperty, new Binding("ratevisible"));

					 var viewCell = new ViewCell();
					 viewCell.View = new StackLayout
					 {

						 Orientation = StackOrientation.Vertical,
						 Padding = new Thickness(5, 5, 0, 13),
						 Children = {
											new StackLayout { Orientation = StackOrientation.Vertical, TranslationY = -7,
											Children={
												new StackLayout { Padding = new Thickness(10, 10, 0, 10), BackgroundColor=Color.FromHex("#FB3738"), Orientation = StackOrientation.Horizontal, TranslationY = -7, Children = {
								new Image { Margin=new Thickness(2,8,2,11), WidthRequest=50, HeightRequest=50, Source="galvilin.jpg" },

								new StackLayout { Orientation=StackOrientation.Vertical,Children ={
										filmnames
									}
								}

							}
											},//film

											new StackLayout { Padding = new Thickness(0,-13,0,0), Orientation = StackOrientation.Vertical, Children = {
													filmsimage,

							} },

											new StackLayout
											{
												Orientation=StackOrientation.Horizontal,
												Children = {

													new StackLayout
													{
														VerticalOptions=LayoutOptions.StartAndExpand,HorizontalOptions=LayoutOptions.StartAndExpand,
														Orientation = StackOrientation.Horizontal,
														Children =
															{
													img,percent
															}
													},
													voteCount,reviewCount,

												}
											}

						}
										}

							}
					 };
					 return viewCell;
				 });
			// Build our List using our App specific Data Template above, and Data from the ViewModel
			var listView = new ListView { HasUnevenRows = true };

			listView.SetBinding(ListView.ItemsSourceProperty, "ReviewsItems");

			listView.ItemTemplate = template;


			listView.ItemTapped += ListViewOnItemTapped;

			// Build the page.
			var stacks = new StackLayout { Padding = new Thickness(5, 10) };

			stacks.Children.Add(listView);
		}
		/// <summary>
		/// Handles a row tap: it clears the selection, shows an ad, records the tapped film in the
		/// shared properties and pushes the details page.
		/// </summary>
		private void ListViewOnItemTapped(object sender, ItemTappedEventArgs itemTappedEventArgs)
		{
			MoviessItem item = itemTappedEventArgs.Item as MoviessItem;
			// The null check is on the raw item. An item that is not a MoviessItem gets past it,
			// and the ?. operators then store null for both keys.
			if (itemTappedEventArgs.Item == null)
				return;

			var listView = (ListView)sender;
			// Clearing the selection lets the same row be tapped again and fire the event again.
			listView.SelectedItem = null;
			ShowAd();
			Application.Current.Properties["filmid"] = item?.FilmId;
			Application.Current.Properties["visiblit"] = item?.Filmexist;
			// The title ends with the wallet count last fetched; it is 0 if the request has not
			// finished yet, and with 25 fetched the title ends in "25".
			Navigation.PushAsync(new review_details() { Title = "Galvilin                         "+ WalletItems.ToString() });
		}
	}
}
