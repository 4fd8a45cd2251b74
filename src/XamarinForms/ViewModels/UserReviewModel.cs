/*
 * Fetches the user reviews of the film whose id is stored under "filmid" and shows them five at a
 * time. The constructor starts the load without awaiting it. GetUserReviews maps the "review_list"
 * array to UserReviewItem entries, and the UserReviewsItems setter cuts the list to the stored
 * count plus five. That count and the all-shown flag live in Application.Current.Properties under
 * "userreviewcount" and "btnuserreviewloader", so each new assignment continues from where the
 * last one stopped.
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
    public class UserReviewModel : INotifyPropertyChanged
    {

        public List<UserReviewItem> UserReviewsItems
        {
            get { return _userreviewItems; }
            set {

                // Five or more reviews are paged, and "userreviewcount" must already exist in
                // Properties. With 12 reviews and a count of 0, the first assignment shows 5 and
                // the next 10; the third reaches index 12, takes the whole list and sets the count
                // to 12.
                if (value.Count() >= 5)
                {
                    List<UserReviewItem> items = new List<UserReviewItem>();

                    for (int i = 0; i < Convert.ToInt16(Application.Current.Properties["userreviewcount"].ToString()) + 5; i++)
                    {

                        if (i >= value.Count())
                        {
                            // From the first index past the end, the whole incoming list is used
                            // and no further items are added.
                            items = value;
                            Application.Current.Properties["btnuserreviewloader"] = 1;
                        }
                        else
                        {
                            items.Add(value[i]);
                        }



                    }

                    Application.Current.Properties["userreviewcount"] = items.Count();
                    // The flag is 1 when every review is shown and 0 when more remain, as in the
                    // review and ticket lists.
                    Application.Current.Properties["btnuserreviewloader"] = items.Count() == value.Count() ? 1 : 0;


                    _userreviewItems = items;
                }
                else
                {
                    // Fewer than five reviews are shown in full, and the stored count is left as
                    // it was.
                    _userreviewItems = value;
                    Application.Current.Properties["btnuserreviewloader"] = 1;
                }


                OnPropertyChanged("UserReviewsItems");
            }

        }




        List<UserReviewItem> _userreviewItems;
        private string apiUrlForuserreviewsdetails = "http://films.example/app/user_review/";



        //
        // Constructors
        //

        /// <summary>
        /// Initializes a new instance of the <see cref="UserReviewModel" />
        /// class.
        /// </summary>
        public UserReviewModel()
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




            UserReviewsItems = await GetUserReviews();




            return "";
        }

        async Task<List<UserReviewItem>> GetUserReviews()
        {



            string filmid = "";

            // A missing "filmid" leaves the URL ending in ".../user_review/". Otherwise the id is
            // appended directly, as in ".../user_review/12".
            if (Application.Current.Properties.ContainsKey(
              "filmid"))
            {
                filmid = Application.Current.
                Properties["filmid"].
                ToString();
            }




            var http = new HttpClient();



            var sResult = http.GetStringAsync(apiUrlForuserreviewsdetails + filmid);



            List<UserReviewItem> reviews = new List<UserReviewItem>();


            try
            {


                // Result waits for the reply inside the try, so a failed request, a reply that is
                // not a JSON object or a missing "review_list" all end in the catch.
                JObject response = JsonConvert.DeserializeObject<dynamic>(sResult.Result);
                JArray data = response.Value<JArray>("review_list");

                string rateimgs = "";
                foreach (JToken result in data)
                {

                    // Ratings "0" to "5" pick the matching image, so "3" gives "rate3.png". The
                    // comparison is on the raw string, so "3.0" matches none of them.
                    if (result.Value<string>("rating") == "0") {
                        rateimgs = "rate0.png";
                    }
                    else if (result.Value<string>("rating") == "1")
                    {
                        rateimgs = "rate1.png";
                    }
                    else if (result.Value<string>("rating") == "2")
                    {
                        rateimgs = "rate2.png";
                    }
                    else if (result.Value<string>("rating") == "3")
                    {
                        rateimgs = "rate3.png";
                    }
                    else if (result.Value<string>("rating") == "4")
                    {
                        rateimgs = "rate4.png";
                    }
                    else if (result.Value<string>("rating") == "5")
                    {
                        rateimgs = "rate5.png";
                    }
                               

                    // "date" is converted to DateTime, and a value that cannot convert throws, so
                    // the catch returns only the reviews added before it. Profile pictures are
                    // joined to the profile image path.
                    UserReviewItem data2 = new UserReviewItem()
                    {

                        Userreview = result.Value<string>("user_review"),
                        Userrating = result.Value<string>("rating"),
                        Userreviewdate = result.Value<DateTime>("date"),
                        UserPic = "http://films.example/assets/site/images/profile/" + result.Value<string>("pic"),
                        Username = result.Value<string>("name"),
                        Rateimg = rateimgs,


                    };
                    reviews.Add(data2);
                }





                return reviews;
            }
            catch (Exception)
            {

                // Returns the reviews gathered so far. If there are none, the setter shows an
                // empty list and sets the flag to 1.
                return reviews;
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
