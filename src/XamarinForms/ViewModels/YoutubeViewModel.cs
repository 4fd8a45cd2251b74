/*
 * Fetches the token-paying videos for the user stored under "userid" from the rewards host and
 * publishes them a page at a time. Getdetails waits for the JSON reply and maps each element of
 * its videos array to a YoutubeItem. It then assigns the list to YoutubeItems, whose setter keeps
 * the next slice through ListPaging.Slice on "youtubecount" and "btnload" and raises
 * PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Net.Http;

using XamarinForms.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace XamarinForms.ViewModels
{
    /// <summary>
    /// View model for the videos that pay tokens, shown two more at a time on "youtubecount" and
    /// "btnload".
    /// </summary>
    public class YoutubeViewModel : INotifyPropertyChanged
    {
        public List<YoutubeItem> YoutubeItems
        {
            get { return _youtubeItems; }
            set
            {
                // "youtubecount" must be stored once two or more videos arrive; with 3 videos and
                // a count of 2, Take(4) keeps all 3, so the count becomes 3 and "btnload" 1.
                _youtubeItems = ListPaging.Slice(value, "youtubecount", "btnload");
                OnPropertyChanged("YoutubeItems");
            }
        }

        List<YoutubeItem> _youtubeItems;
        private string host = "http://rewards.example";

        public YoutubeViewModel()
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
            var sResult = http.GetStringAsync(host + "/app/videos/" + userid);

            List<YoutubeItem> items = new List<YoutubeItem>();
            try
            {
                JObject response = JsonConvert.DeserializeObject<dynamic>(sResult.Result);
                foreach (JToken result in response.Value<JArray>("videos"))
                {
                    // The link field becomes VideoId and pic becomes a thumbnail address under the
                    // same host; LikeCount and realtoken both take item_amount. Value<long> turns
                    // numeric text such as "25" into 25, while non-numeric text throws and ends
                    // the list at the videos already read, which are still published.
                    items.Add(new YoutubeItem()
                    {
                        item_id = result.Value<string>("item_id"),
                        category = result.Value<string>("category"),
                        Title = result.Value<string>("title"),
                        Description = result.Value<string>("description"),
                        VideoId = result.Value<string>("link"),
                        HighThumbnailUrl = host + "/assets/site/images/video/" + result.Value<string>("pic"),
                        ViewCount = result.Value<long>("views"),
                        LikeCount = result.Value<long>("item_amount"),
                        DislikeCount = result.Value<long>("remaining_token"),
                        realtoken = result.Value<long>("item_amount"),
                    });
                }
            }
            catch (Exception)
            {
            }

            YoutubeItems = items;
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
