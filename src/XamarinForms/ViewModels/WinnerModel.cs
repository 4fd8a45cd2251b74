/*
 * Loads two lists from JSON web endpoints and exposes them to bound views: the film winners, and
 * the tickets of the user whose id is stored in the application properties. Construction starts
 * the load, which fetches winners and then tickets one after the other. Each property setter
 * raises PropertyChanged, so views refresh as each list arrives. Request or parse failures are
 * swallowed, and the entries parsed before the failure are kept.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using XamarinForms.Models;

namespace XamarinForms.ViewModels
{
    public class WinnerModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the caller's name when no name is passed. The null check makes
        /// raising with no subscribers a no-op.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Observable Properties
        /// <summary>
        /// User id appended to the ticket URL. If no "userid" property exists and nothing set it,
        /// concatenation with null gives the bare base URL.
        /// </summary>
        public string id { get; set;}
        private List<WinnerItem> _winnerItems;
        /// <summary>
        /// Only replacing the list notifies bindings. Adding to or removing from the existing list
        /// raises nothing.
        /// </summary>
        public List<WinnerItem> WinnersItems
        {
            get
            {
                return _winnerItems;
            }

            set
            {
                _winnerItems = value;
                OnPropertyChanged("WinnersItems");
            }
        }


        private List<MovieItem> _movieItems;
        /// <summary>
        /// The notified name must match this property's spelling, double s included, or bindings
        /// will not refresh.
        /// </summary>
        public List<MovieItem> MoviessItems
        {
            get
            {
                return _movieItems;
            }

            set
            {
                _movieItems = value;
                OnPropertyChanged("MoviessItems");
            }
        }
        #endregion
        private string apiUrlForwinners = "http://movietickets.example/app/winners";
        /// <summary>
        /// Ends in a slash so the user id can be appended directly.
        /// </summary>
        private string apiUrlForwin = "http://movietickets.example/app/myTickets/";

        public WinnerModel() : base()
        {
            // The returned task is not awaited, so both lists stay null until their downloads
            // finish and the setters notify the view.
            InitDataAsync();
        }

        public async Task InitDataAsync()
        {
            await Getdetails();
        }

        /// <summary>
        /// The ticket request starts only after the winners have been assigned. The returned string
        /// is not used by InitDataAsync.
        /// </summary>
        private async Task<String> Getdetails()
        {

            WinnersItems = await Getwinners();
            MoviessItems = await GetMovies();
            return "abc";

        }


        #region Private Members
        async Task<List<MovieItem>> GetMovies()
        {
            var client = new HttpClient();



            if (Application.Current.Properties.ContainsKey("userid"))
            {
                id = Application.Current.Properties["userid"].ToString();
            }

            // The request starts here, but its failure only surfaces at the await inside the try.
            Task<string> response = client.GetStringAsync(apiUrlForwin + id);


            List<MovieItem> items = new List<MovieItem>();

            try
            {
                JObject json = JsonConvert.DeserializeObject<dynamic>(await response);
                // If the reply lacks this key, list is null and the foreach throws into the catch,
                // returning an empty list.
                var list = json.Value<JArray>("mytickes");

                foreach (JToken item in list)
                {
                    // Only element 0 of each ticket entry is read.
                    var movie = new MovieItem
                    {
                        Filmname = item[0].Value<string>("name"),
                        Releasedate = item[0].Value<DateTime>("res_date"),
                        Filmpic = "http://movietickets.example/assets/site/images/movie/" + item[0].Value<string>("pic"),

                    };

                    items.Add(movie);

                }



                return items;
            }
            catch (Exception)
            {

            }

            // Reached only after an exception, and returns the tickets parsed before it.
            return items;
        }





        async Task<List<WinnerItem>> Getwinners()
        {
            var client = new HttpClient();
            var response = client.GetStringAsync(apiUrlForwinners);

            List<WinnerItem> items = new List<WinnerItem>();






            try
            {



                // The download is awaited inside the try, so a failed request or
                // malformed reply ends in the catch, and the films parsed before it are still
                // returned.
                JObject json = JsonConvert.DeserializeObject<dynamic>(await response);


                // Each "films" entry is expected to be an array: index 0 holds the film and
                // indexes 1 to 3 hold its winners.
                var list = json.Value<JArray>("films");

                foreach (JToken item in list)
                {
                    // Example: an entry with only two elements makes item[3] throw, so that film
                    // and all later films are dropped, while earlier ones are returned.
                    var winner = new WinnerItem
                    {
                        Filmnames = item[0].Value<string>("name"),
                        Filmreldates = item[0].Value<DateTime>("res_date"),
                        Filmpics = "http://movietickets.example/assets/site/images/movie/" + item[0].Value<string>("pic"),
                        Winnername1 = item[1].Value<string>("w_name"),
                        Lottonum1 = item[1].Value<string>("w_num"),
                        Winnerimage1 = "http://movietickets.example/assets/site/images/profile/" + item[1].Value<string>("w_pic"),
                        Winnername2 = item[2].Value<string>("w_name"),
                        Lottonum2 = item[2].Value<string>("w_num"),
                        Winnerimage2 = "http://movietickets.example/assets/site/images/profile/" + item[2].Value<string>("w_pic"),
                        Winnername3 = item[3].Value<string>("w_name"),
                        Lottonum3 = item[3].Value<string>("w_num"),
                        Winnerimage3 = "http://movietickets.example/assets/site/images/profile/" + item[3].Value<string>("w_pic"),

                        Winnername4 = "",
                        Lottonum4 = "",
                        Winnerimage4 = "",

                    };


                    items.Add(winner);
                }


                return items;
            }
            catch (Exception)
            {

            }

            return items;
        }

        #endregion
    }
}
