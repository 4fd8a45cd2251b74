/*
 * Shows a page listing recent quiz results, with the user's wallet balance in the toolbar. The
 * constructor reads the stored user id from the app properties, then starts the wallet request and
 * the results request without awaiting either. OnAppearing requests the wallet again, so the
 * balance refreshes each time the page shows. Each results row has a button whose CommandParameter
 * is passed to a view_winners page.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace test_sample
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class quiz_results : ContentPage
	{
		/// <summary>
		/// Stays null when no "userid" property is stored, and is then appended to the wallet URL
		/// as it is.
		/// </summary>
		public string id { get; set; }
		/// <summary>
		/// Raw JSON text of the last results response.
		/// </summary>
		public string json1{ get; set; }
		/// <summary>
		/// Shape of one record in the results array; property names must match the JSON keys for
		/// Newtonsoft to fill them.
		/// </summary>
		public class Winners
		{
			public string sec_id { get; set; }
			public string caption { get; set; }
			public string p_date { get; set; }
			public string p_time { get; set; }
			public string c_date { get; set; }
			public string status { get; set; }
		}
		public class RootObject
		{
			public List<Winners> winners { get; set; }
		}



		/// <summary>
		/// A single toolbar item reused on every refresh; its Text shows the balance.
		/// </summary>
		ToolbarItem tbi=new ToolbarItem();

		public quiz_results ()
		{
			InitializeComponent ();
			if (App.Current.Properties.ContainsKey ("userid")) {
				id = App.Current.Properties ["userid"].ToString ();
			}
			// Neither call is awaited, so the constructor returns before any data arrives and both
			// requests run at once.
			walletdata ();
			data ();

		}
		private int _walletItems;

		public int WalletItems
			{
				get { return _walletItems; }
				set
				{
					_walletItems = value;
				}
			}
		public class jsonResponseClass1{
			public int wallet { get; set; }
			
		}

		/// <summary>
		/// Fetches the user's wallet JSON, reads its wallet number and rebuilds the toolbar; a
		/// non-success status throws HttpRequestException and faults the returned task.
		/// </summary>
		public async Task<int> walletdata()
			{


				HttpClient client = new HttpClient ();
				client.DefaultRequestHeaders.Accept.Add (new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue ("application/json"));
				client.DefaultRequestHeaders.Accept.Clear ();

				HttpResponseMessage response = await client.GetAsync ("http://quizapp.example/app/wallet/" + id);
				response.EnsureSuccessStatusCode ();

				var content = await response.Content.ReadAsStringAsync();

				jsonResponseClass1 jsonObject1 = Newtonsoft.Json.JsonConvert.DeserializeObject<jsonResponseClass1>(content);



				WalletItems = jsonObject1.wallet;
				// Clearing first means repeated calls leave one balance item and one wallet item,
				// not duplicates; for example, a wallet of 25 shows "25" beside the wallet icon.
				ToolbarItems.Clear ();


				tbi.Text = WalletItems.ToString ();
				tbi.Priority = 1;
				tbi.Order=ToolbarItemOrder.Primary;
				ToolbarItems.Add(tbi);
				ToolbarItems.Add(new ToolbarItem ("wallet", "money1.png", () => {
					Navigation.PushAsync(new wallet ()
						{
							Title = "Galvilin"
						});
				}, ToolbarItemOrder.Primary, 0));
				
				return jsonObject1.wallet;
	

			}
		/// <summary>
		/// Same steps as walletdata; called from OnAppearing to refresh the balance.
		/// </summary>
		public async Task <int> walletdata1()
		{
			

			HttpClient client = new HttpClient ();
			client.DefaultRequestHeaders.Accept.Add (new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue ("application/json"));
			client.DefaultRequestHeaders.Accept.Clear ();

			HttpResponseMessage response = await client.GetAsync("http://quizapp.example/app/wallet/"+id);
			response.EnsureSuccessStatusCode ();

			var content = await response.Content.ReadAsStringAsync();

			jsonResponseClass1 jsonObject1 = Newtonsoft.Json.JsonConvert.DeserializeObject<jsonResponseClass1>(content);



			WalletItems = jsonObject1.wallet;
			ToolbarItems.Clear ();


			tbi.Text = WalletItems.ToString ();
			tbi.Priority = 1;
			tbi.Order=ToolbarItemOrder.Primary;
			ToolbarItems.Add(tbi);
			ToolbarItems.Add(new ToolbarItem ("wallet", "money1.png", () => {
				Navigation.PushAsync(new wallet ()
					{
						Title = "Galvilin"
					});
			}, ToolbarItemOrder.Primary, 0));
		
			return jsonObject1.wallet;
		}

		protected override void OnAppearing ()
		{
			base.OnAppearing ();
			walletdata1 ();
		}
		void tbi_Clicked(object sender, EventArgs e){
			Navigation.PushAsync(new wallet ()
				{
					Title = "Galvilin"
				});
			
		}
		/// <summary>
		/// Only HttpRequestException is caught here, and it shows an alert.
		/// </summary>
		public async void data(){
			try
			{
				HttpClient client = new HttpClient ();
				client.DefaultRequestHeaders.Accept.Add (new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue ("application/json"));
				client.DefaultRequestHeaders.Accept.Clear ();

				HttpResponseMessage response = await client.GetAsync("http://quizapp.example/app/last_active");
				response.EnsureSuccessStatusCode ();

				json1 = await response.Content.ReadAsStringAsync ();

				RootObject jsonObject1 = Newtonsoft.Json.JsonConvert.DeserializeObject<RootObject> (json1);

						// If the JSON has no winners array, this binds null and the list shows no
						// rows.
						listviewinner.ItemsSource = jsonObject1.winners;
			}
			catch (HttpRequestException)
			{
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
			}


		}

		void listviewWinners_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			// Clearing the selection below raises this event again with null, and this return ends
			// that second call.
			if (e.SelectedItem == null)
				return; // don't do anything if we just de-selected the row
			((ListView)sender).SelectedItem = null; // de-select the row
		}
		public async void btnresults_Clicked (object sender, EventArgs e)
		{

			// The row's CommandParameter becomes the string argument for view_winners.
			var button = (Button)sender;
			Navigation.PushAsync (new view_winners (button.CommandParameter.ToString ()) {
				Title = "Galvilin"
			});
		}
	}
}
