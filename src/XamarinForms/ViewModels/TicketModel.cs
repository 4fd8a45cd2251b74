/*
 * Loads the films for the ticket screen and the list of districts, and exposes both for binding.
 * The constructor starts InitDataAsync without awaiting it. Getdetails first reads the district
 * names, then awaits GetMovies and assigns MoviesItems, then awaits Getdistricts and assigns
 * DistrictItems, so each request begins only after the previous step ends. MoviesItems reveals
 * films two at a time, keeping the shown count in "moviescount" and the all-shown flag in
 * "btnloader" in Application.Current.Properties. GetMovies also turns each film's "status" and
 * "exist" values into four visibility strings for the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Net.Http;

using XamarinForms.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
namespace XamarinForms.ViewModels
{
    public class TicketModel : INotifyPropertyChanged
    {

        public List<MovieItem> MoviesItems
        {
            get { return _movieItems; }
            set {


                // Paging works as in the review list. With 6 films and a stored "moviescount" of
                // 2, the loop runs for indexes 0 to 3, four films are shown, "moviescount" becomes
                // 4 and "btnloader" becomes 0. "moviescount" must already exist in Properties.
                if (value.Count() >= 2) {
                    List<MovieItem> items = new List<MovieItem>();

                    for (int i = 0; i < Convert.ToInt16(Application.Current.Properties["moviescount"].ToString()) + 2; i++)
                    {

                        if (i >= value.Count())
                        {
                            // Reaching the end of the incoming list means all films fit, so the
                            // full list is used and the flag is set.
                            items = value;
                            Application.Current.Properties["btnloader"] = 1;
                        }
                        else
                        {
                            items.Add(value[i]);
                        }



                    }

                    Application.Current.Properties["moviescount"] = items.Count();

                    // Equal counts mean a further assignment has nothing left to add, so the flag
                    // becomes 1; otherwise it becomes 0.
                    if (Convert.ToInt16(Application.Current.Properties["moviescount"].ToString()) == value.Count())
                    {
                        Application.Current.Properties["btnloader"] = 1;
                    }
                    else {
                        Application.Current.Properties["btnloader"] = 0;
                    }

                    _movieItems = items;
                }
                else {
                    // Fewer than two films are shown as they are, and "moviescount" is left
                    // unchanged.
                    _movieItems = value;
                    Application.Current.Properties["btnloader"] = 1;
                }
               





                OnPropertyChanged("MoviesItems");
            }

        }

        /// <summary>
        /// Each assignment replaces the district list whole, with no paging, and notifies bindings.
        /// </summary>
        public List<DistrictItem> DistrictItems
        {
            get { return _districtItems; }
            set {

                _districtItems = value;


                OnPropertyChanged("DistrictItems");
            }

        }


        List<MovieItem> _movieItems;

        List<DistrictItem> _districtItems;
        private string apiUrlFormovies = "http://films.example/app/ticket/";
        private string apiUrlFordistrict = "http://films.example/app/district";



        //
        // Constructors
        //

        /// <summary>
        /// Initializes a new instance of the <see cref="TicketModel" />
        /// class.
        /// </summary>
        public TicketModel()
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


        /// <summary>
        /// A failed district request, or a reply without "district", leaves the names gathered
        /// here empty; they are only the method's return value.
        /// </summary>
        async Task<List<string>> Getdetails()
        {



            var http = new HttpClient();



            var sResult = http.GetStringAsync(apiUrlFordistrict);

            List<string> districts = new List<string>();

            try
            {
                // Result waits for the district reply inside the try, so a network or parse error
                // lands in the empty catch and the method goes on to load films.
                JObject response = JsonConvert.DeserializeObject<dynamic>(sResult.Result);
           
                foreach (JToken result in response.Value<JArray>("district"))
                {

                    districts.Add(result.Value<string>("d_name"));
                }
            }
            catch (Exception)
            {
            }



            // Films are loaded and assigned before districts. Each await completes before the next
            // request is made, so the film list can appear before the districts arrive.
            MoviesItems = await GetMovies();

            DistrictItems = await Getdistricts();
            return districts;
        }

        /// <summary>
        /// The district list is requested again here. Like the step above, a failure ends in the
        /// catch, and the districts read before it are returned.
        /// </summary>
        async Task<List<DistrictItem>> Getdistricts()
        {


            var http = new HttpClient();



            var sResult = http.GetStringAsync(apiUrlFordistrict);

            List<DistrictItem> districts = new List<DistrictItem>();
            try
            {
                JObject response = JsonConvert.DeserializeObject<dynamic>(sResult.Result);
                JArray data2 = response.Value<JArray>("district");


            

                foreach (JToken result in data2)
                {

                    // Each entry's "d_id" and "d_name" become the id and the display name, and
                    // missing fields are left null.
                    DistrictItem data3 = new DistrictItem()
                    {
                        DistrictId = result.Value<string>("d_id"),
                        District = result.Value<string>("d_name"),
                    };
                    districts.Add(data3);
                }
            }
            catch (Exception)
            {
            }

            return districts;
        }


        async Task<List<MovieItem>> GetMovies()
        {


            string userid = "";

            // Without a stored "userid" the request goes to ".../ticket/" with nothing appended.
            // With "7" it goes to ".../ticket/7", with no separator added.
            if (Application.Current.Properties.ContainsKey(
                "userid"))
            {
                userid = Application.Current.
                Properties["userid"].
                ToString();
            }






            var http = new HttpClient();



            var sResult = http.GetStringAsync(apiUrlFormovies + userid);



            List<MovieItem> movies = new List<MovieItem>();


            try
            {
                // A reply without a "films" array makes data null, and the foreach then throws
                // into the catch, which shows the alert.
                JObject response = JsonConvert.DeserializeObject<dynamic>(sResult.Result);
                JArray data = response.Value<JArray>("films");

                string visibility = "";
                string enableVisibility = "";
                string statusVisible = "";
                string labelVisible = "";

                foreach (JToken result in data)
                {

                   
                    // A "status" of "1" takes precedence over "exist", and such a film shows only
                    // the status and the label. Otherwise an "exist" of "0" shows only the button,
                    // and any other "exist" shows the main view and the label. For example, status
                    // "0" with exist "1" gives visible "true", labelVisible "true", visiblebtn
                    // "false" and statVisible "false".
                    if (result.Value<string>("status") == "1")
                    {
                        visibility = "false";
                        enableVisibility = "false";
                        statusVisible = "true";
                        labelVisible = "true";
                    }
                    else if(result.Value<string>("exist") == "0")
                    {
                        visibility = "false";
                        enableVisibility = "true";
                        statusVisible = "false";
                        labelVisible = "false";
                    }
                    else
                    {
                        visibility = "true";
                        labelVisible = "true";
                        enableVisibility = "false";
                        statusVisible = "false";
                    }



                    // Value<DateTime> on "fr_date" throws if the value cannot convert. The catch
                    // then shows an alert and returns the films added before this one.
                    MovieItem data2 = new MovieItem()
                    {
                        Filmid = result.Value<string>("ft_id"),
                        Filmname = result.Value<string>("ft_name"),
                        Filmpic = "http://films.example/assets/site/images/movie/" + result.Value<string>("f_pic"),
                        Releasedate = result.Value<DateTime>("fr_date"),
                        Exist = result.Value<string>("exist"),
                        Status = result.Value<string>("status"),

                        visible = visibility,
                        visiblebtn = enableVisibility,
                        statVisible = statusVisible,
                        labelVisible = labelVisible,
                    };
                    movies.Add(data2);
                }

                return movies;
            }
            catch (Exception)
            {
                // BeginInvokeOnMainThread queues the alert on the UI thread and returns at once,
                // so the films read before the failure are returned without waiting for the user
                // to close the alert.
                Device.BeginInvokeOnMainThread(async () => await Application.Current.MainPage.DisplayAlert("Alert", "Could not reach the server, try again", "OK"));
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
