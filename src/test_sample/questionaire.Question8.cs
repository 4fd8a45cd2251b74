/*
 * Handles the four answer buttons for the eighth question (QuestionItems[7]) on the questionaire
 * page. Each handler locks the buttons and posts the chosen option number, with the section,
 * question and user ids, to the answer endpoint, then colours the buttons from the JSON reply. A
 * success value of "1" shows per-option counts; any other value marks the choice wrong, highlights
 * the stored answer and shows an elimination message. The shared field tim links handlers and
 * timers: 13 becomes 15 on answering, the even values 2 to 14 (and 16 in later checks) lead to the
 * ELIMINATED text, and a 15 still present 10.1 seconds later becomes 16. Three seconds after a
 * reply, each handler fills the labels from QuestionItems[9] and makes que_page9 the only visible
 * page among those it sets.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using XamarinForms.ViewModels;

namespace test_sample
{
	public partial class questionaire : BasePage
	{


		/// <summary>
		/// Sends option 1 (option29) as the answer. The four Button_Clicked handlers differ only in
		/// which button they colour, the answer value they post and which stored answers they check
		/// on a wrong reply.
		/// </summary>
		async void Button_Clicked29(object sender, EventArgs e)
		{
			// A tim at one of the even values 2 to 14 hides waittime7, and a tim of 13 moves to 15
			// and shows it. Any other value is left unchanged here, and timer8 is hidden in every
			// case.
			if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14)
			{
				waittime7.IsVisible = false;
			}
			else if (tim == 13)
			{
				tim = 15;
				waittime7.IsVisible = true;
			}

			timer8.IsVisible = false;

			option29.BackgroundColor = Color.FromHex("#e6a36a");

			// All four buttons are disabled before the await, so a second tap cannot post another
			// answer while this one is in flight; only the HttpRequestException path enables them
			// again.
			option29.IsEnabled = false;
			option30.IsEnabled = false;
			option31.IsEnabled = false;
			option32.IsEnabled = false;

			// A fresh QuestionModel becomes the page's binding context. Its QuestionItems supply
			// the ids posted here and the texts, counts and answer used below, and the timer
			// callbacks capture this same instance.
			QuestionModel questModel = new QuestionModel();
			BindingContext = questModel;


			try
			{
				using (var client = new HttpClient())
				{
					// Form fields for the answer endpoint; the answer is the option's position as
					// a string, which is "1" for this button.
					var content = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[7].Section),
						new KeyValuePair<string, string>("q_id", questModel.QuestionItems[7].Questionid),
						new KeyValuePair<string, string>("user_id", id),
						new KeyValuePair<string, string>("answer", "1"),
					});

					var response = await client.PostAsync("http://quizapp.example/app/answer", content);
					// This throws on any non-success status. Nothing below runs in that case: the
					// catch enables the buttons again and the next question is not scheduled.
					response.EnsureSuccessStatusCode();

					var jsonResponse = await response.Content.ReadAsStringAsync();
					// The reply's success field is compared with the string "1". Its message is
					// shown only on a wrong reply when tim is not one of the even values.
					var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);

					if (result.success == "1")
					{
						// On a correct reply the chosen button turns #31d831 and every option gets
						// its count in brackets. For example, an Option1 of "A" with Countoption1
						// of 12 reads "A (12)".
						option29.BackgroundColor = Color.FromHex("#31d831");

						option29.Text = questModel.QuestionItems[7].Option1 + " (" + questModel.QuestionItems[7].Countoption1 + ")";

						option30.Text = questModel.QuestionItems[7].Option2 + " (" + questModel.QuestionItems[7].Countoption2 + ")";

						option31.Text = questModel.QuestionItems[7].Option3 + " (" + questModel.QuestionItems[7].Countoption3 + ")";

						option32.Text = questModel.QuestionItems[7].Option4 + " (" + questModel.QuestionItems[7].Countoption4 + ")";
					}
					else
					{
						// On a wrong reply the chosen button turns #f12424 and the stored Answer
						// decides which other button turns #31d831. Only "2", "3" and "4" are
						// tested, so any other value leaves the other buttons as they were.
						option29.BackgroundColor = Color.FromHex("#f12424");

						if (questModel.QuestionItems[7].Answer.ToString() == "2")
						{
							option30.BackgroundColor = Color.FromHex("#31d831");
						}
						else if (questModel.QuestionItems[7].Answer.ToString() == "3")
						{
							option31.BackgroundColor = Color.FromHex("#31d831");
						}
						else if (questModel.QuestionItems[7].Answer.ToString() == "4")
						{
							option32.BackgroundColor = Color.FromHex("#31d831");
						}

						// For the even values 2 to 14 this shows ELIMINATED without a dialog, and
						// the handler goes straight on to schedule the next question.
						if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14)
						{
							waittime7.IsVisible = false;
							eliminatedmsg7.Text = "ELIMINATED";
							eliminatedmsg7.IsVisible = true;
						}
						else
						{
							// Otherwise the server's message is shown and the handler waits on the
							// dialog. The three-second timer below starts only after the player
							// picks Yes or No, so the next page appears three seconds after that
							// choice.
							eliminatedmsg7.Text = result.message;
							eliminatedmsg7.IsVisible = true;
							var answer = await DisplayAlert("", "You are eliminated." + "You can continue Playing the game !!!", "Yes", "No");
							if (!answer)
							{
								// Choosing No pushes a modal home page. This call is not awaited,
								// and both timers below are still scheduled.
								Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
							}

							// This timer fires before the three-second timer started just after
							// it. When question 10 is shown, tim is therefore 16, and the check
							// there shows knockout8. Returning false makes each Device.StartTimer
							// callback run once.
							Device.StartTimer(TimeSpan.FromSeconds(1), () =>
							{
								tim = 16;
								eliminatedmsg7.Text = "ELIMINATED";
								return false;
							});
						}

					}
					// Runs on both the right and the wrong path, three seconds after the reply or
					// after the dialog, and moves the view on to que_page9 with QuestionItems[9].
					Device.StartTimer(TimeSpan.FromSeconds(3), () =>
					{
						ques10.Text = "10. " + questModel.QuestionItems[9].Question;
						option37.Text = questModel.QuestionItems[9].Option1;
						option38.Text = questModel.QuestionItems[9].Option2;
						option39.Text = questModel.QuestionItems[9].Option3;
						option40.Text = questModel.QuestionItems[9].Option4;

						// Hides intro_page and que_page1 to que_page8, so only que_page9 stays
						// visible among the pages set here.
						intro_page.IsVisible = false;
						que_page1.IsVisible = false;
						que_page2.IsVisible = false;
						que_page3.IsVisible = false;
						que_page4.IsVisible = false;
						que_page5.IsVisible = false;
						que_page6.IsVisible = false;
						que_page7.IsVisible = false;
						que_page8.IsVisible = false;
						que_page9.IsVisible = true;

						// Unlike the checks above, this list includes 16, the value set by the
						// one-second timer and by the 10.1-second check below. An eliminated
						// player therefore sees knockout8 in place of timer9.
						if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16)
						{
							timer9.IsVisible = false;
							waittime8.IsVisible = false;
							knockout8.IsVisible = true;
							eliminatedmsg8.IsVisible = true;
							eliminatedmsg8.Text = "ELIMINATED";
						}

						// This timer starts three seconds after the reply, so it fires about 13.1
						// seconds after it. If tim moved from 13 to 15 on answering and is still
						// 15 then, it becomes 16 and the same knockout8 state is shown; any other
						// value is left alone.
						Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
						{
							if (tim == 15)
							{
								tim = 16;
								timer9.IsVisible = false;
								waittime8.IsVisible = false;
								knockout8.IsVisible = true;
								eliminatedmsg8.IsVisible = true;
								eliminatedmsg8.Text = "ELIMINATED";
							}
							return false;
						});

						return false;
					});
				}
			}
			catch (HttpRequestException)
			{
				// Lands here only on a failed request or a non-success status. The buttons are
				// enabled so the question can be answered again, and no timer is started; the
				// #e6a36a colour on the chosen button is not reset.
				option29.IsEnabled = option30.IsEnabled = option31.IsEnabled = option32.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
			}
		}

		/// <summary>
		/// Same flow as Button_Clicked29 for option30, posting answer "2". On a wrong reply it
		/// checks the stored answer against "1", "3" and "4".
		/// </summary>
		async void Button_Clicked30(object sender, EventArgs e)
		{

			if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14)
			{
				waittime7.IsVisible = false;
			}
			else if (tim == 13)
			{
				tim = 15;
				waittime7.IsVisible = true;
			}

			timer8.IsVisible = false;

			option30.BackgroundColor = Color.FromHex("#e6a36a");

			option29.IsEnabled = false;
			option30.IsEnabled = false;
			option31.IsEnabled = false;
			option32.IsEnabled = false;
			// A new QuestionModel replaces the binding context on every tap, so each answer reads
			// item 7 from a fresh instance.
			QuestionModel questModel = new QuestionModel();
			BindingContext = questModel;
			try
			{
				using (var client = new HttpClient())
				{
					var content = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[7].Section),
						new KeyValuePair<string, string>("q_id", questModel.QuestionItems[7].Questionid),
						new KeyValuePair<string, string>("user_id", id),
						new KeyValuePair<string, string>("answer", "2"),
					});

					var response = await client.PostAsync("http://quizapp.example/app/answer", content);
					response.EnsureSuccessStatusCode();

					var jsonResponse = await response.Content.ReadAsStringAsync();

					var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);

					if (result.success == "1")
					{
						option30.BackgroundColor = Color.FromHex("#31d831");

						option29.Text = questModel.QuestionItems[7].Option1 + " (" + questModel.QuestionItems[7].Countoption1 + ")";

						option30.Text = questModel.QuestionItems[7].Option2 + " (" + questModel.QuestionItems[7].Countoption2 + ")";

						option31.Text = questModel.QuestionItems[7].Option3 + " (" + questModel.QuestionItems[7].Countoption3 + ")";

						option32.Text = questModel.QuestionItems[7].Option4 + " (" + questModel.QuestionItems[7].Countoption4 + ")";
					}
					else
					{
						option30.BackgroundColor = Color.FromHex("#f12424");
						// Option 2 itself is not tested, since the reply already marked it wrong.
						// A stored Answer of "2" together with a failing reply leaves no button
						// green.
						if (questModel.QuestionItems[7].Answer.ToString() == "1")
						{
							option29.BackgroundColor = Color.FromHex("#31d831");
						}
						else if (questModel.QuestionItems[7].Answer.ToString() == "3")
						{
							option31.BackgroundColor = Color.FromHex("#31d831");
						}
						else if (questModel.QuestionItems[7].Answer.ToString() == "4")
						{
							option32.BackgroundColor = Color.FromHex("#31d831");
						}

						if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14)
						{
							waittime7.IsVisible = false;
							eliminatedmsg7.Text = "ELIMINATED";
							eliminatedmsg7.IsVisible = true;
						}
						else
						{
							eliminatedmsg7.Text = result.message;
							eliminatedmsg7.IsVisible = true;
							// Awaiting this dialog delays both timers below until the player
							// answers it.
							var answer = await DisplayAlert("", "You are eliminated." + "You can continue Playing the game !!!", "Yes", "No");
							if (!answer)
							{
								Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
							}

							Device.StartTimer(TimeSpan.FromSeconds(1), () =>
							{
								tim = 16;
								eliminatedmsg7.Text = "ELIMINATED";
								return false;
							});
						}
					}


					// Schedules the switch to que_page9 whether or not the answer was right.
					Device.StartTimer(TimeSpan.FromSeconds(3), () =>
					{
						ques10.Text = "10. " + questModel.QuestionItems[9].Question;
						option37.Text = questModel.QuestionItems[9].Option1;
						option38.Text = questModel.QuestionItems[9].Option2;
						option39.Text = questModel.QuestionItems[9].Option3;
						option40.Text = questModel.QuestionItems[9].Option4;

						intro_page.IsVisible = false;
						que_page1.IsVisible = false;
						que_page2.IsVisible = false;
						que_page3.IsVisible = false;
						que_page4.IsVisible = false;
						que_page5.IsVisible = false;
						que_page6.IsVisible = false;
						que_page7.IsVisible = false;
						que_page8.IsVisible = false;
						que_page9.IsVisible = true;

						// An even tim from 2 to 16 hides timer9 and waittime8 and shows knockout8
						// with ELIMINATED.
						if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16)
						{
							timer9.IsVisible = false;
							waittime8.IsVisible = false;
							knockout8.IsVisible = true;
							eliminatedmsg8.IsVisible = true;
							eliminatedmsg8.Text = "ELIMINATED";
						}

						// Fires 10.1 seconds after the page switch; only a tim still at 15 moves
						// to 16.
						Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
					   {
						   if (tim == 15)
						   {
							   tim = 16;
							   timer9.IsVisible = false;
							   waittime8.IsVisible = false;
							   knockout8.IsVisible = true;
							   eliminatedmsg8.IsVisible = true;
							   eliminatedmsg8.Text = "ELIMINATED";
						   }
						   return false;
					   });

						return false;
					});
				}
			}
			catch (HttpRequestException)
			{
				// A failed post enables all four buttons again so the tap can be retried.
				option29.IsEnabled = option30.IsEnabled = option31.IsEnabled = option32.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
			}
		}

		/// <summary>
		/// Version for option31, posting "3". On a wrong reply it checks the stored answer against
		/// "1", "2" and "4".
		/// </summary>
		async void Button_Clicked31(object sender, EventArgs e)
		{
			// Worked case: with tim at 13, a tap sets it to 15 and shows waittime7. With tim at 6,
			// waittime7 is hidden and tim stays 6.
			if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14)
			{
				waittime7.IsVisible = false;
			}
			else if (tim == 13)
			{
				tim = 15;
				waittime7.IsVisible = true;
			}

			timer8.IsVisible = false;
			option31.BackgroundColor = Color.FromHex("#e6a36a");
			option29.IsEnabled = false;
			option30.IsEnabled = false;
			option31.IsEnabled = false;
			option32.IsEnabled = false;

			QuestionModel questModel = new QuestionModel();
			BindingContext = questModel;

			try
			{
				using (var client = new HttpClient())
				{
					var content = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[7].Section),
						new KeyValuePair<string, string>("q_id", questModel.QuestionItems[7].Questionid),
						new KeyValuePair<string, string>("user_id", id),
						new KeyValuePair<string, string>("answer", "3"),
					});

					// The endpoint and form fields match the other handlers; only the answer value
					// differs.
					var response = await client.PostAsync("http://quizapp.example/app/answer", content);
					response.EnsureSuccessStatusCode();

					var jsonResponse = await response.Content.ReadAsStringAsync();
					var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);

					if (result.success == "1")
					{
						option31.BackgroundColor = Color.FromHex("#31d831");

						option29.Text = questModel.QuestionItems[7].Option1 + " (" + questModel.QuestionItems[7].Countoption1 + ")";

						option30.Text = questModel.QuestionItems[7].Option2 + " (" + questModel.QuestionItems[7].Countoption2 + ")";

						option31.Text = questModel.QuestionItems[7].Option3 + " (" + questModel.QuestionItems[7].Countoption3 + ")";

						option32.Text = questModel.QuestionItems[7].Option4 + " (" + questModel.QuestionItems[7].Countoption4 + ")";
					}
					else
					{
						option31.BackgroundColor = Color.FromHex("#f12424");
						if (questModel.QuestionItems[7].Answer.ToString() == "1")
						{
							option29.BackgroundColor = Color.FromHex("#31d831");
						}
						else if (questModel.QuestionItems[7].Answer.ToString() == "2")
						{
							option30.BackgroundColor = Color.FromHex("#31d831");
						}
						else if (questModel.QuestionItems[7].Answer.ToString() == "4")
						{
							option32.BackgroundColor = Color.FromHex("#31d831");
						}

						if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14)
						{
							waittime7.IsVisible = false;
							eliminatedmsg7.Text = "ELIMINATED";
							eliminatedmsg7.IsVisible = true;
						}
						else
						{
							eliminatedmsg7.Text = result.message;
							eliminatedmsg7.IsVisible = true;
							var answer = await DisplayAlert("", "You are eliminated." + "You can continue Playing the game !!!", "Yes", "No");
							if (!answer)
							{
								Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
							}

							// One second after the dialog closes, tim becomes 16, so the
							// page-switch check two seconds later takes the knockout path.
							Device.StartTimer(TimeSpan.FromSeconds(1), () =>
							{
								tim = 16;
								eliminatedmsg7.Text = "ELIMINATED";
								return false;
							});
						}
					}
					Device.StartTimer(TimeSpan.FromSeconds(3), () =>
					{
						ques10.Text = "10. " + questModel.QuestionItems[9].Question;
						option37.Text = questModel.QuestionItems[9].Option1;
						option38.Text = questModel.QuestionItems[9].Option2;
						option39.Text = questModel.QuestionItems[9].Option3;
						option40.Text = questModel.QuestionItems[9].Option4;

						intro_page.IsVisible = false;
						que_page1.IsVisible = false;
						que_page2.IsVisible = false;
						que_page3.IsVisible = false;
						que_page4.IsVisible = false;
						que_page5.IsVisible = false;
						que_page6.IsVisible = false;
						que_page7.IsVisible = false;
						que_page8.IsVisible = false;
						que_page9.IsVisible = true;

						if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16)
						{
							timer9.IsVisible = false;
							waittime8.IsVisible = false;
							knockout8.IsVisible = true;
							eliminatedmsg8.IsVisible = true;
							eliminatedmsg8.Text = "ELIMINATED";
						}

						// The same 13.1-second follow-up as in the other handlers: a tim left at
						// 15 becomes 16 and knockout8 is shown.
						Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
						{
							if (tim == 15)
							{
								tim = 16;
								timer9.IsVisible = false;
								waittime8.IsVisible = false;
								knockout8.IsVisible = true;
								eliminatedmsg8.IsVisible = true;
								eliminatedmsg8.Text = "ELIMINATED";
							}
							return false;
						});

						return false;
					});
				}
			}
			catch (HttpRequestException)
			{
				// The request failed, so the buttons are enabled again and the alert is shown;
				// nothing moves on to the next page.
				option29.IsEnabled = option30.IsEnabled = option31.IsEnabled = option32.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
			}
		}
		/// <summary>
		/// Version for option32, posting "4". On a wrong reply it checks the stored answer against
		/// "1", "2" and "3".
		/// </summary>
		async void Button_Clicked32(object sender, EventArgs e)
		{
			if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14)
			{
				waittime7.IsVisible = false;
			}
			else if (tim == 13)
			{
				tim = 15;
				waittime7.IsVisible = true;
			}

			timer8.IsVisible = false;
			// The chosen button is marked #e6a36a before the request. It keeps that colour until
			// the reply recolours it, or for good after a failure.
			option32.BackgroundColor = Color.FromHex("#e6a36a");
			option29.IsEnabled = false;
			option30.IsEnabled = false;
			option31.IsEnabled = false;
			option32.IsEnabled = false;

			QuestionModel questModel = new QuestionModel();
			BindingContext = questModel;

			try
			{
				using (var client = new HttpClient())
				{
					var content = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[7].Section),
						new KeyValuePair<string, string>("q_id", questModel.QuestionItems[7].Questionid),
						new KeyValuePair<string, string>("user_id", id),
						new KeyValuePair<string, string>("answer", "4"),
					});

					var response = await client.PostAsync("http://quizapp.example/app/answer", content);
					// A non-success status throws HttpRequestException, which the same catch
					// handles as a network failure.
					response.EnsureSuccessStatusCode();
					var jsonResponse = await response.Content.ReadAsStringAsync();

					var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);

					if (result.success == "1")
					{
						option32.BackgroundColor = Color.FromHex("#31d831");

						option29.Text = questModel.QuestionItems[7].Option1 + " (" + questModel.QuestionItems[7].Countoption1 + ")";

						option30.Text = questModel.QuestionItems[7].Option2 + " (" + questModel.QuestionItems[7].Countoption2 + ")";

						option31.Text = questModel.QuestionItems[7].Option3 + " (" + questModel.QuestionItems[7].Countoption3 + ")";

						option32.Text = questModel.QuestionItems[7].Option4 + " (" + questModel.QuestionItems[7].Countoption4 + ")";
					}
					else
					{
						option32.BackgroundColor = Color.FromHex("#f12424");

						if (questModel.QuestionItems[7].Answer.ToString() == "1")
						{
							option29.BackgroundColor = Color.FromHex("#31d831");
						}
						else if (questModel.QuestionItems[7].Answer.ToString() == "2")
						{
							option30.BackgroundColor = Color.FromHex("#31d831");
						}
						else if (questModel.QuestionItems[7].Answer.ToString() == "3")
						{
							option31.BackgroundColor = Color.FromHex("#31d831");
						}

						// tim is read here after the awaits, so it reflects any change made by
						// timers while the request was running.
						if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14)
						{
							waittime7.IsVisible = false;
							eliminatedmsg7.Text = "ELIMINATED";
							eliminatedmsg7.IsVisible = true;
						}
						else
						{
							eliminatedmsg7.Text = result.message;
							eliminatedmsg7.IsVisible = true;
							var answer = await DisplayAlert("", "You are eliminated." + "You can continue Playing the game !!!", "Yes", "No");
							if (!answer)
							{
								Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
							}

							Device.StartTimer(TimeSpan.FromSeconds(1), () =>
							{
								tim = 16;
								eliminatedmsg7.Text = "ELIMINATED";
								return false;
							});
						}
					}
					// The page switch uses the questModel captured at the tap, not whatever
					// BindingContext holds when the timer fires.
					Device.StartTimer(TimeSpan.FromSeconds(3), () =>
					{

						ques10.Text = "10. " + questModel.QuestionItems[9].Question;
						option37.Text = questModel.QuestionItems[9].Option1;
						option38.Text = questModel.QuestionItems[9].Option2;
						option39.Text = questModel.QuestionItems[9].Option3;
						option40.Text = questModel.QuestionItems[9].Option4;

						intro_page.IsVisible = false;
						que_page1.IsVisible = false;
						que_page2.IsVisible = false;
						que_page3.IsVisible = false;
						que_page4.IsVisible = false;
						que_page5.IsVisible = false;
						que_page6.IsVisible = false;
						que_page7.IsVisible = false;
						que_page8.IsVisible = false;
						que_page9.IsVisible = true;

						if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16)
						{
							timer9.IsVisible = false;
							waittime8.IsVisible = false;
							knockout8.IsVisible = true;
							eliminatedmsg8.IsVisible = true;
							eliminatedmsg8.Text = "ELIMINATED";
						}

						// Only a tim still equal to 15 after 10.1 seconds is moved to 16; values
						// already at 16 or elsewhere are left as they are.
						Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
						{
							if (tim == 15)
							{
								tim = 16;
								timer9.IsVisible = false;
								waittime8.IsVisible = false;
								knockout8.IsVisible = true;
								eliminatedmsg8.IsVisible = true;
								eliminatedmsg8.Text = "ELIMINATED";
							}
							return false;
						});

						return false;
					});
				}
			}
			catch (HttpRequestException)
			{
				// Enables the buttons and alerts the player, so the fourth option can be submitted
				// again after a failed post.
				option29.IsEnabled = option30.IsEnabled = option31.IsEnabled = option32.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
			}
		}
	}
}
