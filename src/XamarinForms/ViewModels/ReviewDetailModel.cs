/*
 * Loads the detail of one film for the current user and exposes it as a one-item list for binding.
 * The constructor starts InitDataAsync without awaiting it, so ReviewsDetItems stays null until
 * the request finishes and the setter raises PropertyChanged. GetMovies builds the request from
 * the "userid" and "filmid" entries in Application.Current.Properties, reads the "reviews" object
 * and turns it into one MoviessItem. Any failure gives an empty list instead of an exception.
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
    public class ReviewDetailModel : INotifyPropertyChanged
    {

        /// <summary>
        /// List of film details for binding. After a load it holds one item, or none when the
        /// request or parsing failed.
        /// </summary>
        public List<MoviessItem> ReviewsDetItems
        {
            get { return _reviewdetItems; }
            set {

                _reviewdetItems = value;




                // Raised on every assignment, even when the same list is set again, so bindings
                // refresh after each load.
                OnPropertyChanged("ReviewsDetItems");
            }

        }


        private List<MoviessItem> _reviewdetItems;
        private string apiUrlForreviewsdetails = "http://films.example/app/single_film/";



        //
        // Constructors
        //

        /// <summary>
        /// Initializes a new instance of the <see cref="ReviewDetailModel" />
        /// class.
        /// </summary>
        public ReviewDetailModel()
        {
            InitDataAsync();
        }

        //
        // Methods
        //

        /// <summary>
        /// Initialize the data in the ViewModel.
        /// </summary>
        /// <returns>Returns a <see cref="T:System.Threading.Tasks.Task" />.</returns>
        public async Task InitDataAsync()
        {
            await Getdetails();
        }


        async Task<string> Getdetails()
        {




            // The result is assigned through the property so that the change notification fires.
            // The returned string is always empty.
            ReviewsDetItems = await GetMovies();



           
            return "";
        }

        async Task<List<MoviessItem>> GetMovies()
        {



            string userid = "";
            string filmid = "";

            // A missing key leaves the id empty. With neither id set the request goes to
            // ".../single_film//"; with userid "7" and filmid "12" it goes to
            // ".../single_film/7/12".
            if (Application.Current.Properties.ContainsKey(
                "userid")) {

                userid = Application.Current.
                Properties["userid"].
                ToString();
            }

            if (Application.Current.Properties.ContainsKey(
               "filmid"))
            {
                filmid = Application.Current.
                Properties["filmid"].
                ToString();
            }




            var http = new HttpClient();



            var sResult = http.GetStringAsync(apiUrlForreviewsdetails + userid + "/" + filmid);



            List<MoviessItem> movies = new List<MoviessItem>();


            try
            {


                // Reading Result waits for the request here, inside the try, so a network error
                // becomes an exception that the catch turns into an empty list. A missing
                // "reviews" object makes data null and ends in the catch the same way.
                JObject response = JsonConvert.DeserializeObject<dynamic>(sResult.Result);
                JObject data = response.Value<JObject>("reviews");

                string rateVisible = "";
                // "visiblit" is read with the indexer, not ContainsKey, so when it is absent the
                // lookup throws and the catch returns an empty list. Any value other than "1"
                // gives "false".
                if (Application.Current.Properties["visiblit"].ToString() == "1") {
                    rateVisible = "true";
                }
                else {
                    rateVisible = "false";
                }


                // Missing fields come back null, and concatenating null keeps only the suffix, so
                // an absent "rate_count" shows as " votes".
                MoviessItem data2 = new MoviessItem()
                {

                    Filmnames = data.Value<string>("film_name"),
                    Filmsummary = data.Value<string>("film_summary"),
                    Filmratecount = data.Value<string>("rate_count") + " votes",
                    Filmreviewcount = data.Value<string>("review_count"),
                    Filmper = data.Value<string>("percentage") + " %",
                    Filmreview = data.Value<string>("review"),
                    Filmrate = data.Value<string>("rating"),
                    Filmexist = data.Value<string>("exist"),
                    Filmpics = "http://films.example/assets/site/images/movie/" + data.Value<string>("film_pic"),
                    ratevisible = rateVisible,

                };
                movies.Add(data2);
               



                return movies;
            }
            catch (Exception)
            {

                return movies;
            }

        }


        //
        // Events
        //

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        /// <returns>Returns a <see cref="T:System.ComponentModel.PropertyChangedEventHandler" />.</returns>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called to notify about the property changes.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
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
