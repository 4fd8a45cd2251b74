/*
 * Runs a timed quiz page. The constructor fills questions 1 and 2 from a QuestionModel and starts
 * a 10.1-second timeout. Each of the four option buttons for question 1 posts its option number to
 * a web service and colours the options from the JSON reply. The field tim carries the player's
 * standing between the constructor, the click handlers and the one-shot timers they start: 1 once
 * an option is pressed in time, and 2 once ELIMINATED is shown. About three seconds after a reply,
 * the page switches to the question 3 panel and starts that panel's own timeout, which reads tim
 * again.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace test_sample
{
    public partial class questionaire : BasePage
    {
        // The answer state that the handlers step through; 0 until question 1 is answered.
        int tim;
        /// <summary>
        /// Set once in the constructor from the userid application property, and sent as user_id
        /// with every answer post.
        /// </summary>
        string id;

        /// <summary>
        /// Shape of the answer endpoint's JSON reply. success is compared with the string "1", so
        /// any other value, including a field missing from the reply and left null, takes the
        /// wrong-answer path.
        /// </summary>
        public class jsonResponseClass
        {
            public string success { get; set; }
            public string message { get; set; }
        }

        public class Participants
        {
            public string participants { get; set; }
            public string winners { get; set; }
        }

        /// <summary>
        /// Needs the userid property stored before the page is built. Needs a QuestionModel with at
        /// least two items here and a third once a reply arrives. Question 1 goes into ques1 and
        /// option1 to option4, and question 2 into ques2 and option5 to option8.
        /// </summary>
        public questionaire()
        {
            InitializeComponent();
            // Reads through the dictionary indexer, so the key must already be in
            // Application.Current.Properties when the page is created.
            id = Application.Current.Properties["userid"].ToString();
            XamarinForms.ViewModels.QuestionModel questModel = new XamarinForms.ViewModels.QuestionModel();
            ques1.Text = "1. " + questModel.QuestionItems[0].Question;
            option1.Text = questModel.QuestionItems[0].Option1;
            option2.Text = questModel.QuestionItems[0].Option2;
            option3.Text = questModel.QuestionItems[0].Option3;
            option4.Text = questModel.QuestionItems[0].Option4;
            ques2.Text = "2. " + questModel.QuestionItems[1].Question;
            option5.Text = questModel.QuestionItems[1].Option1;
            option6.Text = questModel.QuestionItems[1].Option2;
            option7.Text = questModel.QuestionItems[1].Option3;
            option8.Text = questModel.QuestionItems[1].Option4;
            // A player who has not answered question 1 within its time is eliminated, as every
            // later page does for its own question.
            Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
            {
                // Only a tim of 0 means no option was pressed within 10.1 seconds. A click moves
                // tim to 1 first, so this check is what lets an answering player stay in.
                if (tim == 0)
                {
                    tim = 2;
                    timer1.IsVisible = false;
                    eliminatedmsg.IsVisible = true;
                    eliminatedmsg.Text = "ELIMINATED";
                }
                // Returning false makes the timer fire once instead of repeating every 10.1
                // seconds.
                return false;
            });
        }

        /// <summary>
        /// Handles option1 for question 1. It locks all four options, posts answer "1", shows the
        /// result and, three seconds later, the question 3 panel. Button_Clicked2 to
        /// Button_Clicked4 repeat these steps for their own option.
        /// </summary>
        async void Button_Clicked1(object sender, EventArgs e)
        {
            // tim 2 means the timeout already fired, so waittime stays hidden. tim 0 is a normal
            // first press, which moves tim to 1. tim 1 only occurs on a retry after a failed post,
            // and then neither branch runs.
            if (tim == 2)
            {
                waittime.IsVisible = false;
            }
            else if (tim == 0)
            {
                tim = 1;
                waittime.IsVisible = true;
            }
            timer1.IsVisible = false;
            // The chosen option keeps this pending colour until the reply turns it green or red.
            // Disabling all four options means one post per attempt.
            option1.BackgroundColor = Color.FromHex("#e6a36a");
			option1.IsEnabled = false;
			option2.IsEnabled = false;
			option3.IsEnabled = false;
			option4.IsEnabled = false;
			// A fresh QuestionModel is built for each press and bound to the page. The ids posted
			// below and the counts shown later come from this instance, not from the constructor's
			// one.
			XamarinForms.ViewModels.QuestionModel questModel = new XamarinForms.ViewModels.QuestionModel();
            this.BindingContext = questModel;
            try
            {
                using (HttpClient client = new HttpClient())
                {
    	            // Form fields for the answer endpoint: the section and question id of item 0,
    	            // the stored user id, and the option number as the string "1".
    	            var values = new[]{
    					new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[0].Section),
    					new KeyValuePair<string, string>("q_id", questModel.QuestionItems[0].Questionid),
    					new KeyValuePair<string, string>("user_id", id),
    	                new KeyValuePair<string, string>("answer", "1")
    	            };
    				var content = new FormUrlEncodedContent(values);
    				HttpResponseMessage response = await client.PostAsync("http://quiz-service.example/app/answer",content);
    				// A non-success HTTP status throws here; the catch below enables the options
    				// again and shows an alert.
    				response.EnsureSuccessStatusCode();

    				string jsonResponse = await response.Content.ReadAsStringAsync();
    	            // A reply such as {"success":"1","message":"..."} fills jsonResponseClass.
    	            // Only a success of exactly "1" counts as right.
    	            jsonResponseClass result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
    	            if (result.success == "1")
    	            {
    	                // On a right answer the chosen option turns green and each option's text
    	                // gets its count appended. For example, an option "Paris" with
    	                // Countoption1 of 12 reads "Paris (12)".
    	                option1.BackgroundColor = Color.FromHex("#31d831");
    					option1.Text = questModel.QuestionItems[0].Option1 + " (" + questModel.QuestionItems[0].Countoption1 + ")" ;
    					option2.Text = questModel.QuestionItems[0].Option2 + " (" + questModel.QuestionItems[0].Countoption2 + ")" ;
    					option3.Text = questModel.QuestionItems[0].Option3 + " (" + questModel.QuestionItems[0].Countoption3 + ")" ;
    					option4.Text = questModel.QuestionItems[0].Option4 + " (" + questModel.QuestionItems[0].Countoption4 + ")" ;
                    }
    	            else
    	            {
    	                // On a wrong answer the chosen option turns red and the option named by
    	                // Answer turns green. Only "2" to "4" are checked because option1 is the
    	                // one just marked red, so any other Answer value leaves no option green.
    	                option1.BackgroundColor = Color.FromHex("#f12424");
    	                if(questModel.QuestionItems[0].Answer.ToString() == "2")
    	                {
    	                    option2.BackgroundColor = Color.FromHex("#31d831");
    	                }
    	                else if (questModel.QuestionItems[0].Answer.ToString() == "3")
    	                {
    	                    option3.BackgroundColor = Color.FromHex("#31d831");
    	                }
    	                else if (questModel.QuestionItems[0].Answer.ToString() == "4")
    	                {
    	                    option4.BackgroundColor = Color.FromHex("#31d831");
    	                }
    	                // tim 2 here means the timeout fired before the press. The player is
    	                // already out, so only the ELIMINATED text is shown, with no alert.
    	                if (tim == 2)
    	                {
    	                    waittime.IsVisible = false;
    	                    eliminatedmsg.Text = "ELIMINATED" ;
    	                    eliminatedmsg.IsVisible = true;
						
    	                }
    	                else
    	                {
    						// Shows the server's message first. No on the alert opens home as a
    						// modal page, while Yes stays here. The push is not awaited, so the
    						// method goes on to start the timers below either way.
    						eliminatedmsg.Text = result.message;
    	                    eliminatedmsg.IsVisible = true;
    	                    if (!await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
    	                    {
    	                          Navigation.PushModalAsync(new NavigationPage(new home { Title = "Galvilin" }));
    						}
    	                    // Started only after the alert closes. One second later tim becomes 2,
    	                    // so when the three-second timer below fires, the question 3 panel
    	                    // opens with knockout1 and ELIMINATED already showing.
    	                    Device.StartTimer(TimeSpan.FromSeconds(1), () =>
    	                    {
    	                        tim = 2;
    	                        eliminatedmsg.Text = "ELIMINATED";
    	                        return false;
    	                    });
                        }
                    }
                    // Runs for right and wrong answers alike, three seconds after the reply is
                    // handled, and reads QuestionItems[2] for question 3.
                    Device.StartTimer(TimeSpan.FromSeconds(3), () =>

                    {
                        ques3.Text = "3. "+questModel.QuestionItems[2].Question;
                        option9.Text = questModel.QuestionItems[2].Option1 ;
                        option10.Text = questModel.QuestionItems[2].Option2 ;
                        option11.Text = questModel.QuestionItems[2].Option3 ;
                        option12.Text = questModel.QuestionItems[2].Option4 ;
    					// Hides the intro and question 1 panels and shows que_page2, which holds
    					// question 3 in ques3 and option9 to option12.
    					intro_page.IsVisible = false;
                        que_page1.IsVisible = false;
                        que_page2.IsVisible = true;
                        // A player already at tim 2, whether from the first timeout or from the
                        // wrong-answer timer, sees the knockout state as soon as the panel
                        // appears.
                        if (tim == 2)
                        {
                            timer2.IsVisible = false;
                            waittime1.IsVisible = false;
                            knockout1.IsVisible = true;
                            eliminatedmsg1.IsVisible = true;
                            eliminatedmsg1.Text = "ELIMINATED";

                        }
                        // Timeout for the new panel, which acts only on a player still at tim 1
                        // after 10.1 seconds. Trace: a right answer leaves tim at 1, so unless tim
                        // moves off 1 within that time, the player is knocked out here. A player
                        // at 2 already shows the knockout and is left alone.
                        Device.StartTimer(TimeSpan.FromSeconds(10.1), () => 
                        {
                            if (tim == 1)
                            {
                                tim = 2;
                                timer2.IsVisible = false;
                                waittime1.IsVisible = false;
                                knockout1.IsVisible = true;
                                eliminatedmsg1.IsVisible = true;
                                eliminatedmsg1.Text = "ELIMINATED";
                            }
                            return false;
                        });
                        return false;
                    });
                }
            }
            catch (HttpRequestException)
            {
                // Reached on a connection failure or on a non-success status from
                // EnsureSuccessStatusCode. tim stays where the press put it, so after a first
                // press it is 1 and the constructor's timeout, which checks for 0, no longer
                // eliminates. The pending colour also stays on the chosen option.
                option1.IsEnabled = option2.IsEnabled = option3.IsEnabled = option4.IsEnabled = true;
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }
        }
		/// <summary>
		/// Returning true consumes every back press, so the page never pops itself. Only while
		/// last_page is visible does a press set vid to "0" and open home as a modal page.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
			if (last_page.IsVisible == true)
			{
				
				Application.Current.Properties["vid"] = "0";
				Navigation.PushModalAsync(new NavigationPage(new home { Title = "Galvilin" }));
			}
			return true;
		}
        /// <summary>
        /// Option2 version of Button_Clicked1. It posts answer "2", and on a wrong reply it looks
        /// for the correct option among 1, 3 and 4.
        /// </summary>
        async void Button_Clicked2(object sender, EventArgs e)
        {
            if (tim==2)
            {
                waittime.IsVisible = false;
            }
            else if(tim==0)
            {
                tim=1;
                waittime.IsVisible =true;
            }
			timer1.IsVisible = false;
            // The pending colour goes on option2, but all four options are still disabled
            // together.
            option2.BackgroundColor = Color.FromHex("#e6a36a");
			option1.IsEnabled = false;
			option2.IsEnabled = false;
			option3.IsEnabled = false;
			option4.IsEnabled = false;
			XamarinForms.ViewModels.QuestionModel questModel = new XamarinForms.ViewModels.QuestionModel();
			this.BindingContext = questModel;
			try
			{
				using (HttpClient client = new HttpClient())
				{
					var values = new[]{
						new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[0].Section),
						new KeyValuePair<string, string>("q_id", questModel.QuestionItems[0].Questionid),
						new KeyValuePair<string, string>("user_id", id),
		                new KeyValuePair<string, string>("answer", "2")
		            };
					var content = new FormUrlEncodedContent(values);
					HttpResponseMessage response = await client.PostAsync("http://quiz-service.example/app/answer", content);
					response.EnsureSuccessStatusCode();

					string jsonResponse = await response.Content.ReadAsStringAsync();
					jsonResponseClass result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
					// A right answer turns option2 green and appends every option's count, as each
					// handler does.
					if (result.success == "1")
					{
						option2.BackgroundColor = Color.FromHex("#31d831");
						option1.Text = questModel.QuestionItems[0].Option1 + " (" + questModel.QuestionItems[0].Countoption1 + ")";
						option2.Text = questModel.QuestionItems[0].Option2 + " (" + questModel.QuestionItems[0].Countoption2 + ")";
						option3.Text = questModel.QuestionItems[0].Option3 + " (" + questModel.QuestionItems[0].Countoption3 + ")";
						option4.Text = questModel.QuestionItems[0].Option4 + " (" + questModel.QuestionItems[0].Countoption4 + ")";
					}
					else
					{
						option2.BackgroundColor = Color.FromHex("#f12424");
		                // "2" is not tested because option2 is the one just marked red.
		                if(questModel.QuestionItems[0].Answer.ToString() == "1")
		                {
		                    option1.BackgroundColor = Color.FromHex("#31d831");
		                }
		                else if (questModel.QuestionItems[0].Answer.ToString() == "3")
		                {
		                    option3.BackgroundColor = Color.FromHex("#31d831");
		                }
		                else if (questModel.QuestionItems[0].Answer.ToString() == "4")
		                {
		                    option4.BackgroundColor = Color.FromHex("#31d831");
		                }
		                // As in Button_Clicked1, a player who already timed out gets only the
		                // ELIMINATED text. Anyone else gets the server message, the continue
		                // prompt and a one-second timer that sets tim to 2.
		                if (tim == 2)
		                {
		                    waittime.IsVisible = false;
		                    eliminatedmsg.Text = "ELIMINATED" ;
		                    eliminatedmsg.IsVisible = true;
						
		                }
		                else
		                {
		                        eliminatedmsg.Text = result.message;
		                        eliminatedmsg.IsVisible = true;
		                        if (!await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
		                        {
		                            Navigation.PushModalAsync(new NavigationPage(new home { Title = "Galvilin" }));

		                        }
		                        Device.StartTimer(TimeSpan.FromSeconds(1), () =>
		                        {
		                            tim = 2;
		                            eliminatedmsg.Text = "ELIMINATED";
		                            return false;
		                        });
	                    }
	                }
	                // The same switch to the question 3 panel and its 10.1-second timeout, so any
	                // change to that flow has to be made in all four handlers.
	                Device.StartTimer(TimeSpan.FromSeconds(3), () =>

	                {
	                    ques3.Text = "3. " + questModel.QuestionItems[2].Question;
	                    option9.Text = questModel.QuestionItems[2].Option1;
	                    option10.Text = questModel.QuestionItems[2].Option2;
	                    option11.Text = questModel.QuestionItems[2].Option3;
	                    option12.Text = questModel.QuestionItems[2].Option4;
	                    intro_page.IsVisible = false;
	                    que_page1.IsVisible = false;
	                    que_page2.IsVisible = true;
	                    if (tim == 2)
	                    {
	                        timer2.IsVisible = false;
	                        waittime1.IsVisible = false;
	                        knockout1.IsVisible = true;
	                        eliminatedmsg1.IsVisible = true;
	                        eliminatedmsg1.Text = "ELIMINATED";

	                    }
	                    Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
	                    {
	                        if (tim == 1)
	                        {
	                            tim = 2;
	                            timer2.IsVisible = false;
	                            waittime1.IsVisible = false;
	                            knockout1.IsVisible = true;
	                            eliminatedmsg1.IsVisible = true;
	                            eliminatedmsg1.Text = "ELIMINATED";
	                        }
	                        return false;
	                    });
	                    return false;
	                }); 
	            }
			}
			catch (HttpRequestException)
			{
				// Same retry path: the options are enabled again and tim keeps the value this
				// press gave it.
				option1.IsEnabled = option2.IsEnabled = option3.IsEnabled = option4.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
			}
        }
        /// <summary>
        /// Option3 version of Button_Clicked1. It posts answer "3", and on a wrong reply it tests
        /// for the correct option as "2", then "1", then "4".
        /// </summary>
        async void Button_Clicked3(object sender, EventArgs e)
        {
            if (tim == 2)
            {
                waittime.IsVisible = false;
            }
            else if(tim==0)
            {
                tim=1;
                waittime.IsVisible =true;
            }
            timer1.IsVisible = false;
            // Only option3 gets the pending colour, and all four options are locked.
            option3.BackgroundColor = Color.FromHex("#e6a36a");
			option1.IsEnabled = false;
			option2.IsEnabled = false;
			option3.IsEnabled = false;
			option4.IsEnabled = false;
			XamarinForms.ViewModels.QuestionModel questModel = new XamarinForms.ViewModels.QuestionModel();
			this.BindingContext = questModel;
			try
			{
				using (HttpClient client = new HttpClient())
				{
					var values = new[]{
						new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[0].Section),
						new KeyValuePair<string, string>("q_id", questModel.QuestionItems[0].Questionid),
						new KeyValuePair<string, string>("user_id", id),
		                new KeyValuePair<string, string>("answer", "3")
		            };
					var content = new FormUrlEncodedContent(values);
					HttpResponseMessage response = await client.PostAsync("http://quiz-service.example/app/answer",content);
					response.EnsureSuccessStatusCode();

					string jsonResponse = await response.Content.ReadAsStringAsync();
					jsonResponseClass result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
					// A right answer turns option3 green and appends the counts of all four
					// options.
					if (result.success == "1")
					{
						option3.BackgroundColor = Color.FromHex("#31d831");
						option1.Text = questModel.QuestionItems[0].Option1 + " (" + questModel.QuestionItems[0].Countoption1 + ")";
						option2.Text = questModel.QuestionItems[0].Option2 + " (" + questModel.QuestionItems[0].Countoption2 + ")";
						option3.Text = questModel.QuestionItems[0].Option3 + " (" + questModel.QuestionItems[0].Countoption3 + ")";
						option4.Text = questModel.QuestionItems[0].Option4 + " (" + questModel.QuestionItems[0].Countoption4 + ")";
					}
					else
					{
						option3.BackgroundColor = Color.FromHex("#f12424");
		                // "3" is left out because option3 is the one just marked red.
		                if(questModel.QuestionItems[0].Answer.ToString() == "2")
		                {
		                    option2.BackgroundColor = Color.FromHex("#31d831");
		                }
		                else if (questModel.QuestionItems[0].Answer.ToString() == "1")
		                {
		                    option1.BackgroundColor = Color.FromHex("#31d831");
		                }
		                else if (questModel.QuestionItems[0].Answer.ToString() == "4")
		                {
		                    option4.BackgroundColor = Color.FromHex("#31d831");
		                }
		                // An already timed-out player sees only ELIMINATED. Otherwise the alert
		                // runs and tim reaches 2 one second after it closes.
		                if (tim == 2)
		                {
		                    waittime.IsVisible = false;
		                    eliminatedmsg.Text = "ELIMINATED" ;
		                    eliminatedmsg.IsVisible = true;
						
		                }
		                else
		                {
		                    eliminatedmsg.Text = result.message;
		                    eliminatedmsg.IsVisible = true;
		                    if (!await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
		                    {
		                        Navigation.PushModalAsync(new NavigationPage(new home { Title = "Galvilin" }));

		                    }
		                    Device.StartTimer(TimeSpan.FromSeconds(1), () =>
		                    {
		                        tim = 2;
		                        eliminatedmsg.Text = "ELIMINATED";
		                        return false;
		                    });
	                    }
	                }
	                // Three seconds on, question 3 is loaded and its panel's timeout starts, as in
	                // the other handlers.
	                Device.StartTimer(TimeSpan.FromSeconds(3), () =>

	                {
	                    ques3.Text = "3. " + questModel.QuestionItems[2].Question;
	                    option9.Text = questModel.QuestionItems[2].Option1;
	                    option10.Text = questModel.QuestionItems[2].Option2;
	                    option11.Text = questModel.QuestionItems[2].Option3;
	                    option12.Text = questModel.QuestionItems[2].Option4;
	                    intro_page.IsVisible = false;
	                    que_page1.IsVisible = false;
	                    que_page2.IsVisible = true;
	                    if (tim == 2)
	                    {
	                        timer2.IsVisible = false;
	                        waittime1.IsVisible = false;
	                        knockout1.IsVisible = true;
	                        eliminatedmsg1.IsVisible = true;
	                        eliminatedmsg1.Text = "ELIMINATED";

	                    }
	                    Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
	                    {
	                        if (tim == 1)
	                        {
	                            tim = 2;
	                            timer2.IsVisible = false;
	                            waittime1.IsVisible = false;
	                            knockout1.IsVisible = true;
	                            eliminatedmsg1.IsVisible = true;
	                            eliminatedmsg1.Text = "ELIMINATED";
	                        }
	                        return false;
	                    });
	                    return false;
	                });
	            }
			}
			catch (HttpRequestException)
			{
				// A failed post lets the player press again, with tim unchanged.
				option1.IsEnabled = option2.IsEnabled = option3.IsEnabled = option4.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
			}
        }
        /// <summary>
        /// Option4 version of Button_Clicked1. It posts answer "4", and on a wrong reply it tests
        /// for the correct option as "2", then "3", then "1".
        /// </summary>
        async void Button_Clicked4(object sender, EventArgs e)
        {
            if (tim == 2)
            {
                waittime.IsVisible = false;
            }
            else if(tim==0)
            {
                tim=1;
                waittime.IsVisible =true;
            }
            timer1.IsVisible = false;
            // Pending colour on option4, with every option disabled until the reply or a failure.
            option4.BackgroundColor = Color.FromHex("#e6a36a");
			option1.IsEnabled = false;
			option2.IsEnabled = false;
			option3.IsEnabled = false;
			option4.IsEnabled = false;
			XamarinForms.ViewModels.QuestionModel questModel = new XamarinForms.ViewModels.QuestionModel();
			this.BindingContext = questModel;
			try
			{
				using (HttpClient client = new HttpClient())
				{
					var values = new[]{
						new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[0].Section),
						new KeyValuePair<string, string>("q_id", questModel.QuestionItems[0].Questionid),
						new KeyValuePair<string, string>("user_id", id),
		                new KeyValuePair<string, string>("answer", "4")
		            };
					var content = new FormUrlEncodedContent(values);
					HttpResponseMessage response = await client.PostAsync("http://quiz-service.example/app/answer", content);
					response.EnsureSuccessStatusCode();

					string jsonResponse = await response.Content.ReadAsStringAsync();
					jsonResponseClass result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
					// A right answer turns option4 green and adds the count after each option's
					// text.
					if (result.success == "1")
					{
						option4.BackgroundColor = Color.FromHex("#31d831");
						option1.Text = questModel.QuestionItems[0].Option1 + " (" + questModel.QuestionItems[0].Countoption1 + ")";
						option2.Text = questModel.QuestionItems[0].Option2 + " (" + questModel.QuestionItems[0].Countoption2 + ")";
						option3.Text = questModel.QuestionItems[0].Option3 + " (" + questModel.QuestionItems[0].Countoption3 + ")";
						option4.Text = questModel.QuestionItems[0].Option4 + " (" + questModel.QuestionItems[0].Countoption4 + ")";
					}
					else
					{
						option4.BackgroundColor = Color.FromHex("#f12424");
		                // "4" is not tested because option4 is the one just marked red.
		                if(questModel.QuestionItems[0].Answer.ToString() == "2")
		                {
		                    option2.BackgroundColor = Color.FromHex("#31d831");
		                }
		                else if (questModel.QuestionItems[0].Answer.ToString() == "3")
		                {
		                    option3.BackgroundColor = Color.FromHex("#31d831");
		                }
		                else if (questModel.QuestionItems[0].Answer.ToString() == "1")
		                {
		                    option1.BackgroundColor = Color.FromHex("#31d831");
		                }
		                // Same split: a player at tim 2 sees only ELIMINATED, and otherwise the
		                // prompt and the one-second timer follow.
		                if (tim == 2)
		                {
		                    waittime.IsVisible = false;
		                    eliminatedmsg.Text = "ELIMINATED" ;
		                    eliminatedmsg.IsVisible = true;
						
		                }
		                else
		                {
		                    eliminatedmsg.Text = result.message;
		                    eliminatedmsg.IsVisible = true;
		                    if (!await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
		                    {
		                        Navigation.PushModalAsync(new NavigationPage(new home { Title = "Galvilin" }));

		                    }
		                    Device.StartTimer(TimeSpan.FromSeconds(1), () =>
		                    {
		                        tim = 2;
		                        eliminatedmsg.Text = "ELIMINATED";
		                        return false;
		                    });
	                    }
	                }
	                // The question 3 panel appears three seconds after the reply, with knockout
	                // shown at once if tim is already 2.
	                Device.StartTimer(TimeSpan.FromSeconds(3), () =>

	                {
	                    ques3.Text = "3. " + questModel.QuestionItems[2].Question;
	                    option9.Text = questModel.QuestionItems[2].Option1;
	                    option10.Text = questModel.QuestionItems[2].Option2;
	                    option11.Text = questModel.QuestionItems[2].Option3;
	                    option12.Text = questModel.QuestionItems[2].Option4;
	                    intro_page.IsVisible = false;
	                    que_page1.IsVisible = false;
	                    que_page2.IsVisible = true;
	                    if (tim == 2)
	                    {
	                        timer2.IsVisible = false;
	                        waittime1.IsVisible = false;
	                        knockout1.IsVisible = true;
	                        eliminatedmsg1.IsVisible = true;
	                        eliminatedmsg1.Text = "ELIMINATED";

	                    }
	                    // Eliminates a player still at tim 1 once 10.1 seconds have passed on the
	                    // new panel.
	                    Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
	                    {
	                        if (tim == 1)
	                        {
	                            tim = 2;
	                            timer2.IsVisible = false;
	                            waittime1.IsVisible = false;
	                            knockout1.IsVisible = true;
	                            eliminatedmsg1.IsVisible = true;
	                            eliminatedmsg1.Text = "ELIMINATED";
	                        }
	                        return false;
	                    });
	                    return false;
	                });
	            }
			}
			catch (HttpRequestException)
			{
				// Connection or status failure: the options are enabled again for another try, and
				// tim and the pending colour stay as they were.
				option1.IsEnabled = option2.IsEnabled = option3.IsEnabled = option4.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
			}
        }
    }
}
