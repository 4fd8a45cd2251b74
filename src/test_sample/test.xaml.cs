/*
 * Fetches a user's wallet balance and token table from a rewards web service, keyed by the
 * "userid" stored in the application properties, and shows the table in a list that a search bar
 * filters by title. The constructor reads the id first, then starts three requests without waiting
 * on them, so they may finish in any order. The wallet reply puts the balance and a wallet button
 * in the toolbar; the table reply is kept as raw JSON in json1, which the search handler parses
 * again on every change of text.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace test_sample
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class test : ContentPage
	{
		/// <summary>
		/// Shows the wallet balance as its text; walletdata fills it in and adds it to the toolbar.
		/// </summary>
		ToolbarItem tbi = new ToolbarItem();

		public string json1 { get; set; }
		public string id { get; set; }
		int _walletItems;

		/// <summary>
		/// Only the numeric wallet field is read from the wallet reply.
		/// </summary>
		public class jsonResponseClass1
		{
			public int wallet { get; set; }
		}

		public class Profile
		{
			public string profile { get; set; }
			public string success { get; set; }
			public string message { get; set; }
			public string remains { get; set; }
			public string token { get; set; }
			public string x { get; set; }
			public string y { get; set; }
		}

		public class Usertoken
		{
			public string v_id { get; set; }
			public string v_user { get; set; }
			public string v_item { get; set; }
			public string date { get; set; }
			public string v_category { get; set; }
			public string item_id { get; set; }
			public string category { get; set; }
			public string title { get; set; }
			public string start_date { get; set; }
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
			public string cat_id { get; set; }
		}

		/// <summary>
		/// Shape of the token table reply; only usertoken is bound to the list.
		/// </summary>
		public class RootObject
		{
			public List<Usertoken> usertoken { get; set; }
			public string profile { get; set; }
			public string token { get; set; }
			public string x { get; set; }
			public string y { get; set; }
			public int remains { get; set; }
			public int success { get; set; }
			public string message { get; set; }
		}

		public test()
		{
			InitializeComponent();
			// Without a stored "userid", id stays null and each request goes to the bare base
			// path.
			if (Application.Current.Properties.ContainsKey("userid"))
			{
				id = Application.Current.Properties["userid"].ToString();

			}
			walletdata();
			LoadData();
			data();
		}


		public int WalletItems
		{
			get { return _walletItems; }
			set { _walletItems = value; }
		}

		public async Task<int> walletdata()
		{
			var client = new HttpClient();
			client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
			client.DefaultRequestHeaders.Accept.Clear();
			// The id is the last path segment; a failing status throws here and is not caught in
			// this method.
			HttpResponseMessage response = await client.GetAsync("https://rewards.example/app/wallet/" + id);
			response.EnsureSuccessStatusCode();
			var responseString1 = await response.Content.ReadAsStringAsync();
			var obj1 = JsonConvert.DeserializeObject<jsonResponseClass1>(responseString1);
			WalletItems = obj1.wallet;
			this.tbi.Text = WalletItems.ToString();
			tbi.Priority = 1;
			tbi.Order = ToolbarItemOrder.Primary;
			this.ToolbarItems.Add(tbi);
			// Both toolbar items open the wallet page, the balance item through tbi_Clicked if the
			// page wires it up.
			this.ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", () =>
			{
				this.Navigation.PushAsync(new wallet { Title = "Galvilin" });
			}, ToolbarItemOrder.Primary));

			return obj1.wallet;
		}


		void tbi_Clicked(object sender, System.EventArgs e)
		{
			this.Navigation.PushAsync(new wallet { Title = "Galvilin" });

		}

		public async void LoadData()
		{

			try
			{
				var client = new HttpClient();

				client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
				client.DefaultRequestHeaders.Accept.Clear();

				HttpResponseMessage response = await client.GetAsync("https://www.rewards.example/app/token_table/" + id);
				response.EnsureSuccessStatusCode();

				var responseString1 = await response.Content.ReadAsStringAsync();
				var obj1 = JsonConvert.DeserializeObject<Profile>(responseString1);
			}
			catch (HttpRequestException)
			{
				// Nothing on the page shows this reply, so a failed request leaves it as it is.
			}
		}

		public async void data()
		{
			try
			{
				var client = new HttpClient();

				client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
				client.DefaultRequestHeaders.Accept.Clear();

				HttpResponseMessage response = await client.GetAsync("https://www.rewards.example/app/token_table/" + id);
				response.EnsureSuccessStatusCode();

				// Kept so that searching can rebuild the list without another request.
				json1 = await response.Content.ReadAsStringAsync();

				RootObject tokenTable = JsonConvert.DeserializeObject<RootObject>(json1);


				// If the reply has no usertoken array, the list gets null and shows no rows.
				listviewConacts.ItemsSource = tokenTable.usertoken;
			}
			catch (HttpRequestException)
			{
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
			}


		}

		void listviewConacts_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			// Clearing the selection below raises this event again with null, which returns here.
			if (e.SelectedItem == null)
				return;
			((ListView)sender).SelectedItem = null;
		}

		void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Before the table reply has arrived, typing changes nothing.
			if (string.IsNullOrEmpty(json1))
				return;

			listviewConacts.BeginRefresh();

			// Parsing again gives the full list each time, so a filter never works on an earlier
			// filtered result.
			RootObject tokenTable = JsonConvert.DeserializeObject<RootObject>(json1);

			listviewConacts.ItemsSource = tokenTable.usertoken;
			// Empty or whitespace-only text shows every item.
			if (string.IsNullOrWhiteSpace(e.NewTextValue))
				listviewConacts.ItemsSource = tokenTable.usertoken;
			else
				listviewConacts.ItemsSource = tokenTable.usertoken.Where(i => i.title.ToLower().Contains(e.NewTextValue.ToLower()));

			listviewConacts.EndRefresh();
		}

	}
}
