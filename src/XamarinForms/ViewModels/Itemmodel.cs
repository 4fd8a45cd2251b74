/*
 * Fetches the gift list for the user stored under "userid" and publishes it a page at a time for
 * binding. Getdetails waits for the JSON reply and maps each element of its gifts array to an
 * Item. It then assigns the list to Itemss, whose setter keeps only the next slice through
 * ListPaging.Slice on the "itemscount" and "btnloaders" keys and raises PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Net.Http;

using Flick_Bucks.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace XamarinForms.ViewModels
{
    /// <summary>
    /// View model for the gift shop, shown two more at a time on "itemscount" and "btnloaders".
    /// </summary>
    public class Itemmodel : INotifyPropertyChanged
    {
        public List<Item> Itemss
        {
            get { return _items; }
            set
            {
                // With two or more gifts, "itemscount" must already be stored; a count of 0 shows
                // the first two, and "btnloaders" becomes 1 when the slice reaches the whole list.
                _items = ListPaging.Slice(value, "itemscount", "btnloaders");
                OnPropertyChanged("Itemss");
            }
        }

        List<Item> _items;
        private string host = "http://app.example";

        public Itemmodel()
        {
            InitDataAsync();
        }

        public async Task InitDataAsync()
        {
            await Getdetails();
        }

        async Task<string> Getdetails()
        {
            string userid = "";
            if (Application.Current.Properties.ContainsKey("userid"))
            {
                userid = Application.Current.Properties["userid"].ToString();
            }

            var http = new HttpClient();
            // Without a stored "userid" the address ends in the bare slash.
            var sResult = http.GetStringAsync(host + "/app/gifts/" + userid);

            List<Item> items = new List<Item>();
            try
            {
                JObject response = JsonConvert.DeserializeObject<dynamic>(sResult.Result);
                foreach (JToken result in response.Value<JArray>("gifts"))
                {
                    // pic keeps the bare file name and giftimage the full address, so "mug.png"
                    // gives host + "/assets/site/images/gift/mug.png"; a missing name still yields
                    // the folder address. Gifts read before a failing element are still published.
                    items.Add(new Item()
                    {
                        giftid = result.Value<string>("gift_id"),
                        giftname = result.Value<string>("gift_name"),
                        pic = result.Value<string>("gift_image"),
                        giftimage = host + "/assets/site/images/gift/" + result.Value<string>("gift_image"),
                        gift_description = result.Value<string>("gift_description"),
                        gift_rate = result.Value<string>("gift_rate"),
                        gift_status = result.Value<string>("gift_status"),
                        reg_date = result.Value<string>("reg_date"),
                        exist = result.Value<string>("exist"),
                    });
                }
            }
            catch (Exception)
            {
            }

            Itemss = items;
            return "";
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(
            [CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(
                    this,
                    new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
