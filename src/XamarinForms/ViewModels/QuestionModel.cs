/*
 * Loads the open quiz for the user stored under "userid": the questions, each option's vote count,
 * and whether this user may still answer. Getdetails waits for the JSON reply and maps each
 * element of its questions array to a questItem, keeping every field as text. It reads the numeric
 * exist flag and then assigns QuestionItems before ActiveItems, so bound views are notified in
 * that order. Nothing here is paged.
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
    /// View model for the open quiz: its ten questions with the votes so far, and whether this
    /// user may still take part (ActiveItems always holds one item).
    /// </summary>
    public class QuestionModel : INotifyPropertyChanged
    {
        public List<questItem> QuestionItems
        {
            get { return _questionItems; }
            set
            {
                _questionItems = value;
                OnPropertyChanged("QuestionItems");
            }
        }

        public List<activeItem> ActiveItems
        {
            get { return _activeItems; }
            set
            {
                _activeItems = value;
                OnPropertyChanged("ActiveItems");
            }
        }

        List<questItem> _questionItems;
        List<activeItem> _activeItems;
        private string apiUrlForquestions = "http://api.quizgame.example/app/questions/";

        public QuestionModel()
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
            var sResult = http.GetStringAsync(apiUrlForquestions + userid);

            List<questItem> items = new List<questItem>();
            // A fresh activeItem is published even when the request fails, so ActiveItems holds a
            // one-item list once loading ends.
            activeItem active = new activeItem();
            try
            {
                // A reply that is not a JSON object, or one without a questions array, fails
                // before any question is read.
                JObject response = JsonConvert.DeserializeObject<dynamic>(sResult.Result);
                JArray data = response.Value<JArray>("questions");
                foreach (JToken result in data)
                {
                    items.Add(new questItem()
                    {
                        Questionid = result.Value<string>("q_id"),
                        Section = result.Value<string>("sec_id"),
                        Question = result.Value<string>("question"),
                        Option1 = result.Value<string>("option1"),
                        Option2 = result.Value<string>("option2"),
                        Option3 = result.Value<string>("option3"),
                        Option4 = result.Value<string>("option4"),
                        Answer = result.Value<string>("answer"),
                        Countoption1 = result.Value<string>("count1"),
                        Countoption2 = result.Value<string>("count2"),
                        Countoption3 = result.Value<string>("count3"),
                        Countoption4 = result.Value<string>("count4"),
                        Status = result.Value<string>("status"),
                        Caption = result.Value<string>("caption"),
                        PubDate = result.Value<string>("p_date"),
                        CreatedDate = result.Value<string>("c_date"),
                    });
                }
                active.Exist = response.Value<int>("exist");
                // The quiz may be taken only when exist is 0 and exactly ten questions came back:
                // exist 0 with 10 questions gives visible true, while exist 1, or 9 questions,
                // gives false.
                active.visible = active.Exist == 0 && items.Count == 10;
            }
            catch (Exception)
            {
                // Any failure, including one partway through the questions, hides the quiz;
                // questions read before the failure are still published.
                active.visible = false;
            }

            QuestionItems = items;
            ActiveItems = new List<activeItem> { active };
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
