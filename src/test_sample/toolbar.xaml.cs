/*
 * Backs a profile page that reads the user's id and a section flag from the app's persisted
 * Properties, then loads the wallet balance and profile details from a web service. The
 * constructor uses the section value to choose between the profile-edit panel and the
 * password-change panel, then starts both loads without waiting for them. The wallet load shows
 * the balance as a toolbar item next to a wallet icon that opens the wallet page. Two button
 * handlers check their entry fields, post form-encoded data, and set a colored status label from
 * the returned success code. Nested classes mirror the JSON the service returns.
 */
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;

namespace test_sample
{
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class toolbar : ContentPage
    {
        /// <summary>
        /// Raw value of the persisted "val" property; only "6" and "5" change which panel is
        /// visible, and it stays null when the key is absent.
        /// </summary>
        public string section
        {
            get;
            set;
        }
        
        /// <summary>
        /// User id from the persisted "userid" property, appended to the request URLs; it stays
        /// null when the key is absent.
        /// </summary>
        public string id
        {
            get;
            set;
        }
        /// <summary>
        /// The one toolbar item that shows the wallet balance; walletdata sets its text and adds it
        /// to the page.
        /// </summary>
        ToolbarItem tbi = new ToolbarItem();
        public toolbar()
        {
            InitializeComponent();
            // Both properties are read before the requests start because the request URLs are
            // built from id.
            if (Xamarin.Forms.Application.Current.Properties.ContainsKey("userid"))
            {
                id = Xamarin.Forms.Application.Current.Properties["userid"].ToString();
            }
            if (Xamarin.Forms.Application.Current.Properties.ContainsKey("val"))
            {
                section = Xamarin.Forms.Application.Current.Properties["val"].ToString();
            }
            // "6" shows the password-change panel and "5" the profile editor; any other value
            // leaves the visibility set in the XAML.
            if (section == "6")
            {
                edit_profile.IsVisible = false;
                change.IsVisible = true;
            }
            else if(section=="5")
            {
                edit_profile.IsVisible = true;
                change.IsVisible = false;
            }
            // Neither call is awaited, so the constructor returns while the requests run and their
            // results are applied in later continuations.
            walletdata();
            LoadData();

        }
        /// <summary>
        /// Backing field for WalletItems, written only from the wallet response.
        /// </summary>
        int _walletItems;
        public int WalletItems
        {
            get { return _walletItems; }
            set { _walletItems = value; }
        }
        

        /// <summary>
        /// Reads the balance from the wallet endpoint, shows it in tbi, adds the wallet icon item,
        /// and returns the balance. Nothing here catches errors, so a failed request or a
        /// non-success status ends the returned task with an exception.
        /// </summary>
        public async System.Threading.Tasks.Task<int> walletdata()
        {

            HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Accept.Clear();
            HttpResponseMessage response = await client.GetAsync("https://service.example/app/wallet/"+id);
            response.EnsureSuccessStatusCode();

            string jsonResponse = await response.Content.ReadAsStringAsync();
            jsonResponseClass1 output = JsonConvert.DeserializeObject<jsonResponseClass1>(jsonResponse);


            // For a body like {"wallet": 120}, WalletItems becomes 120 and the toolbar item reads
            // "120".
            WalletItems = output.wallet;

            tbi.Text = WalletItems.ToString();
            tbi.Priority = 1; // menu item order
            tbi.Order = ToolbarItemOrder.Primary;
            this.ToolbarItems.Add(tbi);
            // The icon item has priority 0 and the balance item has 1, and both are Primary. Each
            // run of this method adds two more items to ToolbarItems.
            this.ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", () => { Navigation.PushAsync(new wallet() { Title = "Galvilin" }); }, ToolbarItemOrder.Primary, 0));
            return output.wallet;


        }
        /// <summary>
        /// Opens the same wallet page as the icon item's action.
        /// </summary>
        private void tbi_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new wallet() { Title = "Galvilin" });
        }
        /// <summary>
        /// Shape of the wallet response; only its integer wallet field is read.
        /// </summary>
        public class jsonResponseClass1
        {
            public int wallet { get; set; }
        }
        /// <summary>
        /// Fills the four profile entries from the profile endpoint. Only HttpRequestException is
        /// caught and shown as an alert, which also covers the non-2xx statuses that
        /// EnsureSuccessStatusCode throws for.
        /// </summary>
        public async void LoadData()
        {

            try
            {
                HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Accept.Clear();
                HttpResponseMessage response = await client.GetAsync("https://www.service.example/app/profile/"+id);
                response.EnsureSuccessStatusCode();
                string jsonResponse = await response.Content.ReadAsStringAsync();
                // The JSON needs a top-level profile object; its au_fname, au_lname, au_email and
                // au_mob strings go into the entries.
                RootObject output = JsonConvert.DeserializeObject<RootObject>(jsonResponse);
                frst.Text = output.profile.au_fname;
                last.Text = output.profile.au_lname;
                emailid.Text = output.profile.au_email;
                mobile.Text = output.profile.au_mob;
            }
            catch (HttpRequestException)
            {
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }



        }

        /// <summary>
        /// Password-change handler: it requires all three fields, then posts them with the user id
        /// in the URL and sets the status label from the returned success code.
        /// </summary>
        private async void btn_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(old.Text) || string.IsNullOrEmpty(newp.Text) || string.IsNullOrEmpty(confirm.Text))
            {
                Msgss.IsVisible = true;
                Msgss.Text = "* All fields are required!";

            }
            else
            {
                Msgss.IsVisible = false;
                try
                {
                    using (HttpClient client = new HttpClient())
                    {
                        // The body is form-urlencoded with the three field values under the key
                        // names the endpoint reads.
                        var param = new FormUrlEncodedContent(new[]
                        {
                                new KeyValuePair<string, string>("old_password",old.Text),
                                new KeyValuePair<string, string>("new_password",newp.Text),
                                new KeyValuePair<string, string>("conf_password",confirm.Text),
                        
                    });
                        HttpResponseMessage response = await client.PostAsync("https://service.example/app/change_password/"+id, param);
                        response.EnsureSuccessStatusCode();
                        string jsonResponse = await response.Content.ReadAsStringAsync();
                        jsonResponseClass output = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);

                        // success is compared as a string: "1" shows a green success message, "2"
                        // hides the label, and "0" shows a red incorrect-password message. Any
                        // other value leaves the label unchanged.
                        if (output.success == "1")
                        {

                            lbl_msg.IsVisible = true;
                            lbl_msg.BackgroundColor = Color.FromHex("#8bbf61");
                            lbl_msg.Text = "Password changed successfully!";

                        }
                        else if (output.success == "2")
                        {

                            lbl_msg.IsVisible = false;

                        }
                        else if (output.success == "0")
                        {

                            lbl_msg.IsVisible = true;
                            lbl_msg.BackgroundColor = Color.FromHex("#fb3738");
                            lbl_msg.Text = "password incorrect!";

                        }
                    
                    }
                }
                catch (HttpRequestException)
                {
                    await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
                }
            }
        }

        /// <summary>
        /// Profile-edit handler: it requires all four entries and posts them, with user_id in the
        /// form body instead of the URL.
        /// </summary>
        private async void editbtn_Clicked(object sender, EventArgs e)
        {
         
            if (string.IsNullOrEmpty(frst.Text) || string.IsNullOrEmpty(last.Text) || string.IsNullOrEmpty(emailid.Text) || string.IsNullOrEmpty(mobile.Text))
            {
                Msgs.IsVisible = true;
                Msgs.Text = "* All fields are required!";

            }
            else
            {
                // Hides the earlier validation message before the request so it is not left
                // showing next to the result.
                Msgs.IsVisible = false;
                try
                {
                    using (HttpClient client = new HttpClient())
                    {
                        var param = new FormUrlEncodedContent(new[]
                        {
                                new KeyValuePair<string, string>("user_id",id),
                                new KeyValuePair<string, string>("first_name",frst.Text),
                                new KeyValuePair<string, string>("last_name",last.Text),
                                new KeyValuePair<string, string>("email",emailid.Text),
                                new KeyValuePair<string, string>("mobile",mobile.Text),


                    });
                        HttpResponseMessage response = await client.PostAsync("https://service.example/app/edit_profile", param);
                        response.EnsureSuccessStatusCode();
                        string jsonResponse = await response.Content.ReadAsStringAsync();
                        jsonResponseClass output = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);

                        // Only "1" is handled: it clears the three password entries and shows a
                        // green message. Other codes change nothing on screen.
                        if (output.success == "1")
                        {
                            old.Text = "";
                            newp.Text = "";
                            confirm.Text = "";


                            lbl_msgs.IsVisible = true;
                            lbl_msgs.BackgroundColor = Color.FromHex("#8bbf61");
                            lbl_msgs.Text = "Profile updated successfully!";
                        }
                    }
                }
                catch (HttpRequestException)
                {
                    await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
                }
            }
        }

        
       

        /// <summary>
        /// Mirrors the profile object from the service. Every field is a string, and this page
        /// reads only the name, email and mobile fields.
        /// </summary>
        public class Profile
        {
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

        /// <summary>
        /// Outer wrapper that matches the top-level profile key of the profile response.
        /// </summary>
        public class RootObject
        {
            public Profile profile { get; set; }
        }

        /// <summary>
        /// Reply shape of both POST endpoints; success holds a code string such as "0", "1" or "2",
        /// and message is never read here.
        /// </summary>
        public class jsonResponseClass
        {
            public string success { get; set; }
            public string message { get; set; }
        }

    }
}
