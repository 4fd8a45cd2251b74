/*
 * Builds a film review page entirely in code and posts the user's rating and comment. It reads the
 * film and user ids from the application property store and binds its labels, image and comment
 * box to the first item of a new ReviewDetailModel. Five star images show the saved rating;
 * tapping one sets a pending rating in rev, and Submit sends the comment, film id, user id and
 * chosen rating as a form, then rebuilds the page when the reply succeeds. A separate GET fills
 * WalletItems, which is later put into the title of the pushed user_reviews page. LoadData runs
 * from the constructor and again from every OnAppearing, and each run replaces the whole Content
 * and BindingContext.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamarinForms.ViewModels;

namespace test_sample
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class review_details : ContentPage
	{
		/// <summary>
		/// One toggle flag per star image, plus rev, the rating picked on the current build of the
		/// page; rev 0 means no new pick, so Submit falls back to the saved rating.
		/// </summary>
		int taps, taps1, taps2, taps3, taps4, rev = 0;
		public string id { get; set; }
		/// <summary>
		/// Read when the page object is created, so a filmid entry must already be in the property
		/// store by then.
		/// </summary>
		public string filmid { get; set; } = Application.Current.Properties["filmid"].ToString();
		/// <summary>
		/// Shape of the submit reply; only status is read, and any value other than "0" counts as
		/// success.
		/// </summary>
		public class jsonResponseClass
		{
			public string status { get; set; }
			public string message { get; set; }
		}
		/// <summary>
		/// Shape of the wallet reply; wallet is copied into WalletItems.
		/// </summary>
		public class jsonResponseClass1
		{
			public int wallet { get; set; }
		}
		public review_details()
		{
			// The tab row's visibility is read from summ while LoadData builds the layout, so the
			// flags are set to the summary tab first.
			Application.Current.Properties["summ"] = "true";
			Application.Current.Properties["ur"] = "false";
			// Without a userid entry, id stays null for both the wallet request and the review
			// form.
			if (Application.Current.Properties.ContainsKey("userid"))
			{
				id = Application.Current.Properties["userid"].ToString();
			}
			// LoadData builds the page synchronously; walletdata's task is not awaited, so
			// WalletItems stays 0 until its response arrives.
			LoadData();
			walletdata();
		}

		private int _walletItems;
		/// <summary>
		/// A plain backing field with no change notification; it is only read when the user reviews
		/// button builds the next page's title.
		/// </summary>
		public int WalletItems
		{
			get { return _walletItems; }
			set
			{


				_walletItems = value;

			}

		}
		/// <summary>
		/// Sends a GET with the user id appended to the wallet path, parses the body as an object
		/// with an integer wallet field, stores it in WalletItems and returns it.
		/// </summary>
		public async System.Threading.Tasks.Task<int> walletdata()
		{
			HttpClient client = new HttpClient();
			client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
			client.DefaultRequestHeaders.Accept.Clear();
			HttpResponseMessage response = await client.GetAsync("http://galvilin.com/app/wallet/" + id);

			// Throws HttpRequestException for any status outside 200–299, so the value is only
			// stored after a successful reply.
			response.EnsureSuccessStatusCode();
			var jsonResponse = JsonConvert.DeserializeObject<jsonResponseClass1>(await response.Content.ReadAsStringAsync());
			WalletItems = jsonResponse.wallet;
			return jsonResponse.wallet;
		}
		public void LoadData()
		{
			// The stars are built anew below, so no earlier tap is still selected.
			taps = taps1 = taps2 = taps3 = taps4 = rev = 0;
			// Every binding and the saved rating below read item 0 of ReviewsDetItems.
			var viewmodel = new ReviewDetailModel();

			// Set before the SetBinding calls so their paths resolve against this model.
			BindingContext = viewmodel;
			// Filmrate is compared as text against "0" to "5"; any other value leaves all five
			// stars inactive.
			string savedRating = viewmodel.ReviewsDetItems[0].Filmrate;
			if (Application.Current.Properties.ContainsKey("userid"))
			{
				id = Application.Current.Properties["userid"].ToString();
			}


			Button SammaryLbl = new Button()
			{
				Margin = new Thickness(0, 0, 0, 0),
				BackgroundColor = Color.FromHex("#FB3738"),
				FontAttributes = FontAttributes.Bold,
				TextColor = Color.White,
				WidthRequest = 166,
				HeightRequest = 41,
				FontSize = 15,
				Text = "Summary"
			};
			Button Userreviewslbl = new Button()
			{
				Margin = new Thickness(-11, 0, 0, 0),
				BackgroundColor = Color.White,
				FontAttributes = FontAttributes.Bold,

				WidthRequest = 174,
				HeightRequest = 41,
				TextColor = Color.Black,
				FontSize = 15
			};

			var lblTitle = new Label
			{
				Margin = new Thickness(0, 6, 0, 0),
				FontAttributes = FontAttributes.Bold,
				TextColor = Color.White,
				FontSize = 15
			};

			var filmimg = new Image
			{
				WidthRequest = 250,
				HeightRequest = 190,
				Aspect = Aspect.Fill,
			};
			var lblreview = new Label
			{
				FontAttributes = FontAttributes.Bold,
				TextColor = Color.Black,
				FontSize = 14
			};
			var lblrate = new Label
			{
				FontAttributes = FontAttributes.Bold,
				TextColor = Color.Black,
				FontSize = 14
			};
			var loveimg = new Image
			{
				Source = "love.png",
				WidthRequest = 20,
				HeightRequest = 25,
				Aspect = Aspect.Fill
			};
			var percent = new Label
			{
				FontAttributes = FontAttributes.Bold,
				TextColor = Color.Black,
				FontSize = 14
			};
			var space1 = new Label
			{
				Text = "                                                          ",
				TextColor = Color.Black,
				FontSize = 13
			};
			var space2 = new Label
			{
				Text = "                                        ",
				TextColor = Color.Black,
				FontSize = 13
			};
			var write = new Label
			{
				Margin = new Thickness(0, 0, 35, 0),
				Text = "RATE IT",
				VerticalOptions = LayoutOptions.EndAndExpand,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				TextColor = Color.Black,
				FontSize = 13
			};
			var lblsummary = new Label
			{
				TextColor = Color.Black,
				FontSize = 14
			};
			var comments = new Entry
			{
				Placeholder = "comments....",
				PlaceholderColor = Color.FromHex("#9c9898"),
				TextColor = Color.Black,
				WidthRequest = 230,
				FontSize = 14
			};
			var submit = new Button
			{
				BackgroundColor = Color.FromHex("#FB3738"),
				BorderRadius = 5,
				Text = "Submit",
				WidthRequest = 100,
				HeightRequest = 40,
				TextColor = Color.White,
				FontSize = 16

			};
			// All stars start inactive; the saved rating then lights the first n of them.
			var img1 = new Image { WidthRequest = 20, HeightRequest = 16, Aspect = Aspect.Fill, Source = "inactive2.png" };
			var img2 = new Image { WidthRequest = 20, HeightRequest = 16, Aspect = Aspect.Fill, Source = "inactive2.png" };
			var img3 = new Image { WidthRequest = 20, HeightRequest = 16, Aspect = Aspect.Fill, Source = "inactive2.png" };
			var img4 = new Image { WidthRequest = 20, HeightRequest = 16, Aspect = Aspect.Fill, Source = "inactive2.png" };
			var img5 = new Image { WidthRequest = 20, HeightRequest = 16, Aspect = Aspect.Fill, Source = "inactive2.png" };

			// For example, a saved rating of "3" sets img1, img2 and img3 to the active image and
			// leaves img4 and img5 inactive.
			if (savedRating == "1")
			{
				img1.Source = "active.png";
			}
			else if (savedRating == "2")
			{
				img1.Source = "active.png"; img2.Source = "active.png";
			}
			else if (savedRating == "3")
			{
				img1.Source = "active.png"; img2.Source = "active.png"; img3.Source = "active.png";
			}
			else if (savedRating == "4")
			{
				img1.Source = "active.png"; img2.Source = "active.png"; img3.Source = "active.png";
				img4.Source = "active.png";
			}
			else if (savedRating == "5")
			{
				img1.Source = "active.png"; img2.Source = "active.png"; img3.Source = "active.png";
				img4.Source = "active.png"; img5.Source = "active.png";
			}
			else { }

			// Each star has its own flag: a first tap on star k lights stars 1 to k and sets rev
			// to k, and a second tap on the same star clears every star and sets rev to 0. The
			// flags are independent, so tapping star 4 and then star 2 gives rev 2 while taps3
			// stays 1, and the next tap on star 4 clears everything instead of lighting four.
			var tapGestureRecognizer = new TapGestureRecognizer();
			tapGestureRecognizer.Tapped += (s, e) => {
				if (taps == 0)
				{
					taps = 1;
					rev = 1;
					img1.Source = "active.png";
					img2.Source = "inactive2.png"; img3.Source = "inactive2.png"; img4.Source = "inactive2.png"; img5.Source = "inactive2.png";

				}
				else
				{
					taps = 0; rev = 0;
					img1.Source = "inactive2.png";
					img2.Source = "inactive2.png"; img3.Source = "inactive2.png"; img4.Source = "inactive2.png"; img5.Source = "inactive2.png";
				}

			};
			img1.GestureRecognizers.Add(tapGestureRecognizer);
			var tapGestureRecognizer1 = new TapGestureRecognizer();
			tapGestureRecognizer1.Tapped += (s, e) => {
				if (taps1 == 0)
				{
					taps1 = 1; rev = 2;
					img1.Source = "active.png";
					img2.Source = "active.png"; img3.Source = "inactive2.png"; img4.Source = "inactive2.png"; img5.Source = "inactive2.png";

				}
				else
				{
					taps1 = 0; rev = 0;
					img1.Source = "inactive2.png";
					img2.Source = "inactive2.png"; img3.Source = "inactive2.png"; img4.Source = "inactive2.png"; img5.Source = "inactive2.png";
				}

			};
			img2.GestureRecognizers.Add(tapGestureRecognizer1);
			var tapGestureRecognizer2 = new TapGestureRecognizer();
			tapGestureRecognizer2.Tapped += (s, e) => {
				if (taps2 == 0)
				{
					taps2 = 1;
					rev = 3;
					img1.Source = "active.png";
					img2.Source = "active.png";
					img3.Source = "active.png";
					img4.Source = "inactive2.png"; img5.Source = "inactive2.png";

				}
				else
				{
					taps2 = 0; rev = 0;
					img1.Source = "inactive2.png";
					img2.Source = "inactive2.png";
					img3.Source = "inactive2.png"; img4.Source = "inactive2.png"; img5.Source = "inactive2.png";
				}


			};
			img3.GestureRecognizers.Add(tapGestureRecognizer2);
			var tapGestureRecognizer3 = new TapGestureRecognizer();
			tapGestureRecognizer3.Tapped += (s, e) => {
				if (taps3 == 0)
				{
					taps3 = 1; rev = 4;
					img1.Source = "active.png";
					img2.Source = "active.png";
					img3.Source = "active.png";
					img4.Source = "active.png";
					img5.Source = "inactive2.png";

				}
				else
				{
					taps3 = 0; rev = 0;
					img1.Source = "inactive2.png";
					img2.Source = "inactive2.png";
					img3.Source = "inactive2.png";
					img4.Source = "inactive2.png"; img5.Source = "inactive2.png";
				}

			};
			img4.GestureRecognizers.Add(tapGestureRecognizer3);
			var tapGestureRecognizer4 = new TapGestureRecognizer();
			tapGestureRecognizer4.Tapped += (s, e) => {
				if (taps4 == 0)
				{
					taps4 = 1; rev = 5;
					img1.Source = "active.png";
					img2.Source = "active.png";
					img3.Source = "active.png";
					img4.Source = "active.png";
					img5.Source = "active.png";

				}
				else
				{
					taps4 = 0; rev = 0;
					img1.Source = "inactive2.png";
					img2.Source = "inactive2.png";
					img3.Source = "inactive2.png";
					img4.Source = "inactive2.png"; img5.Source = "inactive2.png";
				}

			};
			img5.GestureRecognizers.Add(tapGestureRecognizer4);
			lblTitle.SetBinding(Label.TextProperty, "ReviewsDetItems[0].Filmnames");
			filmimg.SetBinding(Image.SourceProperty, "ReviewsDetItems[0].Filmpics");
			// When Filmreviewcount is numeric, n0 adds group separators with no decimals, so 1234
			// shows as "1,234 reviews" under an English culture.
			lblreview.SetBinding(Label.TextProperty, "ReviewsDetItems[0].Filmreviewcount", stringFormat: "{0:n0} reviews");
			lblreview.SetBinding(VisualElement.IsVisibleProperty, "ReviewsDetItems[0].ratevisible");
			lblrate.SetBinding(Label.TextProperty, "ReviewsDetItems[0].Filmratecount");
			lblrate.SetBinding(VisualElement.IsVisibleProperty, "ReviewsDetItems[0].ratevisible");
			percent.SetBinding(Label.TextProperty, "ReviewsDetItems[0].Filmper");
			percent.SetBinding(VisualElement.IsVisibleProperty, "ReviewsDetItems[0].ratevisible");
			// Entry text binds two-way by default, so the box starts with the saved review and
			// typed text is pushed back toward Filmreview.
			comments.SetBinding(Entry.TextProperty, "ReviewsDetItems[0].Filmreview");
			lblsummary.SetBinding(Label.TextProperty, "ReviewsDetItems[0].Filmsummary");
			Userreviewslbl.SetBinding(VisualElement.IsVisibleProperty, "ReviewsDetItems[0].ratevisible");
			Userreviewslbl.SetBinding(Button.TextProperty, "ReviewsDetItems[0].Filmreviewcount", stringFormat: "User Reviews ({0:n0})");
			submit.Clicked += async (object sender, EventArgs e) =>
			{
				string reviews = "";

				// Text is null when nothing was typed and no review was bound, so an empty review
				// string is sent instead.
				if (comments.Text == null)
				{
					reviews = "";
				}
				else
				{
					reviews = comments.Text;
				}

				string rating = "";
				// With saved "0" the pick is sent even if it is 0; with no pick the saved rating
				// is kept; otherwise the pick wins. Example: saved "4" and no tap sends "4", saved
				// "4" and a tap on star 2 sends "2".
				if (savedRating == "0") { rating = rev.ToString(); }
				else if (rev.ToString() == "0") { rating = savedRating; }
				else { rating = rev.ToString(); }

				try
				{
					HttpClient client = new HttpClient();
					// Form fields sent with the review; the film id is read again from the
					// property store rather than from the filmid property.
					var content = new FormUrlEncodedContent(new[]
					{
			   new KeyValuePair< string, string >("review", reviews),
			  new KeyValuePair< string, string >("film_id", Application.Current.Properties["filmid"].ToString()),
			  new KeyValuePair< string, string >("user_id", id),

			  new KeyValuePair< string, string >("rating",rating.ToString())

		 });
					HttpResponseMessage response = await client.PostAsync("http://galvilin.com/app/insert_review/", content);

					response.EnsureSuccessStatusCode();
					var jsonResponse = JsonConvert.DeserializeObject<jsonResponseClass>(await response.Content.ReadAsStringAsync());
					// A status of "0" shows no message and leaves the page as it is, with the
					// stars and comment still showing the user's input.
					if (jsonResponse.status != "0")
					{
						await DisplayAlert("", "Added Successfully", "OK");
						// Rebuilding reloads the model, resets the star flags and rev, and
						// replaces every control, so the saved rating and review are shown again.
						LoadData();
					}
				}
				catch (HttpRequestException)
				{
					// Only HttpRequestException is caught, which covers network failures and the
					// non-success status thrown above; a body that fails to parse is not handled
					// here.
					await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
				}

			};
			// Restores the summary tab colours and flags; lblsummary is not shown again here, so
			// after the user reviews button hides it, it only returns when LoadData rebuilds the
			// page.
			SammaryLbl.Clicked += async (object sender, EventArgs e) =>
			{
				Application.Current.Properties["summ"] = "true";
				Application.Current.Properties["ur"] = "false";
				SammaryLbl.BackgroundColor = Color.FromHex("#FB3738");
				SammaryLbl.TextColor = Color.White;
				Userreviewslbl.BackgroundColor = Color.White; ;
				Userreviewslbl.TextColor = Color.Black;

			};
			// Marks the user reviews tab, hides the summary text and pushes user_reviews; the
			// title includes WalletItems, which is still 0 if the wallet request has not finished.
			Userreviewslbl.Clicked += async (object sender, EventArgs e) =>
			{
				Application.Current.Properties["summ"] = "false";
				Application.Current.Properties["ur"] = "true";
				lblsummary.IsVisible = false;
				SammaryLbl.BackgroundColor = Color.White;
				SammaryLbl.TextColor = Color.Black;
				Userreviewslbl.BackgroundColor = Color.FromHex("#FB3738");
				Userreviewslbl.TextColor = Color.White;
				await Navigation.PushAsync(new user_reviews { Title = "Galvilin                         " + WalletItems.ToString() });
			};
			// From top to bottom: title bar, film image, percent with the five stars, rating count
			// with the rate prompt, review count, comment box with Submit, the tab row (visible
			// only when summ is "true" at build time), then the scrollable summary.
			var outer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Padding = new Thickness(5, 5, 5, 5),
				Children = {

					new Frame() {
						VerticalOptions=LayoutOptions.StartAndExpand,
						Content = new StackLayout{ Margin=new Thickness(0,-9,0,0),Orientation=StackOrientation.Vertical,
							Children = {
						 new StackLayout{ Padding=new Thickness(10,5,0,8),  BackgroundColor=Color.FromHex ("#FB3738"),Orientation=StackOrientation.Horizontal,
						TranslationY =-7,
							Children ={
							lblTitle
						}
						},
					new StackLayout{Padding=new Thickness(0,-13,0,0), Orientation=StackOrientation.Vertical,
							Children = {
							filmimg
							}
					},
						new StackLayout{Orientation=StackOrientation.Horizontal, Children={
									new StackLayout{HorizontalOptions=LayoutOptions.Start,Orientation=StackOrientation.Horizontal, Children = { loveimg, percent }

			                      }, new StackLayout{
				                      HorizontalOptions=LayoutOptions.EndAndExpand, VerticalOptions=LayoutOptions.EndAndExpand, Orientation=StackOrientation.Horizontal,
				                      Children = {
					                      img1, img2, img3, img4, img5
				                      }
			                      }
							}
						},
						//new rate text
						new StackLayout{ Orientation=StackOrientation.Horizontal,
							Children = {
								lblrate,write
							}
					},
						//new reVIEW TEXT
						new StackLayout{ Orientation=StackOrientation.Horizontal,
							Children = {
								lblreview
							}
					},

						//new comment section
						new StackLayout{ Orientation=StackOrientation.Horizontal,
							Children = { comments, submit}
					},
						//summary
						new StackLayout{
							IsVisible=Convert.ToBoolean(Application.Current.Properties["summ"].ToString()),
							Orientation=StackOrientation.Horizontal,
							Children = {SammaryLbl,Userreviewslbl}
					},
						new StackLayout{
							Children = {
								new ScrollView{Orientation = ScrollOrientation.Vertical,
								Content = new StackLayout{
								Children = {
										lblsummary
									}
								}
								}
							}
						}
					}
						},

						}
				  }

			};

			// Replacing Content drops the previous controls and their handlers, so the star flags
			// reset at the top of LoadData match the newly created stars.
			Content = outer;
		}
		/// <summary>
		/// Runs on first display and again when returning from user_reviews, so the page is rebuilt
		/// and the summary tab restored each time; on first display LoadData therefore runs twice,
		/// once from the constructor and once here.
		/// </summary>
		protected override void OnAppearing()
		{
			Application.Current.Properties["summ"] = "true";
			Application.Current.Properties["ur"] = "false";
			base.OnAppearing();

			LoadData();
		}
	}
}
