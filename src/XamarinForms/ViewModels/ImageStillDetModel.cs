/*
 * Loads the one poster whose id the app stored under "stillid" in Application.Current.Properties
 * and publishes it as a one-item list for binding. Creating the model starts the request.
 * Getdetails builds the address, waits for the JSON reply and turns its image_still object into an
 * item through ImageStillModel.ToItem. It then assigns the list, which raises PropertyChanged so
 * bound views refresh; until then ImageStillDetItems is null.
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
    /// View model for one poster's page: ImageStillDetItems holds the poster named by "stillid".
    /// </summary>
    public class ImageStillDetModel : INotifyPropertyChanged
    {
        public List<ImageStillItem> ImageStillDetItems
        {
            get { return _imageStillDetItems; }
            set
            {
                _imageStillDetItems = value;
                OnPropertyChanged("ImageStillDetItems");
            }
        }

        List<ImageStillItem> _imageStillDetItems;
        private string apiUrlForstill = "http://app.example/app/single_still/";

        public ImageStillDetModel()
        {
            InitDataAsync();
        }

        public async Task InitDataAsync()
        {
            await Getdetails();
        }

        async Task<string> Getdetails()
        {
            // Without a stored "stillid" the id stays empty, so the request goes to the base
            // address ending in the slash.
            string stillid = "";
            if (Application.Current.Properties.ContainsKey("stillid"))
            {
                stillid = Application.Current.Properties["stillid"].ToString();
            }

            var http = new HttpClient();
            var sResult = http.GetStringAsync(apiUrlForstill + stillid);

            List<ImageStillItem> items = new List<ImageStillItem>();
            try
            {
                // Result is read inside the try, so a failed request, a reply that is not a JSON
                // object, or a missing or null image_still all land in the catch and leave the
                // list empty.
                JObject response = JsonConvert.DeserializeObject<dynamic>(sResult.Result);
                items.Add(ImageStillModel.ToItem(response.Value<JObject>("image_still")));
            }
            catch (Exception)
            {
            }

            ImageStillDetItems = items;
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
