/*
 * Fetches the current user's wallet amount and friend-invite lists from a remote API, sends friend
 * invitations by email and collects rewards for active friends. The user id read from the
 * application properties at construction is appended to each per-user request URL. The constructor
 * starts the wallet and list requests without waiting for them, so the page appears first and the
 * toolbar and lists fill in when the responses arrive. Sending an invite and collecting a reward
 * both call LoadData again after the server reports success, so the lists are refreshed from the
 * server rather than edited locally.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Net.Http;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms.Xaml;


namespace test_sample
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Invite : ContentPage
    {
        /// <summary>
        /// Backing field for WalletItems, set from the wallet response in walletdata.
        /// </summary>
        int _walletItems;
        /// <summary>
        /// Toolbar item that shows the wallet amount as its text; one instance per page, added to
        /// the toolbar in walletdata.
        /// </summary>
        ToolbarItem tbi = new ToolbarItem();
        /// <summary>
        /// Stays null when no "userid" property exists, and string concatenation then turns it into
        /// an empty string, so the URLs end with the trailing slash.
        /// </summary>
        public string id { get; set; }
        public Invite()
        {
            // Must run before LoadData, because LoadData reads the stacks and list views that the
            // XAML creates.
            InitializeComponent();
            if (Xamarin.Forms.Application.Current.Properties.ContainsKey("userid"))
            {
                id = Xamarin.Forms.Application.Current.Properties["userid"].ToString();
            }
            // The Task from walletdata is discarded and LoadData is async void, so the constructor
            // returns before either response arrives and the UI changes happen later in their
            // continuations.
            walletdata();
            LoadData();
        }
       
        public int WalletItems
        {
            get { return _walletItems; }
            set { _walletItems = value; }
        }

        #region Model To parse JSON WalletAmount

        /// <summary>
        /// Shape of the wallet response; only the integer "wallet" field is read, and Json.NET
        /// ignores any other fields by default.
        /// </summary>
        public class jsonResponseClass1
        {
            public int wallet { get; set; }
        }

        #endregion

        #region To Get Wallet Amount

        /// <summary>
        /// Returns the wallet amount after showing it as toolbar text, and adds a second icon item
        /// that opens the wallet page. A non-success status makes EnsureSuccessStatusCode throw
        /// HttpRequestException, which is not caught here, so in that case no toolbar items are
        /// added.
        /// </summary>
        public async Task<int> walletdata()
        {
            HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

            client.DefaultRequestHeaders.Accept.Clear();
            HttpResponseMessage httpResponse = await client.GetAsync("http://rewards-api.example/app/wallet/" + id);
            httpResponse.EnsureSuccessStatusCode();
            var contentString = await httpResponse.Content.ReadAsStringAsync();
            jsonResponseClass1 jsonResults = JsonConvert.DeserializeObject<jsonResponseClass1>(contentString);

            WalletItems = jsonResults.wallet;
            tbi.Text = WalletItems.ToString();
            // The amount item gets priority 1 and the icon item gets priority 0, so these values
            // set their order on the bar, not the order in which they are added.
            tbi.Priority = 1;
            tbi.Order = ToolbarItemOrder.Primary;
            ToolbarItems.Add(tbi);

            ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", () => { Navigation.PushAsync(new wallet { Title = "Galvilin" }); }, ToolbarItemOrder.Primary, 0));
            return jsonResults.wallet;
        }

        /// <summary>
        /// Opens the same wallet page, with the same title, as the icon toolbar item.
        /// </summary>
        private void tbi_Clicked(object sender, EventArgs e)
        {

            Navigation.PushAsync(new wallet() { Title = "Galvilin" });

        }
        #endregion

        #region To Load Invited And Active Friends

        /// <summary>
        /// Chooses what to show from whether each list is empty: stack1 and listviewfriends belong
        /// to invited friends, and stack3 and listviewactivefriends belong to active friends.
        /// stack2 and stack4 replace them when the matching list is empty. The branches read Count
        /// on both lists, so the response must contain both arrays. Only network failures become an
        /// alert.
        /// </summary>
        public async void LoadData()
        {
            try
            {
                HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

                client.DefaultRequestHeaders.Accept.Clear();
                HttpResponseMessage httpResponse = await client.GetAsync("http://rewards-api.example/app/friend_invite/" + id);
                httpResponse.EnsureSuccessStatusCode();
                var contentString = await httpResponse.Content.ReadAsStringAsync();
                RootObject jsonResults = JsonConvert.DeserializeObject<RootObject>(contentString);
                if (jsonResults.in_friends.Count == 0 && jsonResults.act_friends.Count == 0)
                {
                    stack1.IsVisible = false;
                    stack2.IsVisible = true;
                    stack3.IsVisible = false;
                    stack4.IsVisible = true;
                }
                else if (jsonResults.in_friends.Count != 0 && jsonResults.act_friends.Count == 0)
                {
                    stack1.IsVisible = true;
                    stack2.IsVisible = false;
                    stack3.IsVisible = false;
                    stack4.IsVisible = true;
                    // Invited-list height: fewer than 3 rows gives 180 and 3 to 6 rows gives 250.
                    // For example, 5 invited friends gives 250. With 7 or more rows the list keeps
                    // whatever height it already had.
                    if (jsonResults.in_friends.Count < 3)
                    {
                        listviewfriends.HeightRequest = 180;
                    }
                    else if (jsonResults.in_friends.Count < 7)
                    {
                        listviewfriends.HeightRequest = 250;
                    }
                    listviewfriends.ItemsSource = jsonResults.in_friends;
                }
                else if (jsonResults.in_friends.Count == 0 && jsonResults.act_friends.Count != 0)
                {
                    stack1.IsVisible = false;
                    stack2.IsVisible = true;
                    stack3.IsVisible = true;
                    // Fewer than 4 active friends sets the height to 200; with more, the height is
                    // left unchanged.
                    if (jsonResults.act_friends.Count < 4)
                    {
                        listviewactivefriends.HeightRequest = 200;
                    }
                    stack4.IsVisible = false;
                    listviewactivefriends.ItemsSource = jsonResults.act_friends;
                }
                else
                {
                    // Both lists are non-empty, so both are shown and their heights are left as
                    // they are.
                    stack1.IsVisible = true;
                    stack2.IsVisible = false;
                    stack3.IsVisible = true;
                    stack4.IsVisible = false;
                    listviewfriends.ItemsSource = jsonResults.in_friends;
                    listviewactivefriends.ItemsSource = jsonResults.act_friends;
                }
            }
            catch (HttpRequestException)
            {
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }
        }

        #endregion

        #region Model To Invite Friend

        /// <summary>
        /// One invited-friend row as the server sends it; every field is kept as a string.
        /// </summary>
        public class InFriend
        {
            public string si_no { get; set; }
            public string f_id { get; set; }
            public string f_user { get; set; }
            public string f_email { get; set; }
            public string f_status { get; set; }
            public string au_id { get; set; }
            public string au_type { get; set; }
            public string au_fname { get; set; }
            public string au_lname { get; set; }
            public string au_stat { get; set; }
            public string au_username { get; set; }
            public string au_pwd { get; set; }
            public string au_email { get; set; }
            public string au_mob { get; set; }
            public string au_pic { get; set; }
            public string au_cdate { get; set; }
            public string au_wallet { get; set; }
            public string temp { get; set; }
        }

        public class ActFriend
        {
            /// <summary>
            /// Holds the last value IsEmpty computed for this instance, so it is carried between
            /// reads.
            /// </summary>
            bool visibility;
            public string si_no { get; set; }
            public string f_id { get; set; }
            public string f_user { get; set; }
            public string f_email { get; set; }
            public string f_status { get; set; }
            public string au_id { get; set; }
            public string au_type { get; set; }
            public string au_fname { get; set; }
            public string au_lname { get; set; }
            public string au_stat { get; set; }
            public string au_username { get; set; }
            public string au_pwd { get; set; }
            public string au_email { get; set; }
            public string au_mob { get; set; }
            public string au_pic { get; set; }
            public string au_cdate { get; set; }
            public string au_wallet { get; set; }
            public string temp { get; set; }
            /// <summary>
            /// Returns true for f_status "1" and false for "2". Any other status returns the last
            /// value computed on this instance, or false if none has been computed yet.
            /// </summary>
            public bool IsEmpty
            {
                get
                {
                    if (f_status == "1")
                    {
                        visibility = true;
                        return visibility;
                    }
                    else if (f_status == "2")
                    {
                        visibility = false;
                        return visibility;
                    }
                    return visibility;
                }
            }
        }



        /// <summary>
        /// Top-level friend_invite response; the "value" field is not read in this page.
        /// </summary>
        public class RootObject
        {
            public List<InFriend> in_friends { get; set; }
            public List<ActFriend> act_friends { get; set; }
            public string value { get; set; }
        }

        #endregion

        #region To Post  Invitation to Frnd

        /// <summary>
        /// Posts the entry's text as the form field "email". On success "1" it reloads the lists
        /// and shows the server message in green. Any other success value leaves the label
        /// unchanged and shows no alert.
        /// </summary>
        private async void Button_Clicked(object sender, EventArgs e)
        {

            try
            {
                using (var client = new HttpClient())
                {
                    var values = new[]
                     {
                     new KeyValuePair<string, string>("email",email.Text),


                     };
                    var content = new FormUrlEncodedContent(values);
                    var response = await client.PostAsync("http://rewards-api.example/app/friend/" + id, content);
                    response.EnsureSuccessStatusCode();
                    var contentString = await response.Content.ReadAsStringAsync();
                    jsonResponseClass jsonResults = JsonConvert.DeserializeObject<jsonResponseClass>(contentString);
                    if (jsonResults.success == "1")
                    {
                        LoadData();

                        // Exact string comparison; any other wording of the message leaves the
                        // typed email in the box.
                        if (jsonResults.message.ToString() == "Success, Message sent successfully!")
                        {
                            email.Text = string.Empty;
                        }
                        lblmsg.Text = jsonResults.message.ToString();
                        lblmsg.TextColor = Color.Green;

                    }
                }
            }
            catch (HttpRequestException)
            {
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }
        }


        public class jsonResponseClass
        {
            public string success { get; set; }
            public string message { get; set; }
        }
        #endregion

        /// <summary>
        /// Setting SelectedItem to null raises ItemSelected again with null, so the early return
        /// keeps the handler from running twice and leaves rows unselected.
        /// </summary>
        private void listviewactivefriends_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null) return;
            ((ListView)sender).SelectedItem = null;
        }

        private void listviewactivefriends_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var item = e.Item as ActFriend;
            var status = item?.f_status;

            var lvw = (ListView)sender;
            var values = lvw.ItemTemplate.Values.ToList();

            var btncollect = lvw.FindByName<Button>("btncollect");
        }

        private void listviewfriends_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null) return; // don't do anything if we just de-selected the row
            ((ListView)sender).SelectedItem = null;
        }

        /// <summary>
        /// Collects the reward for one active friend. The button's CommandParameter holds that
        /// friend's f_id. The list is fetched again first, so the post uses current server data
        /// instead of the rows on screen.
        /// </summary>
        public async void btncollect_Clicked(object sender, EventArgs e)
        {

            HttpClient client = new HttpClient();
            try
            {
                HttpResponseMessage httpResponse = await client.GetAsync("http://rewards-api.example/app/friend_invite/" + id);
                httpResponse.EnsureSuccessStatusCode();
                var contentString = await httpResponse.Content.ReadAsStringAsync();
                RootObject jsonResults = JsonConvert.DeserializeObject<RootObject>(contentString);
                var button = (Button)sender;
                // CommandParameter must be non-null here; it is compared as a string with each
                // friend's f_id.
                var friend = jsonResults.act_friends.FirstOrDefault(itm => itm.f_id == button.CommandParameter.ToString());
                if (friend == null)
                {
                    // Collected already, so the list on screen was out of date.
                    LoadData();
                    return;
                }

                var values = new[]
                     {
                     new KeyValuePair<string, string>("f_id",friend.f_id),
                     new KeyValuePair<string, string>("user_id",friend.f_user)


                     };
                var content = new FormUrlEncodedContent(values);
                // Unlike the other requests, no user id is added to this URL; the friend is
                // identified only by the f_id and user_id form fields.
                var response = await client.PostAsync("http://rewards-api.example/app/friend_count", content);
                response.EnsureSuccessStatusCode();
                var contentString1 = await response.Content.ReadAsStringAsync();
                jsonResponseClass jsonResults1 = JsonConvert.DeserializeObject<jsonResponseClass>(contentString1);
                if (jsonResults1.success == "1")
                {
                    LoadData();
                }
            }
            catch (HttpRequestException)
            {
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }
        }
    }
}
