/*
 * Fetches the review list and shows it a page at a time, each new list revealing two more entries
 * than the count stored from the previous assignment. The constructor starts the load without
 * awaiting it. GetMovies maps the "reviews" array to MoviessItem entries, and the ReviewsItems
 * setter trims that list. The shown count and a flag telling whether everything is shown are kept
 * in Application.Current.Properties under "reviewcount" and "btnreviewloader", so they outlast
 * this instance and are shared with anything else that reads those keys.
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
using System.Linq;

namespace XamarinForms.ViewModels
{
    public class ReviewModel : INotifyPropertyChanged
    {

        public List<MoviessItem> ReviewsItems
        {
            get { return _reviewItems; }
            set {
                // Lists of two or more are cut to the stored count plus two, and "reviewcount"
                // must already be in Properties or the indexer throws here. With 5 items, a count
                // of 0 shows 2, then 4; the next assignment reaches index 5, takes the whole list
                // and sets the flag to 1.
                if (value.Count() >= 2) {
                    List<MoviessItem> items = new List<MoviessItem>();

                    for (int i = 0; i < Convert.ToInt16(Application.Current.Properties["reviewcount"].ToString()) + 2; i++)
                    {

                        // Once the index passes the end, the whole incoming list replaces the
                        // partial copy, and later iterations only repeat that step.
                        if (i >= value.Count())
                        {
                            items = value;
                            Application.Current.Properties["btnreviewloader"] = 1;
                        }
                        else {
                            items.Add(value[i]);
                        }
                       


                    }

                    Application.Current.Properties["reviewcount"] = items.Count();

                    // If the new count equals the full length, nothing remains and the flag
                    // becomes 1; otherwise it becomes 0.
                    if (Convert.ToInt16(Application.Current.Properties["reviewcount"].ToString()) == value.Count()) {
                        Application.Current.Properties["btnreviewloader"] = 1;
                    }
                    else {
                        Application.Current.Properties["btnreviewloader"] = 0;
                    }

                    _reviewItems = items;
                }
                else {
                    // Fewer than two items are shown in full, and "reviewcount" is left unchanged.
                    _reviewItems = value;
                    Application.Current.Properties["btnreviewloader"] = 1;
                }
                

                OnPropertyChanged("ReviewsItems");
            }

        }



        List<MoviessItem> _reviewItems;
        private string apiUrlForreviews = "http://films.example/app/review_list/";



        //
        // Constructors
        //

        /// <summary>
        /// Initializes a new instance of the <see cref="ReviewModel" />
        /// class.
        /// </summary>
        public ReviewModel()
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




            ReviewsItems = await GetMovies();




            return "";
        }

        async Task<List<MoviessItem>> GetMovies()
        {







            var http = new HttpClient();



            var sResult = http.GetStringAsync(apiUrlForreviews);



            List<MoviessItem> movies = new List<MoviessItem>();


            try
            {


                // The request is awaited here inside the try, so a failed request ends in the catch.
                // An empty result then goes through the setter's short-list branch.
                JObject response = JsonConvert.DeserializeObject<dynamic>(await sResult);
                JArray data = response.Value<JArray>("reviews");
                
                string existSt = "";

                // Each review sets existSt afresh. An "exist" of "1" gives ratevisible "true", and
                // any other value, including a missing one, gives "false".
                foreach (JToken result in data)
                {
                    if (result.Value<string>("exist") == "1")
                    {
                        existSt = "true";
                    }
                    else
                    {
                        existSt = "false";
                    }

                    // Suffixes are added to the raw strings for display: "rate_count" "40" becomes
                    // "40 votes" and "review_count" "3" becomes "3 reviews". The film name gets a
                    // trailing space.
                    MoviessItem data2 = new MoviessItem()
                    {

                        FilmId = result.Value<string>("ft_id"),
                        Filmnames = result.Value<string>("film_name") + " ",
                        Filmratecount = result.Value<string>("rate_count") + " votes",
                        Filmexist = result.Value<string>("exist"),
                        Filmreviewcount = result.Value<string>("review_count") + " reviews",
                        Filmper = result.Value<string>("percentage") + " %",
                        Filmpics = "http://films.example/assets/site/images/movie/" + result.Value<string>("film_pic"),
                        StarRating = result.Value<string>("star_rating"),
                        ratevisible = existSt,


                    };
                    movies.Add(data2);
                }



                return movies;
            }
            catch (Exception)
            {

                // Returns whatever was added before the failure, which may be a partial list or an
                // empty one.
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
