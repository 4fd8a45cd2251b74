/*
 * Handles the four answer buttons of the tenth question and the home button on the questionaire
 * page. Each answer handler marks the tapped button as pending and locks all four options. It then
 * posts the chosen option number with the section, question and user ids to the answer endpoint,
 * and colours the buttons from the server's verdict. A wrong answer shows an elimination message
 * whose timing depends on the shared tim field, which these handlers both read and overwrite. Each
 * handler then fetches participant and winner totals and, after three seconds, hides every page
 * except last_page; homes_Clicked opens the home page modally.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using XamarinForms.ViewModels;

namespace test_sample
{
	public partial class questionaire : BasePage
	{
		/// <summary>
		/// Answer handler for option37, which posts the option number "1". The other three answer
		/// handlers repeat this sequence with their own button and number.
		/// </summary>
		async void Button_Clicked37(object sender, EventArgs e)
		{
			
			// tim is page state shared with code outside this method. Any even value from 2 to 18
			// hides the wait label, 17 is moved to 19 and shows it, and any other value such as 20
			// leaves waittime9 as it was.
			if (tim == 4|| tim == 2|| tim == 6|| tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16 || tim == 18)
			{
				waittime9.IsVisible = false;
			}
			else if (tim == 17)
			{
				tim = 19;
				waittime9.IsVisible = true;
			}

			// timer10 is hidden whatever tim holds.
			timer10.IsVisible = false;

			// The pending colour stays on the tapped button until the verdict arrives. Disabling
			// all four options keeps a second answer from being posted while this one is in
			// flight.
			option37.BackgroundColor = Color.FromHex("#e6a36a");
			option37.IsEnabled = false;
			option38.IsEnabled = false;
			option39.IsEnabled = false;
			option40.IsEnabled = false;

			//Getting question
			QuestionModel questModel = new QuestionModel();

			// A fresh QuestionModel becomes the binding context. Index 9 of its QuestionItems, the
			// tenth entry, is the question these buttons answer, and every later read in this
			// handler comes from this same instance.
			BindingContext = questModel;


			// Only HttpRequestException is caught here. EnsureSuccessStatusCode raises it for a
			// non-success status as well as for a failed connection.
			try
			{
				using (HttpClient client = new HttpClient())
				{
					// These are the form fields of the answer post; "1" is the option number of
					// this button.
					var values = new[]
					{
					new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[9].Section),
					new KeyValuePair<string, string>("q_id", questModel.QuestionItems[9].Questionid),
					new KeyValuePair<string, string>("user_id", id),
					new KeyValuePair<string, string>("answer", "1")
				};
					var content = new FormUrlEncodedContent(values);
					var response = await client.PostAsync("http://api.quizgame.example/app/answer", content);
					response.EnsureSuccessStatusCode();
					var jsonResponse = await response.Content.ReadAsStringAsync();

					// The server's verdict is read from success, compared as the text "1" rather
					// than as a number.
					jsonResponseClass result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
			
					// For a right answer the tapped button turns green and every option label gets
					// its count appended; for example, Option1 "Paris" with Countoption1 "12"
					// becomes "Paris (12)".
					if (result.success == "1")
					{

						option37.BackgroundColor = Color.FromHex("#31d831");
						option37.Text = questModel.QuestionItems[9].Option1 + " (" + questModel.QuestionItems[9].Countoption1 + ")";
						option38.Text = questModel.QuestionItems[9].Option2 + " (" + questModel.QuestionItems[9].Countoption2 + ")";
						option39.Text = questModel.QuestionItems[9].Option3 + " (" + questModel.QuestionItems[9].Countoption3 + ")";
						option40.Text = questModel.QuestionItems[9].Option4 + " (" + questModel.QuestionItems[9].Countoption4 + ")";
					}

					else
					{
						// For a wrong answer the tapped button turns red and the correct option,
						// taken from Answer, turns green. Only 2, 3 and 4 are checked, since "1"
						// would have been a right answer; if Answer matches none of them, no
						// button turns green.
						option37.BackgroundColor = Color.FromHex("#f12424");
						if ((questModel.QuestionItems[9].Answer).ToString() == "2")
						{
							option38.BackgroundColor = Color.FromHex("#31d831");
						}
						else if ((questModel.QuestionItems[9].Answer).ToString() == "3")
						{
							option39.BackgroundColor = Color.FromHex("#31d831");
						}
						else if ((questModel.QuestionItems[9].Answer).ToString() == "4")
						{
							option40.BackgroundColor = Color.FromHex("#31d831");
						}

						// When tim is even from 2 to 18, ELIMINATED shows at once. Otherwise the
						// server's message shows first and a one-shot timer replaces it after one
						// second, setting tim to 20. For example, tim 19 from the 17 case above
						// takes the message path and ends at 20, a value the checks at the top
						// then leave alone.
						if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16 || tim == 18)
						{
							waittime9.IsVisible = false;
							eliminatedmsg9.Text = "ELIMINATED";
							eliminatedmsg9.IsVisible = true;

						}
						else
						{
							eliminatedmsg9.Text = result.message;
							eliminatedmsg9.IsVisible = true;
							Device.StartTimer(TimeSpan.FromSeconds(1), () =>
							{
								tim = 20;
								eliminatedmsg9.Text = "ELIMINATED";
								return false; // runs again, or false to stop
							});
						}
					}



						// This request runs after both the right and the wrong branch, so every
						// player sees the totals.
						HttpClient resultsClient = new HttpClient();
				
								resultsClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
								resultsClient.DefaultRequestHeaders.Accept.Clear();
								var resultsResponse = await resultsClient.GetAsync("http://api.quizgame.example/app/result_api");
								resultsResponse.EnsureSuccessStatusCode();
								var resultsJson = await resultsResponse.Content.ReadAsStringAsync();
								Participants participants = JsonConvert.DeserializeObject<Participants>(resultsJson);
								// The totals are shown as "Participants: n" and "Winners: n" using
								// the two fields of the deserialized Participants object.
								lblwinn.Text = "Participants: " + participants.participants;
								lblwin.Text = "Winners: " + participants.winners;

					// A one-shot timer waits three seconds so the coloured verdict stays visible,
					// then switches to the final screen.
					Device.StartTimer(TimeSpan.FromSeconds(3), () =>
					{
						// The intro and all ten question pages are hidden, so last_page is the
						// only page left showing whichever page was visible before.
						intro_page.IsVisible = false;
						que_page1.IsVisible = false;
						que_page2.IsVisible = false;
						que_page3.IsVisible = false;
						que_page4.IsVisible = false;
						que_page5.IsVisible = false;
						que_page6.IsVisible = false;
						que_page7.IsVisible = false;
						que_page8.IsVisible = false;
						que_page9.IsVisible = false;
						que_page10.IsVisible = false;
						last_page.IsVisible = true;

						return false; // runs again, or false to stop

					});
				}
			}
			catch (HttpRequestException)
			{
				// A failure in either request lands here. The options are enabled again so the
				// player can retry, and the tapped button keeps its pending colour.
				option37.IsEnabled = option38.IsEnabled = option39.IsEnabled = option40.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
			}
		}

		/// <summary>
		/// Answer handler for option38, posting "2". It follows the same steps as Button_Clicked37,
		/// with option38 taking the pending, green or red colour.
		/// </summary>
		async void Button_Clicked38(object sender, EventArgs e)
		{
			
			// This is the same tim check as the other handlers: even 2 to 18 hides the wait label,
			// and 17 becomes 19 and shows it.
			if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16 || tim == 18)
			{
				waittime9.IsVisible = false;
			}
			else if (tim == 17)
			{
				tim = 19;
				waittime9.IsVisible = true;
			}

			timer10.IsVisible = false;

			option38.BackgroundColor = Color.FromHex("#e6a36a");
			option37.IsEnabled = false;
			option38.IsEnabled = false;
			option39.IsEnabled = false;
			option40.IsEnabled = false;

			//Getting question
			QuestionModel questModel = new QuestionModel();

			// A new QuestionModel is bound here too, and QuestionItems[9] supplies the ids,
			// labels, counts and the correct answer.
			BindingContext = questModel;


			try
			{
				using (HttpClient client = new HttpClient())
				{
					var values = new[]
					{
					new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[9].Section),
					new KeyValuePair<string, string>("q_id", questModel.QuestionItems[9].Questionid),
					new KeyValuePair<string, string>("user_id", id),
					new KeyValuePair<string, string>("answer", "2")
				};
					// The body is form-encoded, with answer set to "2".
					var content = new FormUrlEncodedContent(values);
					var response = await client.PostAsync("http://api.quizgame.example/app/answer", content);
					response.EnsureSuccessStatusCode();
					var jsonResponse = await response.Content.ReadAsStringAsync();

					jsonResponseClass result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
			
					// A right answer turns option38 green and appends the counts to all four
					// labels.
					if (result.success == "1")
					{

						option38.BackgroundColor = Color.FromHex("#31d831");
						option37.Text = questModel.QuestionItems[9].Option1 + " (" + questModel.QuestionItems[9].Countoption1 + ")";
						option38.Text = questModel.QuestionItems[9].Option2 + " (" + questModel.QuestionItems[9].Countoption2 + ")";
						option39.Text = questModel.QuestionItems[9].Option3 + " (" + questModel.QuestionItems[9].Countoption3 + ")";
						option40.Text = questModel.QuestionItems[9].Option4 + " (" + questModel.QuestionItems[9].Countoption4 + ")";
					}

					else
					{
						option38.BackgroundColor = Color.FromHex("#f12424");
						// A wrong answer checks Answer for 1, 3 and 4, skipping this button's own
						// number, and turns the matching option green.
						if ((questModel.QuestionItems[9].Answer).ToString() == "1")
						{
							option37.BackgroundColor = Color.FromHex("#31d831");
						}
						else if ((questModel.QuestionItems[9].Answer).ToString() == "3")
						{
							option39.BackgroundColor = Color.FromHex("#31d831");
						}
						else if ((questModel.QuestionItems[9].Answer).ToString() == "4")
						{
							option40.BackgroundColor = Color.FromHex("#31d831");
						}

						// Here too, an even tim gives the immediate ELIMINATED text, and any other
						// value shows the server message that is replaced after one second while
						// tim becomes 20.
						if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16 || tim == 18)
						{
							waittime9.IsVisible = false;
							eliminatedmsg9.Text = "ELIMINATED";
							eliminatedmsg9.IsVisible = true;

						}
						else
						{
							eliminatedmsg9.Text = result.message;
							eliminatedmsg9.IsVisible = true;
							Device.StartTimer(TimeSpan.FromSeconds(1), () =>
							{
								tim = 20;
								eliminatedmsg9.Text = "ELIMINATED";
								return false; // runs again, or false to stop
							});
						}
					}




							// The totals request runs whatever the verdict, and it sits inside the
							// try so its failure also reaches the catch below.
							HttpClient resultsClient = new HttpClient();
				
								resultsClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
								resultsClient.DefaultRequestHeaders.Accept.Clear();
								var resultsResponse = await resultsClient.GetAsync("http://api.quizgame.example/app/result_api");
								resultsResponse.EnsureSuccessStatusCode();
								var resultsJson = await resultsResponse.Content.ReadAsStringAsync();
								Participants participants = JsonConvert.DeserializeObject<Participants>(resultsJson);
								lblwinn.Text = "Participants: " + participants.participants;
								lblwin.Text = "Winners: " + participants.winners;


					// After three seconds every page except last_page is hidden, exactly as in the
					// other answer handlers.
					Device.StartTimer(TimeSpan.FromSeconds(3), () =>
					{
						intro_page.IsVisible = false;
						que_page1.IsVisible = false;
						que_page2.IsVisible = false;
						que_page3.IsVisible = false;
						que_page4.IsVisible = false;
						que_page5.IsVisible = false;
						que_page6.IsVisible = false;
						que_page7.IsVisible = false;
						que_page8.IsVisible = false;
						que_page9.IsVisible = false;
						que_page10.IsVisible = false;
						last_page.IsVisible = true;

						return false; // runs again, or false to stop

					});
				}
			}
			catch (HttpRequestException)
			{
				// The options are enabled again and an alert is shown; the tapped button's pending
				// colour is not reset.
				option37.IsEnabled = option38.IsEnabled = option39.IsEnabled = option40.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
			}
		}

		/// <summary>
		/// Answer handler for option39, posting "3".
		/// </summary>
		async void Button_Clicked39(object sender, EventArgs e)
		{
			
			// tim is read and possibly changed here before any request is sent, so the wait label
			// updates even if the post later fails.
			if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16 || tim == 18)
			{
				waittime9.IsVisible = false;
			}
			else if (tim == 17)
			{
				tim = 19;
				waittime9.IsVisible = true;
			}

			timer10.IsVisible = false;

			// option39 takes the pending colour and all four options are locked.
			option39.BackgroundColor = Color.FromHex("#e6a36a");
			option37.IsEnabled = false;
			option38.IsEnabled = false;
			option39.IsEnabled = false;
			option40.IsEnabled = false;

			//Getting question
			QuestionModel questModel = new QuestionModel();

			BindingContext = questModel;


			try
			{
				using (HttpClient client = new HttpClient())
				{
					var values = new[]
					{
					new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[9].Section),
					new KeyValuePair<string, string>("q_id", questModel.QuestionItems[9].Questionid),
					new KeyValuePair<string, string>("user_id", id),
					new KeyValuePair<string, string>("answer", "3")
				};
					// The form posts the section and question ids of QuestionItems[9], the page's
					// id field as the user id, and "3" as the answer.
					var content = new FormUrlEncodedContent(values);
					var response = await client.PostAsync("http://api.quizgame.example/app/answer", content);
					response.EnsureSuccessStatusCode();
					var jsonResponse = await response.Content.ReadAsStringAsync();

					jsonResponseClass result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
			
					// A right answer turns option39 green and appends each option's count to its
					// label.
					if (result.success == "1")
					{

						option39.BackgroundColor = Color.FromHex("#31d831");
						option37.Text = questModel.QuestionItems[9].Option1 + " (" + questModel.QuestionItems[9].Countoption1 + ")";
						option38.Text = questModel.QuestionItems[9].Option2 + " (" + questModel.QuestionItems[9].Countoption2 + ")";
						option39.Text = questModel.QuestionItems[9].Option3 + " (" + questModel.QuestionItems[9].Countoption3 + ")";
						option40.Text = questModel.QuestionItems[9].Option4 + " (" + questModel.QuestionItems[9].Countoption4 + ")";
					}

					else
					{
						option39.BackgroundColor = Color.FromHex("#f12424");
						// A wrong answer checks Answer for 1, 2 and 4 and turns the matching
						// option green.
						if ((questModel.QuestionItems[9].Answer).ToString() == "1")
						{
							option37.BackgroundColor = Color.FromHex("#31d831");
						}
						else if ((questModel.QuestionItems[9].Answer).ToString() == "2")
						{
							option38.BackgroundColor = Color.FromHex("#31d831");
						}
						else if ((questModel.QuestionItems[9].Answer).ToString() == "4")
						{
							option40.BackgroundColor = Color.FromHex("#31d831");
						}

						// The elimination timing is chosen from tim exactly as in the other three
						// handlers.
						if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16 || tim == 18)
						{
							waittime9.IsVisible = false;
							eliminatedmsg9.Text = "ELIMINATED";
							eliminatedmsg9.IsVisible = true;

						}
						else
						{
							eliminatedmsg9.Text = result.message;
							eliminatedmsg9.IsVisible = true;
							Device.StartTimer(TimeSpan.FromSeconds(1), () =>
							{
								tim = 20;
								eliminatedmsg9.Text = "ELIMINATED";
								return false; // runs again, or false to stop
							});
						}
					}




						// The totals are fetched and written to lblwinn and lblwin before the page
						// switch is scheduled.
						HttpClient resultsClient = new HttpClient();
				
								resultsClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
								resultsClient.DefaultRequestHeaders.Accept.Clear();
								var resultsResponse = await resultsClient.GetAsync("http://api.quizgame.example/app/result_api");
								resultsResponse.EnsureSuccessStatusCode();
								var resultsJson = await resultsResponse.Content.ReadAsStringAsync();
								Participants participants = JsonConvert.DeserializeObject<Participants>(resultsJson);
								lblwinn.Text = "Participants: " + participants.participants;
								lblwin.Text = "Winners: " + participants.winners;

					// The three-second one-shot timer then shows only last_page.
					Device.StartTimer(TimeSpan.FromSeconds(3), () =>
					{
						intro_page.IsVisible = false;
						que_page1.IsVisible = false;
						que_page2.IsVisible = false;
						que_page3.IsVisible = false;
						que_page4.IsVisible = false;
						que_page5.IsVisible = false;
						que_page6.IsVisible = false;
						que_page7.IsVisible = false;
						que_page8.IsVisible = false;
						que_page9.IsVisible = false;
						que_page10.IsVisible = false;
						last_page.IsVisible = true;

						return false; // runs again, or false to stop

					});
				}
			}
			catch (HttpRequestException)
			{
				// On a request failure the four options are re-enabled and the alert asks the
				// player to try again.
				option37.IsEnabled = option38.IsEnabled = option39.IsEnabled = option40.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
			}
		}
		/// <summary>
		/// Answer handler for option40, posting "4". Its wrong-answer branch checks Answer for 1, 2
		/// and 3.
		/// </summary>
		async void Button_Clicked40(object sender, EventArgs e)
		{
			
			if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16 || tim == 18)
			{
				waittime9.IsVisible = false;
			}
			else if (tim == 17)
			{
				tim = 19;
				waittime9.IsVisible = true;
			}

			// timer10 is hidden for every tap, as in the other handlers.
			timer10.IsVisible = false;

			option40.BackgroundColor = Color.FromHex("#e6a36a");
			option37.IsEnabled = false;
			option38.IsEnabled = false;
			option39.IsEnabled = false;
			option40.IsEnabled = false;

			//Getting question
			QuestionModel questModel = new QuestionModel();

			// The question data again comes from a new QuestionModel at index 9.
			BindingContext = questModel;


			try
			{
				using (HttpClient client = new HttpClient())
				{
					var values = new[]
					{
					new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[9].Section),
					new KeyValuePair<string, string>("q_id", questModel.QuestionItems[9].Questionid),
					new KeyValuePair<string, string>("user_id", id),
					new KeyValuePair<string, string>("answer", "4")
				};
					// The answer field carries "4" for this button.
					var content = new FormUrlEncodedContent(values);
					var response = await client.PostAsync("http://api.quizgame.example/app/answer", content);
					response.EnsureSuccessStatusCode();
					var jsonResponse = await response.Content.ReadAsStringAsync();

					jsonResponseClass result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
			
					// A right answer turns option40 green and appends the counts to all four
					// labels.
					if (result.success == "1")
					{

						option40.BackgroundColor = Color.FromHex("#31d831");
						option37.Text = questModel.QuestionItems[9].Option1 + " (" + questModel.QuestionItems[9].Countoption1 + ")";
						option38.Text = questModel.QuestionItems[9].Option2 + " (" + questModel.QuestionItems[9].Countoption2 + ")";
						option39.Text = questModel.QuestionItems[9].Option3 + " (" + questModel.QuestionItems[9].Countoption3 + ")";
						option40.Text = questModel.QuestionItems[9].Option4 + " (" + questModel.QuestionItems[9].Countoption4 + ")";
					}

					else
					{
						option40.BackgroundColor = Color.FromHex("#f12424");
						// A wrong answer turns option40 red, and the option named by Answer is
						// turned green.
						if ((questModel.QuestionItems[9].Answer).ToString() == "1")
						{
							option37.BackgroundColor = Color.FromHex("#31d831");
						}
						else if ((questModel.QuestionItems[9].Answer).ToString() == "2")
						{
							option38.BackgroundColor = Color.FromHex("#31d831");
						}
						else if ((questModel.QuestionItems[9].Answer).ToString() == "3")
						{
							option39.BackgroundColor = Color.FromHex("#31d831");
						}

						// An even tim from 2 to 18 shows ELIMINATED at once; any other value shows
						// the server message, which is replaced after one second while tim becomes
						// 20.
						if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16 || tim == 18)
						{
							waittime9.IsVisible = false;
							eliminatedmsg9.Text = "ELIMINATED";
							eliminatedmsg9.IsVisible = true;

						}
						else
						{
							eliminatedmsg9.Text = result.message;
							eliminatedmsg9.IsVisible = true;
							Device.StartTimer(TimeSpan.FromSeconds(1), () =>
							{
								tim = 20;
								eliminatedmsg9.Text = "ELIMINATED";
								return false; // runs again, or false to stop
							});
						}
					}




						// The totals request runs after either verdict.
						HttpClient resultsClient = new HttpClient();
				
								resultsClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
								resultsClient.DefaultRequestHeaders.Accept.Clear();
								var resultsResponse = await resultsClient.GetAsync("http://api.quizgame.example/app/result_api");
								resultsResponse.EnsureSuccessStatusCode();
								var resultsJson = await resultsResponse.Content.ReadAsStringAsync();
								Participants participants = JsonConvert.DeserializeObject<Participants>(resultsJson);
								lblwinn.Text = "Participants: " + participants.participants;
								lblwin.Text = "Winners: " + participants.winners;

					// The switch to last_page is delayed three seconds.
					Device.StartTimer(TimeSpan.FromSeconds(3), () =>
					{
						intro_page.IsVisible = false;
						que_page1.IsVisible = false;
						que_page2.IsVisible = false;
						que_page3.IsVisible = false;
						que_page4.IsVisible = false;
						que_page5.IsVisible = false;
						que_page6.IsVisible = false;
						que_page7.IsVisible = false;
						que_page8.IsVisible = false;
						que_page9.IsVisible = false;
						que_page10.IsVisible = false;
						last_page.IsVisible = true;

						return false; // runs again, or false to stop

					});
				}
			}
			catch (HttpRequestException)
			{
				// This path is reached by a failure of either the answer post or the totals
				// request.
				option37.IsEnabled = option38.IsEnabled = option39.IsEnabled = option40.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
			}
		}

		/// <summary>
		/// Show is called at once, while Hide and the modal push of home, wrapped in a
		/// NavigationPage titled "Galvilin", run on a one-shot timer 50 milliseconds later.
		/// </summary>
		async void homes_Clicked(object sender, EventArgs e)
        {
			Show();
            Device.StartTimer(TimeSpan.FromMilliseconds(50), () =>
            {
				Hide();
				// PushModalAsync is not awaited, so the timer callback returns false before the
				// navigation finishes.
				Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
                return false; // runs again, or false to stop
            });




        }
	}
}
