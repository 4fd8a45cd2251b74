/*
 * Handles the four answer buttons of the seventh quiz question. Each handler locks the options,
 * posts the chosen option number with the section, question and user ids, colors the options from
 * the JSON reply, and after three seconds fills and shows the panel that carries question 9. The
 * four handlers differ only in which option they mark and which number, "1" to "4", they send.
 * They share the page field tim, whose value decides whether the wait label, elimination text and
 * knockout view appear; a click moves it from 11 to 13, and a wrong answer sets it to 14 one
 * second after the alert closes. Each click builds a fresh QuestionModel and reads its
 * QuestionItems at index 6 for this question and index 8 for the next.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamarinForms.ViewModels;
using ImageCircle.Forms.Plugin.Abstractions;

namespace test_sample
{
    public partial class questionaire : BasePage
    {

		 /// <summary>
		 /// Answer handler for the first option, which sends "1". It indexes QuestionItems at 6 and
		 /// 8, so the model must hold at least nine items. Otherwise the indexer throws before or
		 /// after the request.
		 /// </summary>
		 async void Button_Clicked25(object sender, EventArgs e)
		 {
            // Only tim equal to 11 is moved, to 13, and the wait label is shown. The even values 2
            // through 12 just hide the label and keep tim. Any other value changes neither. The
            // wrong-answer branch and the 10.1-second check below both rely on the 13 set here.
            if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12)
            { 
                  waittime6.IsVisible = false;
            }
              else  if (tim == 11)
              {   tim = 13;
                  waittime6.IsVisible = true;
                  
              }    
			// Hides the countdown and disables all four options before the request, so a second
			// tap cannot post another answer while this one is pending. The clicked option takes
			// the pending color until the reply recolors it.
			timer7.IsVisible=false;
            option25.BackgroundColor = Color.FromHex("#e6a36a");
            option25.IsEnabled = false;
            option26.IsEnabled = false;
            option27.IsEnabled = false;
            option28.IsEnabled = false;
            
            // A new model becomes the page's binding context. This one instance supplies the
            // posted ids, the counts shown after a correct answer, and the next question read
            // inside the delayed callback.
            var questModel = new QuestionModel();

            BindingContext = questModel;

	try
	{
		using (var client = new HttpClient())
		{
			// Form body of four fields. The answer is the option's position as a string, here "1";
			// the user id comes from the page field id.
			var content = new FormUrlEncodedContent(new[] 
			{
				new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[6].Section),
				new KeyValuePair<string, string>("q_id", questModel.QuestionItems[6].Questionid),
				new KeyValuePair<string, string>("user_id", id),
				new KeyValuePair<string, string>("answer", "1")
			});
			
			var response = await client.PostAsync("http://quizserver.example/app/answer", content);
			// Throws HttpRequestException for a non-success status, so a server error reaches the
			// same catch as a failed connection.
			response.EnsureSuccessStatusCode();
			string jsonResponse = await response.Content.ReadAsStringAsync();
			var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
			// Only a success value equal to the string "1" counts as correct. Every other value
			// takes the wrong-answer branch.
			if (result.success == "1")
			{

	                    // On a correct answer only the clicked option is recolored, and every
	                    // label gets its count in parentheses. For example, Option1 "Red" with
	                    // Countoption1 12 becomes "Red (12)". The counts come from the model, not
	                    // from the reply.
	                    option25.BackgroundColor = Color.FromHex("#31d831");
	                    option25.Text = questModel.QuestionItems[6].Option1 + " (" + questModel.QuestionItems[6].Countoption1 + ")";
	                    option26.Text = questModel.QuestionItems[6].Option2 + " (" + questModel.QuestionItems[6].Countoption2 + ")";
					option27.Text = questModel.QuestionItems[6].Option3 + " (" + questModel.QuestionItems[6].Countoption3 + ")";
					option28.Text = questModel.QuestionItems[6].Option4 + " (" + questModel.QuestionItems[6].Countoption4 + ")";

	                    }
			else {
	                    // On a wrong answer the clicked option takes the failure color. The option
	                    // whose number equals the model's Answer takes the color used for correct
	                    // picks. Only the three other numbers are tested; for example, Answer "3"
	                    // colors option27.
	                    option25.BackgroundColor = Color.FromHex("#f12424");
	                    if (questModel.QuestionItems[6].Answer.ToString() == "2")
	                    {
	                        option26.BackgroundColor = Color.FromHex("#31d831");
	                    }
	                    else if (questModel.QuestionItems[6].Answer.ToString() == "3")
	                    {
	                        option27.BackgroundColor = Color.FromHex("#31d831");
	                    }
	                    else if (questModel.QuestionItems[6].Answer.ToString() == "4")
	                    {
	                        option28.BackgroundColor = Color.FromHex("#31d831");
	                    }

	                    // Even tim values from 2 to 12 show only the ELIMINATED text and skip the
	                    // alert. A tim that was 11 on entry is now 13, so that case falls to the
	                    // else branch.
	                    if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10 || tim == 12) {
	                        waittime6.IsVisible = false;
	                         eliminatedmsg6.Text = "ELIMINATED";
	                       eliminatedmsg6.IsVisible=true;
	                    }
	                    else {
	                        // Shows the server's message, then awaits the alert. The timers below
	                        // are therefore not scheduled until the user closes it.
	                        eliminatedmsg6.Text = result.message;
	                        eliminatedmsg6.IsVisible=true;
	                        var answer = await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No");
	                        if (answer == false)
	                        {
	                            // Choosing No opens the home page modally. The call is not
	                            // awaited, so the one-second timer and the page switch are still
	                            // scheduled.
	                            Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));


	                        }
	                        // This one-shot timer (returning false stops it) sets tim to 14 and
	                        // replaces the server message. It fires after one second, while the
	                        // switch fires three seconds after the alert closes, so the next panel
	                        // sees 14. Trace: tim 11 becomes 13 at the click; after a wrong answer
	                        // and a closed alert it becomes 14; the knockout view then shows as
	                        // soon as panel 8 appears.
	                        Device.StartTimer(TimeSpan.FromSeconds(1), () =>
	                        {
	                            tim = 14;
	                             eliminatedmsg6.Text = "ELIMINATED";
	                            return false;
	                        });
	                    }

	                }

	            }
	}
	catch (HttpRequestException)
	{
		// A failed request re-enables all four options and returns before the page-switch timer is
		// started, so the question can be answered again. tim stays as the top of the method set
		// it, for example 13 if it entered as 11.
		option25.IsEnabled = option26.IsEnabled = option27.IsEnabled = option28.IsEnabled = true;
		await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
		return;
	}
                // After three seconds, copies the ninth item into ques9 and options 33 to 36,
                // hides the intro and panels 1 to 7, and shows que_page8.
                Device.StartTimer (TimeSpan.FromSeconds (3), () => {
                ques9.Text ="9. "+ questModel.QuestionItems[8].Question;
				option33.Text = questModel.QuestionItems[8].Option1;
				option34.Text = questModel.QuestionItems[8].Option2;
				option35.Text = questModel.QuestionItems[8].Option3;
				option36.Text = questModel.QuestionItems[8].Option4;
                intro_page.IsVisible = false;
                que_page1.IsVisible = false;
                que_page2.IsVisible = false;
                que_page3.IsVisible = false;
                que_page4.IsVisible = false;
                que_page5.IsVisible = false;
                que_page6.IsVisible = false;
                que_page7.IsVisible = false;
                que_page8.IsVisible = true;
                // Arriving already eliminated, with any even tim from 2 to 14, hides the new
                // panel's countdown and wait label and shows its knockout view with the ELIMINATED
                // text.
                if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim==14)
                    {
                        timer8.IsVisible = false;
                        waittime7.IsVisible = false;
                        knockout7.IsVisible = true;
                        eliminatedmsg7.IsVisible=true;
                         eliminatedmsg7.Text = "ELIMINATED";

                    }
                    // A one-shot check 10.1 seconds after the panel appears. If tim is still 13,
                    // it becomes 14 and the knockout view is shown; any other value leaves the
                    // panel as it is.
                    Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                    {
                    if (tim == 13)
                    {tim = 14;
                        timer8.IsVisible = false;
                        waittime7.IsVisible = false;
                        knockout7.IsVisible = true;
                        eliminatedmsg7.IsVisible=true;
                         eliminatedmsg7.Text = "ELIMINATED";

             } return false; });

				// Returning false makes the three-second timer run only once.
				return false;
			});
		}
    


		 /// <summary>
		 /// Same flow as the first handler, but it marks option26 and posts "2". In the
		 /// wrong-answer branch it tests Answer against "1", "3" and "4".
		 /// </summary>
		 async void Button_Clicked26(object sender, EventArgs e)
		 {
            if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12)
            {
                waittime6.IsVisible = false;
            }
            else if (tim == 11)
            {
                tim = 13;
                waittime6.IsVisible = true;

            }
            timer7.IsVisible=false;
            option26.BackgroundColor = Color.FromHex("#e6a36a");
            option25.IsEnabled = false;
            option26.IsEnabled = false;
            option27.IsEnabled = false;
            option28.IsEnabled = false;
			
			
			var questModel = new QuestionModel();

            BindingContext = questModel;
			try
			{
				// The client is disposed when the block ends, whether the reply is handled or the
				// request throws.
				using (var client = new HttpClient())
		        {
			        var content = new FormUrlEncodedContent(new[] 
			        {
				        new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[6].Section),
				        new KeyValuePair<string, string>("q_id", questModel.QuestionItems[6].Questionid),
				        new KeyValuePair<string, string>("user_id", id),
				        new KeyValuePair<string, string>("answer", "2")
			        });
			
			        var response = await client.PostAsync("http://quizserver.example/app/answer", content);
			        response.EnsureSuccessStatusCode();
			        string jsonResponse = await response.Content.ReadAsStringAsync();
			        var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
			        if (result.success == "1")
			        {

	                    // The success color goes to option26, the clicked option. All four labels
	                    // still get their counts.
	                    option26.BackgroundColor = Color.FromHex("#31d831");
	                    option25.Text = questModel.QuestionItems[6].Option1 + " (" + questModel.QuestionItems[6].Countoption1 + ")";
	                    option26.Text = questModel.QuestionItems[6].Option2 + " (" + questModel.QuestionItems[6].Countoption2 + ")";
					option27.Text = questModel.QuestionItems[6].Option3 + " (" + questModel.QuestionItems[6].Countoption3 + ")";
					option28.Text = questModel.QuestionItems[6].Option4 + " (" + questModel.QuestionItems[6].Countoption4 + ")";

	                }
			        else {
	                    // Example: if the model's Answer is "1", option26 takes the failure color
	                    // and option25 the correct-pick color.
	                    option26.BackgroundColor = Color.FromHex("#f12424");
	                    if (questModel.QuestionItems[6].Answer.ToString() == "1")
	                    {
	                        option25.BackgroundColor = Color.FromHex("#31d831");
	                    }
	                    else if (questModel.QuestionItems[6].Answer.ToString() == "3")
	                    {
	                        option27.BackgroundColor = Color.FromHex("#31d831");
	                    }
	                    else if (questModel.QuestionItems[6].Answer.ToString() == "4")
	                    {
	                        option28.BackgroundColor = Color.FromHex("#31d831");
	                    }

                   
	                    if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10 || tim == 12)
	                    {
	                        waittime6.IsVisible = false;
	                        eliminatedmsg6.Text = "ELIMINATED";
	                        eliminatedmsg6.IsVisible=true;
	                    }
	                    else
	                    {   eliminatedmsg6.Text = result.message;
	                       eliminatedmsg6.IsVisible=true;
	                        // The alert blocks this handler, so the one-second timer and the
	                        // three-second page switch both start only after the user answers it.
	                        var answer = await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No");
	                        if (answer == false)
	                        {
	                            Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));


	                        }
	                        Device.StartTimer(TimeSpan.FromSeconds(1), () =>
	                        {
	                            tim = 14;
	                             eliminatedmsg6.Text = "ELIMINATED";
	                            return false;
	                        });
	                    }

	                }

	            }
			}
			catch (HttpRequestException)
			{
				// Returning here means que_page8 is not shown and its 10.1-second check is never
				// scheduled for this click.
				option25.IsEnabled = option26.IsEnabled = option27.IsEnabled = option28.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
				return;
			}

				
                
                // Switches to the panel holding question 9 three seconds after the reply is
                // handled, giving time to see the colored options.
                Device.StartTimer (TimeSpan.FromSeconds (3), () => {
                    ques9.Text ="9. "+ questModel.QuestionItems[8].Question;
				    option33.Text = questModel.QuestionItems[8].Option1;
				    option34.Text = questModel.QuestionItems[8].Option2;
				    option35.Text = questModel.QuestionItems[8].Option3;
				    option36.Text = questModel.QuestionItems[8].Option4;
                    intro_page.IsVisible=false;
			        que_page1.IsVisible=false;
			        que_page2.IsVisible=false;
			        que_page3.IsVisible=false;
			        que_page4.IsVisible=false;
			        que_page5.IsVisible=false;
			        que_page6.IsVisible=false;
			        que_page7.IsVisible=false;
                    que_page8.IsVisible=true;
                    if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim==14)
                    {
                        timer8.IsVisible = false;
                        waittime7.IsVisible = false;
                        knockout7.IsVisible = true;
                        eliminatedmsg7.IsVisible=true;
                         eliminatedmsg7.Text = "ELIMINATED";

                    }
                    // Only tim exactly 13 triggers the late knockout. A wrong answer has already
                    // moved tim to 14 before this runs, and the check above handled that case.
                    Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                    {
                    if (tim == 13)
                    {tim = 14;
                        timer8.IsVisible = false;
                        waittime7.IsVisible = false;
                        knockout7.IsVisible = true;
                        eliminatedmsg7.IsVisible=true;
                         eliminatedmsg7.Text = "ELIMINATED";

                    } return false; });

				return false;
			});
		}
        



		 /// <summary>
		 /// Same flow as the first handler, but it marks option27 and posts "3". In the
		 /// wrong-answer branch it tests Answer against "1", "2" and "4".
		 /// </summary>
		 async void Button_Clicked27(object sender, EventArgs e)
		 {
            if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12)
            {
                waittime6.IsVisible = false;
            }
            else if (tim == 11)
            {
                // 13 records that a question was answered after tim was 11. The 10.1-second
                // callback on the next panel looks for exactly this value.
                tim = 13;
                waittime6.IsVisible = true;

            }
            timer7.IsVisible=false;
            option27.BackgroundColor = Color.FromHex("#e6a36a");
            option25.IsEnabled = false;
            option26.IsEnabled = false;
            option27.IsEnabled = false;
            option28.IsEnabled = false;
			
			
			var questModel = new QuestionModel();

            BindingContext = questModel;
			try
			{
				using (var client = new HttpClient())
		        {
			        var content = new FormUrlEncodedContent(new[] 
			        {
				        new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[6].Section),
				        new KeyValuePair<string, string>("q_id", questModel.QuestionItems[6].Questionid),
				        new KeyValuePair<string, string>("user_id", id),
				        new KeyValuePair<string, string>("answer", "3")
			        });
			
			        var response = await client.PostAsync("http://quizserver.example/app/answer", content);
			        response.EnsureSuccessStatusCode();
			        string jsonResponse = await response.Content.ReadAsStringAsync();
			        var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
			        // Any other success value, including a different number in the string, counts
			        // as a wrong answer here.
			        if (result.success == "1")
			        {

	                    // Example: with counts 3, 5, 9 and 1, the labels end as "Option1 (3)"
	                    // through "Option4 (1)", and option27 keeps the success color.
	                    option27.BackgroundColor = Color.FromHex("#31d831");
	                    option25.Text = questModel.QuestionItems[6].Option1 + " (" + questModel.QuestionItems[6].Countoption1 + ")";
	                    option26.Text = questModel.QuestionItems[6].Option2 + " (" + questModel.QuestionItems[6].Countoption2 + ")";
					option27.Text = questModel.QuestionItems[6].Option3 + " (" + questModel.QuestionItems[6].Countoption3 + ")";
					option28.Text = questModel.QuestionItems[6].Option4 + " (" + questModel.QuestionItems[6].Countoption4 + ")";

	                }
			        else {
	                    option27.BackgroundColor = Color.FromHex("#f12424");
	                    if (questModel.QuestionItems[6].Answer.ToString() == "1")
	                    {
	                        option25.BackgroundColor = Color.FromHex("#31d831");
	                    }
	                    else if (questModel.QuestionItems[6].Answer.ToString() == "2")
	                    {
	                        option26.BackgroundColor = Color.FromHex("#31d831");
	                    }
	                    else if (questModel.QuestionItems[6].Answer.ToString() == "4")
	                    {
	                        option28.BackgroundColor = Color.FromHex("#31d831");
	                    }

	                    // With tim already even, no alert is shown and tim is not moved to 14.
	                    // Page 8 still shows the knockout because these values are in its list
	                    // too.
	                    if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10 || tim == 12)
	                    {
	                        waittime6.IsVisible = false;
	                        eliminatedmsg6.Text = "ELIMINATED";
	                        eliminatedmsg6.IsVisible=true;
	                    }
	                    else
	                    {   eliminatedmsg6.Text = result.message;
	                       eliminatedmsg6.IsVisible=true;
	                        var answer = await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No");
	                        if (answer == false)
	                        {
	                            Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));


	                        }
	                        Device.StartTimer(TimeSpan.FromSeconds(1), () =>
	                        {
	                            tim = 14;
	                             eliminatedmsg6.Text = "ELIMINATED";
	                            return false;
	                        });
	                    }

	                }

	            }
			}
			catch (HttpRequestException)
			{
				// A chained assignment sets all four options back to enabled in one statement.
				option25.IsEnabled = option26.IsEnabled = option27.IsEnabled = option28.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
				return;
			}

				// The ninth item is read at index 8 of the same model, so the panel text matches
				// the data used for this click.
				Device.StartTimer (TimeSpan.FromSeconds (3), () => {
                ques9.Text ="9. "+ questModel.QuestionItems[8].Question;
					option33.Text = questModel.QuestionItems[8].Option1;
					option34.Text = questModel.QuestionItems[8].Option2;
					option35.Text = questModel.QuestionItems[8].Option3;
					option36.Text = questModel.QuestionItems[8].Option4;
                    intro_page.IsVisible=false;
			        que_page1.IsVisible=false;
			        que_page2.IsVisible=false;
			        que_page3.IsVisible=false;
			        que_page4.IsVisible=false;
			        que_page5.IsVisible=false;
			        que_page6.IsVisible=false;
			        que_page7.IsVisible=false;
                    que_page8.IsVisible=true;
                    if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim==14)
                    {
                        timer8.IsVisible = false;
                        waittime7.IsVisible = false;
                        knockout7.IsVisible = true;
                        eliminatedmsg7.IsVisible=true;
                         eliminatedmsg7.Text = "ELIMINATED";

                    }
                    Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                    {
                    // The 10.1-second delay is counted from when que_page8 appears, not from the
                    // click.
                    if (tim == 13)
                    {tim = 14;
                        timer8.IsVisible = false;
                        waittime7.IsVisible = false;
                        knockout7.IsVisible = true;
                        eliminatedmsg7.IsVisible=true;
                         eliminatedmsg7.Text = "ELIMINATED";

                    } return false; });

				return false;
			});
		}
		

		 /// <summary>
		 /// Same flow as the first handler, but it marks option28 and posts "4". In the
		 /// wrong-answer branch it tests Answer against "1", "2" and "3".
		 /// </summary>
		 async void Button_Clicked28(object sender, EventArgs e)
		 {
            if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12)
            {
                waittime6.IsVisible = false;
            }
            else if (tim == 11)
            {
                tim = 13;
                waittime6.IsVisible = true;

            }
            timer7.IsVisible=false;
            option28.BackgroundColor = Color.FromHex("#e6a36a");
           option25.IsEnabled = false;
            option26.IsEnabled = false;
            option27.IsEnabled = false;
            option28.IsEnabled = false;
			
			
			var questModel = new QuestionModel();

            BindingContext = questModel;
			try
			{
				using (var client = new HttpClient())
		        {
			        var content = new FormUrlEncodedContent(new[] 
			        {
				        new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[6].Section),
				        new KeyValuePair<string, string>("q_id", questModel.QuestionItems[6].Questionid),
				        new KeyValuePair<string, string>("user_id", id),
				        new KeyValuePair<string, string>("answer", "4")
			        });
			
			        // The answer goes to the same endpoint as in the other handlers; only the
			        // answer field differs.
			        var response = await client.PostAsync("http://quizserver.example/app/answer", content);
			        response.EnsureSuccessStatusCode();
			        string jsonResponse = await response.Content.ReadAsStringAsync();
			        var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
			        if (result.success == "1")
			        {

	                    option28.BackgroundColor = Color.FromHex("#31d831");
	                    option25.Text = questModel.QuestionItems[6].Option1 + " (" + questModel.QuestionItems[6].Countoption1 + ")";
	                    option26.Text = questModel.QuestionItems[6].Option2 + " (" + questModel.QuestionItems[6].Countoption2 + ")";
					option27.Text = questModel.QuestionItems[6].Option3 + " (" + questModel.QuestionItems[6].Countoption3 + ")";
					option28.Text = questModel.QuestionItems[6].Option4 + " (" + questModel.QuestionItems[6].Countoption4 + ")";

	                }
			        else {
	                    // If Answer is "2", option26 is shown as the correct choice next to the
	                    // failed option28.
	                    option28.BackgroundColor = Color.FromHex("#f12424");
	                    if (questModel.QuestionItems[6].Answer.ToString() == "1")
	                    {
	                        option25.BackgroundColor = Color.FromHex("#31d831");
	                    }
	                    else if (questModel.QuestionItems[6].Answer.ToString() == "2")
	                    {
	                        option26.BackgroundColor = Color.FromHex("#31d831");
	                    }
	                    else if (questModel.QuestionItems[6].Answer.ToString() == "3")
	                    {
	                        option27.BackgroundColor = Color.FromHex("#31d831");
	                    }

	                    if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10 || tim == 12)
	                    {
	                        waittime6.IsVisible = false;
	                        eliminatedmsg6.Text = "ELIMINATED";
	                        eliminatedmsg6.IsVisible=true;
	                    }
	                    else
	                    {   eliminatedmsg6.Text = result.message;
	                       eliminatedmsg6.IsVisible=true;
	                        // A Yes reply only closes the alert. The elimination text stays, and
	                        // the page still advances after the timers.
	                        var answer = await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No");
	                        if (answer == false)
	                        {
	                            Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));


	                        }
	                        // The one-second delay starts after the alert closes, so tim becomes
	                        // 14 before the three-second switch checks it.
	                        Device.StartTimer(TimeSpan.FromSeconds(1), () =>
	                        {
	                            tim = 14;
	                             eliminatedmsg6.Text = "ELIMINATED";
	                            return false;
	                        });
	                    }

	                }

	            }
			}
			catch (HttpRequestException)
			{
				option25.IsEnabled = option26.IsEnabled = option27.IsEnabled = option28.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
				return;
			}

				Device.StartTimer (TimeSpan.FromSeconds (3), () => {
                ques9.Text ="9. "+ questModel.QuestionItems[8].Question;
					option33.Text = questModel.QuestionItems[8].Option1;
					option34.Text = questModel.QuestionItems[8].Option2;
					option35.Text = questModel.QuestionItems[8].Option3;
					option36.Text = questModel.QuestionItems[8].Option4;
                    intro_page.IsVisible=false;
			        que_page1.IsVisible=false;
			        que_page2.IsVisible=false;
			        que_page3.IsVisible=false;
			        que_page4.IsVisible=false;
			        que_page5.IsVisible=false;
			        que_page6.IsVisible=false;
			        que_page7.IsVisible=false;
                    que_page8.IsVisible=true;
                    // 14 appears only in this list and not in the earlier even-value checks. It
                    // marks elimination on this question, whether from a wrong answer or from the
                    // 10.1-second check.
                    if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim==14)
                    {
                        timer8.IsVisible = false;
                        waittime7.IsVisible = false;
                        knockout7.IsVisible = true;
                        eliminatedmsg7.IsVisible=true;
                         eliminatedmsg7.Text = "ELIMINATED";

                    }
                    Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                    {
                    if (tim == 13)
                    {tim = 14;
                        timer8.IsVisible = false;
                        waittime7.IsVisible = false;
                        knockout7.IsVisible = true;
                        eliminatedmsg7.IsVisible=true;
                         eliminatedmsg7.Text = "ELIMINATED";

                    } return false; });

				// Stops the page-switch timer after its one run, leaving only the 10.1-second
				// check pending.
				return false;
			});
		}
    }
}
