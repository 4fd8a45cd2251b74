/*
 * Plays a YouTube video in an embedded web view, shows the user's wallet balance in the toolbar,
 * and two minutes after the page is built runs a chain of server calls that may credit the user
 * and refresh the balance. Data arrives through Application.Current.Properties: the keys "title",
 * "desc", "views" and "token" must exist before the page is created, and the timer chain also
 * reads "userid", "realtoken", "item_id" and "category". The constructor sets the video source and
 * starts the timer. OnAppearing rebuilds the toolbar through walletdata, and a successful credit
 * swaps tbi for tbi1. OnSizeAllocated switches the layout between landscape and portrait.
 */
using System;
using Xamarin.Forms;
using System.Net.Http;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using Xamarin.Forms.Xaml;

namespace test_sample
{
	[XamlCompilationAttribute (XamlCompilationOptions.Compile)]
	public partial class viewvideo : BasePage
	{
		IAdInterstitial adInterstitial;
		public string id { get ; set; }
		int _walletItems = 0;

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
		/// Rebuilds the whole toolbar on each call, so repeated OnAppearing calls do not stack
		/// duplicate items; the result is the balance the server returns.
		/// </summary>
		public async System.Threading.Tasks.Task<int> walletdata()
		{
			if (Application.Current.Properties.ContainsKey ("userid")) {
				// Without a "userid" key, id keeps its earlier value, which is null on first use.
				id = Application.Current.Properties ["userid"].ToString ();

			}
			var client = new HttpClient ();
			client.DefaultRequestHeaders.Accept.Add (new MediaTypeWithQualityHeaderValue ("application/json"));
			client.DefaultRequestHeaders.Accept.Clear ();
			HttpResponseMessage response = await client.GetAsync ("http://app-server.example/app/wallet/"+id??"");
			response.EnsureSuccessStatusCode ();
			var responseString = await response.Content.ReadAsStringAsync ();
			var output = JsonConvert.DeserializeObject<jsonResponseClass12>(responseString);
			WalletItems = output.wallet;
			// Items are added in descending priority: balance 3, wallet icon 2, title text 1, back
			// arrow 0.
			base.ToolbarItems.Clear ();
			tbi.Text=WalletItems + "   ";
			tbi.Priority = 3;
			tbi.Order = ToolbarItemOrder.Primary;
			base.ToolbarItems.Add (tbi);

			base.ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", ()=> 
				{  
					Navigation.PushAsync(new wallet() { Title = "Galvilin" });
				},ToolbarItemOrder.Primary,2) );

			base.ToolbarItems.Add(new ToolbarItem ("Galvilin                            ", "", () => {
			}, ToolbarItemOrder.Primary,1));

			base.ToolbarItems.Add (new ToolbarItem ("", "white_back.png", () => {

				// The back item sets "vid" to "1" and empties the web view source before pushing
				// the home page modally in a new NavigationPage.
				Application.Current.Properties["vid"]="1";
				webview1.Source="";
				Navigation.PushModalAsync(new NavigationPage(new home(){Title = "Galvilin"}));
			}, ToolbarItemOrder.Primary,0));

			return output.wallet;
		}
		protected override void OnAppearing()
		{
			base.OnAppearing ();
			walletdata ();
		}
		/// <summary>
		/// Property initializers at the end of the class run before this body, so a missing
		/// "title", "desc", "views" or "token" key throws before InitializeComponent.
		/// </summary>
		public viewvideo ()
		{
			InitializeComponent ();
		
			Hide ();
			// Makes the page's own public properties (title1, description, view, counts) the
			// binding source.
			BindingContext = this;
			var adBanner = new AdBanner () { Size = AdBanner.Sizes.MediumRectangle};
			stackLayout.Children.Add (adBanner);
	
			adInterstitial = DependencyService.Get < IAdInterstitial>(DependencyFetchTarget.GlobalInstance);
			if (Application.Current.Properties.ContainsKey ("youtubeid")) {
				var id=Application.Current.Properties["youtubeid"];
				var desc = Application.Current.Properties ["desc"];
				var views = Application.Current.Properties ["views"];
				var token = Application.Current.Properties ["token"];
				
				var itemid= Application.Current.Properties ["item_id"];
				var category = Application.Current.Properties ["category"];
				// "?rel=0" is appended after the video id in the embed URL.
				webview1.Source="https://www.youtube.com/embed/"+id+"?rel=0";

				// Stores the incremented count back as a 16-bit number, for example "41" becomes
				// 42. The view property already captured "41" during initialization. Values above
				// 32767 make Convert.ToInt16 throw.
				Application.Current.Properties ["views"] = Convert.ToInt16(Application.Current.Properties ["views"].ToString()) + 1;
				// The work runs on a pool thread via Task.Run so the timer callback returns at
				// once.
				Device.StartTimer (TimeSpan.FromMinutes (2), () =>
				{
					Task.Run (async () => {
						try
						{
							using (var cl = new HttpClient ()) {
								var formcontent = new FormUrlEncodedContent (new[] { 
									new KeyValuePair<string, string> ("user_id",Application.Current.Properties["userid"].ToString()), 
									new KeyValuePair<string, string> ("user_token", Application.Current.Properties["realtoken"].ToString()),
								});
								var wall = new FormUrlEncodedContent (new[] { 
									new KeyValuePair<string, string> ("user_id",Application.Current.Properties["userid"].ToString()), 
									new KeyValuePair<string, string> ("item_id", Application.Current.Properties["item_id"].ToString()),
								});
								var counts = new FormUrlEncodedContent (new[] { 
									new KeyValuePair<string, string> ("item_id", Application.Current.Properties["item_id"].ToString()),
								});
								var last = new FormUrlEncodedContent (new[] { 
									new KeyValuePair<string, string> ("user_id", Application.Current.Properties["userid"].ToString()),
									new KeyValuePair<string, string> ("item_id", Application.Current.Properties["item_id"].ToString()), 
									new KeyValuePair<string, string> ("category",Application.Current.Properties["category"].ToString()), 
								});

								var lastad = new FormUrlEncodedContent (new[] { 
									new KeyValuePair<string, string> ("user_id", Application.Current.Properties["userid"].ToString()) 
								});

								//HTTP POST
								HttpResponseMessage responses = await cl.PostAsync ("https://app-server.example/app/check_count", wall);
								responses.EnsureSuccessStatusCode ();
								//read response
								var checkJson = await responses.Content.ReadAsStringAsync ();
								var res1 = JsonConvert.DeserializeObject<jsonResponseClass> (checkJson);
								if (res1.status == "0") {
									// add_count and update_count both run before either result is
									// checked. Both must report status "1" before the token update
									// happens.
									HttpResponseMessage response = await cl.PostAsync ("https://app-server.example/app/add_count", wall);
									response.EnsureSuccessStatusCode ();
									var responseJson = await response.Content.ReadAsStringAsync ();
									var res2 = JsonConvert.DeserializeObject<jsonResponseClass1> (responseJson);

									HttpResponseMessage response1 = await cl.PostAsync ("https://app-server.example/app/update_count", counts);
									response1.EnsureSuccessStatusCode ();
									var responseJson1 = await response1.Content.ReadAsStringAsync ();
									var res3 = JsonConvert.DeserializeObject<jsonResponseClass1> (responseJson1);

									if (res2.status == "1" && res3.status=="1") {

										// update_usertoken uses the user's "realtoken" and is the
										// step whose status gates the wallet refresh.
										HttpResponseMessage response7 = await cl.PostAsync ("https://app-server.example/app/update_usertoken", formcontent);
										//ensure response was a success (200 OK)
										response7.EnsureSuccessStatusCode ();
										//read response
										var responseString = await response7.Content.ReadAsStringAsync ();
										var res = JsonConvert.DeserializeObject<jsonResponseClass> (responseString);

										HttpResponseMessage response9 = await cl.PostAsync ("https://app-server.example/app/remaining_token", counts);
										response9.EnsureSuccessStatusCode ();
										var responseString1 = await response9.Content.ReadAsStringAsync ();
										var res11 = JsonConvert.DeserializeObject<jsonResponseClass4> (responseString1);
										if (res.status == "1") {
										
											var walletClient = new HttpClient ();
											walletClient.DefaultRequestHeaders.Accept.Add (new MediaTypeWithQualityHeaderValue ("application/json"));
											walletClient.DefaultRequestHeaders.Accept.Clear ();
											// Reuses the page's id field, which walletdata filled
											// from "userid", rather than reading the property
											// again.
											HttpResponseMessage response15 = await walletClient.GetAsync ("https://app-server.example/app/wallet/"+this.id??"");
											response15.EnsureSuccessStatusCode ();
											var responseString1s = await response15.Content.ReadAsStringAsync ();
											var res12 = JsonConvert.DeserializeObject<jsonResponseClass12>(responseString1s);
											WalletItems = res12.wallet;
											// The task runs off the main thread, so the page is changed on the main thread.
											Device.BeginInvokeOnMainThread (() => {
												// tbi1 replaces tbi so the new balance shows in the
												// same toolbar slot.
												ToolbarItems.Remove(tbi);
												tbi1.Text=WalletItems.ToString();
												tbi1.Priority = 1;
												tbi1.Order = ToolbarItemOrder.Primary;
												base.ToolbarItems.Add (tbi1);
												DisplayAlert ("Alert", "Token collected successfully", "OK");
											});
										}

									}
								}

							}
						}
						catch (HttpRequestException)
						{
							// EnsureSuccessStatusCode throws HttpRequestException for non-success
							// status codes, so a server error ends up here as well as a network
							// failure.
							Device.BeginInvokeOnMainThread (() => DisplayAlert ("Alert", "Could not reach the server, try again", "OK"));
						}


					});
					// Returning false stops the timer after this first tick, so the credit chain
					// is scheduled once per page instance.
					return false;
				});

			}
		}

		protected override bool OnBackButtonPressed ()
		{
			// Emptying the source before leaving the page; returning false lets normal back
			// navigation proceed.
			webview1.Source = "";
			return false;
		}

		public string title1 { get; set; }=Application.Current.Properties["title"].ToString();
		public string description { get; set; }="Description: "+Application.Current.Properties["desc"].ToString();

		public string view { get; set; }=Application.Current.Properties["views"].ToString();

		public string counts { get; set; }=Application.Current.Properties["token"].ToString();

		ToolbarItem tbi = new ToolbarItem ();
		ToolbarItem tbi1 = new ToolbarItem ();

		/// <summary>
		/// Last size applied to the layout; both start at 0, so the first real allocation always
		/// applies a layout.
		/// </summary>
		double width;
		double height;

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);

			// The platform can call this repeatedly with the same size; the comparison skips work
			// unless the size changed.
			if (width != this.width || height != this.height)
			{
				this.width = width;
				this.height = height;

				// For example, 800 by 400 counts as landscape: the side panels and ad banner are
				// hidden, the stack turns horizontal, the web view fills the page and the
				// navigation bar is hidden. A square size falls into portrait.
				if (width > height) // Landscape
				{
					stacklayout2.IsVisible = false;
					stacklayout5.IsVisible = false;
					stackLayout.IsVisible = false;
					stacklayout1.Orientation=StackOrientation.Horizontal;
					webview1.HorizontalOptions=LayoutOptions.FillAndExpand;
					webview1.VerticalOptions=LayoutOptions.FillAndExpand;
					NavigationPage.SetHasNavigationBar(this, false);
				}
				else // Portrait
				{
					stacklayout2.IsVisible = true;
					stacklayout5.IsVisible = true;
					stackLayout.IsVisible = true;
					stacklayout1.Orientation=StackOrientation.Vertical;
					// Portrait sets fixed size requests instead of the fill options used in
					// landscape, and those fill options are not reset here.
					webview1.WidthRequest=100;
					webview1.HeightRequest=250;
					NavigationPage.SetHasNavigationBar(this, true);
				}
			}
		}

		/// <summary>
		/// Json.NET maps response keys to these properties by name; check_count and
		/// update_usertoken responses are read through this shape, using only status.
		/// </summary>
		public class jsonResponseClass
		{
			public string status { get; set; }
			public string wallet { get; set; }
		}

		/// <summary>
		/// The wallet endpoint's balance must be a JSON number that fits an int.
		/// </summary>
		public class jsonResponseClass12
		{
			public int wallet { get; set; }
		}

		public class jsonResponseClass1
		{
			public string msg { get; set; }
			public string status { get; set; }
		}

		public class jsonResponseClass2
		{
			public string views { get; set; }
			public string status { get; set; }
		}

		public class jsonResponseClass3
		{
			public string status { get; set; }
		}

		/// <summary>
		/// Shape of the remaining_token response; every field is read as a string.
		/// </summary>
		public class jsonResponseClass4
		{
			public string item_id { get; set; }
			public string category { get; set; }
			public string title { get; set; }
			public string description { get; set; }
			public string link { get; set; }
			public string pic { get; set; }
			public string url { get; set; }
			public string item_amount { get; set; }
			public string views { get; set; }
			public string count { get; set; }
			public string payable_amount { get; set; }
			public string owner { get; set; }
			public string expire_date { get; set; }
			public string status { get; set; }
			public string type { get; set; }
			public string remaining_token { get; set; }
			public string cu_date { get; set; }
		}
	}
}
