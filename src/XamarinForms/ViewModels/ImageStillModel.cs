/*
 * Fetches every poster from the image_still call and publishes them a page at a time. Getdetails
 * waits for the JSON reply, converts each element of its image_still array through ToItem, and
 * assigns the whole list to ImageStillItems. That setter keeps only the next slice through
 * ListPaging.Slice and raises PropertyChanged. ImageStillDetModel also calls ToItem, so both pages
 * build poster items the same way, and calling InitDataAsync again refetches the list and shows
 * two more.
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
    /// View model for the posters, shown two more at a time on "imagestillcount" and
    /// "btnimagestillloader".
    /// </summary>
    public class ImageStillModel : INotifyPropertyChanged
    {
        public List<ImageStillItem> ImageStillItems
        {
            get { return _imageStillItems; }
            set
            {
                // Slice reads "imagestillcount", shows two past it, stores the new count and sets
                // "btnimagestillloader" to 1 once all are shown: with 5 posters and a count of 2
                // it keeps 4 and stores 0 for the loader. With two or more posters the count key
                // must already exist, or the read throws.
                _imageStillItems = ListPaging.Slice(value, "imagestillcount", "btnimagestillloader");
                OnPropertyChanged("ImageStillItems");
            }
        }

        List<ImageStillItem> _imageStillItems;
        private string apiUrlForstills = "http://app.example/app/image_still";

        public ImageStillModel()
        {
            InitDataAsync();
        }

        public async Task InitDataAsync()
        {
            await Getdetails();
        }

        async Task<string> Getdetails()
        {
            var http = new HttpClient();
            var sResult = http.GetStringAsync(apiUrlForstills);

            List<ImageStillItem> items = new List<ImageStillItem>();
            // If an element fails partway, the posters added before it are still published, since
            // the list is assigned after the catch; a reply without an image_still array publishes
            // an empty list.
            try
            {
                JObject response = JsonConvert.DeserializeObject<dynamic>(sResult.Result);
                foreach (JToken result in response.Value<JArray>("image_still"))
                {
                    items.Add(ToItem(result));
                }
            }
            catch (Exception)
            {
            }

            ImageStillItems = items;
            return "";
        }

        /// <summary>
        /// One image_still record; each picture is a full address, or null where the file is empty.
        /// </summary>
        public static ImageStillItem ToItem(JToken result)
        {
            // Value<string> gives null for a missing field, so a missing file name and an empty
            // one both become null rather than a bare folder address.
            Func<string, string> pic = field => string.IsNullOrEmpty(result.Value<string>(field))
                ? null : "http://app.example/assets/site/images/still/" + result.Value<string>(field);
            return new ImageStillItem()
            {
                Still_id = result.Value<string>("still_id"),
                Title = result.Value<string>("title"),
                Description = result.Value<string>("description"),
                MainPic = pic("main_pic"),
                Pic1 = pic("pic1"),
                Pic2 = pic("pic2"),
                Pic3 = pic("pic3"),
                Pic4 = pic("pic4"),
                Pic5 = pic("pic5"),
            };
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
