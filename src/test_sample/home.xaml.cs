/*
 * Builds the main tabbed screen after login. The constructor reads the stored user id from
 * application properties, adds secondary menu items for the info pages, wallet, profile and
 * logout, and attaches six content tabs, preselecting the videos tab when the stored "vid"
 * property is "1". walletdata is not called from the constructor. When it is invoked, it uses id
 * to fetch the wallet balance, stores it in WalletItems, and adds primary toolbar items that show
 * the balance and open the wallet page.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamarinForms.Views;

namespace test_sample

{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class home : TabbedPage
	{	
		/// <summary>
		/// Stays null when no "userid" property is stored, in which case walletdata requests the
		/// wallet path with nothing appended.
		/// </summary>
		public string id {get;set;}
		private int _walletItems;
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
		public home()
		{
			
			// The key is checked first because indexing a missing key throws.
			if(Application.Current.Properties.ContainsKey("userid"))
			{
				id = Application.Current.Properties["userid"].ToString();
			}
			ToolbarItems.Add(new ToolbarItem("About", "about.png",() => {Navigation.PushAsync(new About{ Title = "Galvilin"});}, ToolbarItemOrder.Secondary, 0));
			ToolbarItems.Add(new ToolbarItem("Contact", "contact.png",() => {Navigation.PushAsync(new contact{ Title = "Galvilin"});}, ToolbarItemOrder.Secondary, 1));
			ToolbarItems.Add(new ToolbarItem("Invite", "invite.png",() => {Navigation.PushAsync(new Invite{ Title = "Galvilin"});}, ToolbarItemOrder.Secondary, 2));
			ToolbarItems.Add(new ToolbarItem("Wallet", "wallet11.png",() => {Navigation.PushAsync(new wallet { Title = "Galvilin"});}, ToolbarItemOrder.Secondary, 3));
			ToolbarItems.Add(new ToolbarItem("Profile", "profile.png",() => {Navigation.PushAsync(new profile{ Title = "Galvilin"});}, ToolbarItemOrder.Secondary, 4));
			ToolbarItems.Add(new ToolbarItem("Logout", "",() => 
			{
				// Clearing every property also removes userid and vid, so a home built later
				// starts without an id and on the default tab.
				Application.Current.Properties.Clear();
				Navigation.PushAsync(new MainPage());
			}, ToolbarItemOrder.Secondary, 5));
			BarBackgroundColor = Color.FromHex("#fb3738");
			Children.Add(new ImageStill { Icon = new FileImageSource { File = "images.png" }, Title ="Posts" });
			Children.Add(new quiz { Icon = new FileImageSource { File = "quiz3.png" }, Title ="Quizz" });
			Children.Add(new ticket { Icon = new FileImageSource { File = "ticketss.png" }, Title ="Ticket" });
			Children.Add(new Items { Icon = new FileImageSource { File = "item.png" }, Title ="Items"});
			Children.Add(new reviews { Icon = new FileImageSource { File = "review.png" }, Title ="Review"});
			Children.Add(new YoutubeViewPage { Icon = new FileImageSource { File = "video1.png" }, Title ="Videos"});
			// Index 5 is the sixth child added above, the videos tab, so this depends on the order
			// of the Children.Add calls.
			if(Application.Current.Properties.ContainsKey("vid")&&Application.Current.Properties["vid"].ToString()=="1")
			{
				CurrentPage = Children[5];
			}
		}

		/// <summary>
		/// Each call adds two more primary toolbar items, and it returns the same balance it stores
		/// in WalletItems.
		/// </summary>
		public async Task<int> walletdata()
		{
			HttpClient hc = new HttpClient();
			hc.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
			hc.DefaultRequestHeaders.Accept.Clear();

			HttpResponseMessage response1 = await hc.GetAsync("https://rewards-backend.example/app/wallet/" + id);
			// A non-success status throws HttpRequestException to the caller before WalletItems or
			// any toolbar item is changed.
			response1.EnsureSuccessStatusCode();
				
			var jsonResponse = await response1.Content.ReadAsStringAsync();
			var output = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
			WalletItems = output.wallet;	
			// Both new items open the wallet page; this one shows the balance as its text.
			ToolbarItems.Add(new ToolbarItem(WalletItems.ToString(), "",() => {Navigation.PushAsync(new wallet 
				{ Title = "Galvilin"});},ToolbarItemOrder.Primary,1));
			ToolbarItems.Add(new ToolbarItem("wallet", "money1.png",() => {Navigation.PushAsync(new wallet 
				{ Title = "Galvilin"});}, ToolbarItemOrder.Primary, 0));
			return output.wallet;
		}

		/// <summary>
		/// Only the wallet field of the reply is mapped, and Json.NET ignores the other fields by
		/// default.
		/// </summary>
		public class jsonResponseClass

		{

			public int wallet { get; set; }
		}




	}



}
