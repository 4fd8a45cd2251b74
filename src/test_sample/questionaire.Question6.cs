/*
 * Handles the four answer buttons for question six, then moves the quiz on to the next question
 * page. Each handler locks the four options and posts the chosen answer number, with section,
 * question id and user id from item 5 of a fresh QuestionModel, to the answer endpoint. It colours
 * the buttons from the JSON reply and, for a wrong answer, shows an elimination message and may
 * ask the user whether to continue. Three seconds later it loads item 7 into the next page. The
 * handlers share the page field tim, which they read and update along with delayed timer
 * callbacks.
 */
namespace test_sample
{
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using XamarinForms.ViewModels;


	public partial class questionaire : BasePage
	{
		/// <summary>
		/// Submits option one ("1") for question six. The four handlers differ only in the answer
		/// value sent, the button that gets the pending and result colours, and which other option
		/// can be marked as the correct one.
		/// </summary>
		async void Button_Clicked21(object sender, EventArgs e)
		{

			// On entry, a tim of 2, 4, 6, 8 or 10 is left as it is and only hides waittime5. A tim
			// of 9 moves to 11, which the timers below read later. Any other value leaves tim and
			// waittime5 untouched.
			if (tim == 4 || tim == 2 || tim==6 || tim==8 || tim == 10)
			{
				waittime5.IsVisible = false;
			}
			else if(tim==9)
			{
				tim = 11;
				waittime5.IsVisible = true;
			}
			

			timer6.IsVisible = false;

			// The orange colour marks the choice while the request is pending, and it is replaced
			// once the reply arrives. Disabling all four options stops a second answer being sent
			// for the same question; only the HttpRequestException path turns them back on.
			option21.BackgroundColor = Color.FromHex("#e6a36a");

			option21.IsEnabled = false;
			option22.IsEnabled = false;
			option23.IsEnabled = false;
			option24.IsEnabled = false;


			// A new model is built on every click and also replaces the page's BindingContext.
			// Index 5 is the sixth item, matching question six, and index 7 feeds the page shown
			// next.
			QuestionModel questModel = new QuestionModel();
			this.BindingContext = questModel;
			try
			{
				using (var client = new HttpClient())
				{
					// These fields are sent as an application/x-www-form-urlencoded body; "answer"
					// is the 1-based option number.
					var values = new[]
					{
						new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[5].Section),
						new KeyValuePair<string, string>("q_id", questModel.QuestionItems[5].Questionid),
						new KeyValuePair<string, string>("user_id", id),
						new KeyValuePair<string, string>("answer", "1")
					};

					var content = new FormUrlEncodedContent(values);

					var response = await client.PostAsync("http://quizgame.example/app/answer", content);

					// A non-success status makes EnsureSuccessStatusCode throw
					// HttpRequestException, so it lands in the same catch as a network failure and
					// the options are re-enabled.
					response.EnsureSuccessStatusCode();

					var jsonResponse = await response.Content.ReadAsStringAsync();
					var result = Newtonsoft.Json.JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);

					// success is compared as the string "1". Any other value, including a missing
					// one, takes the wrong-answer branch.
					if (result.success == "1")
					{
					
						option21.BackgroundColor = Color.FromHex("#31d831");

						// Each option gets its count appended in brackets, e.g. Option1 "Paris"
						// with Countoption1 12 becomes "Paris (12)".
						option21.Text = questModel.QuestionItems[5].Option1 + " (" + questModel.QuestionItems[5].Countoption1 + ")";
						option22.Text = questModel.QuestionItems[5].Option2 + " (" + questModel.QuestionItems[5].Countoption2 + ")";
						option23.Text = questModel.QuestionItems[5].Option3 + " (" + questModel.QuestionItems[5].Countoption3 + ")";
						option24.Text = questModel.QuestionItems[5].Option4 + " (" + questModel.QuestionItems[5].Countoption4 + ")";

					}
					else
					{
						option21.BackgroundColor = Color.FromHex("#f12424");

						// The correct option is taken from the local model's Answer, not from the
						// server reply. This chain has no case for "1", so if Answer is "1" only
						// the red mark on option21 shows.
						if (questModel.QuestionItems[5].Answer.ToString() == "2")
						{
							option22.BackgroundColor = Color.FromHex("#31d831");

						}
						else if (questModel.QuestionItems[5].Answer.ToString() == "3")
						{
							option23.BackgroundColor = Color.FromHex("#31d831");

						}
						else if ((questModel.QuestionItems[5].Answer.ToString() == "4"))
						{
							option24.BackgroundColor = Color.FromHex("#31d831");

						}


						// For these tim values the message is set straight to "ELIMINATED" with no
						// dialog. Any other value, including 11 from the entry step, shows the
						// server's message and asks the user.
						if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10)
						{
							waittime5.IsVisible = false;
							eliminatedmsg5.Text = "ELIMINATED";
							eliminatedmsg5.IsVisible = true;
						}
						else
						{
							eliminatedmsg5.Text = result.message;
							eliminatedmsg5.IsVisible = true;
							// Because the dialog is awaited, the one-second and three-second
							// timers below are not started until the user answers it.
							var answer = await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No");
							if (!answer)
							{
								// Choosing "No" opens the home page modally. The one-second timer
								// below is still started either way.
								Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
							}
							// This one-shot timer returns false so it fires once, setting tim to
							// 12 so that the three-second step below shows the knockout panel for
							// this user.
							Device.StartTimer(TimeSpan.FromSeconds(1), () =>
							{
						
									tim = 12;
									eliminatedmsg5.Text = "ELIMINATED";
							
								return false;
							});
						
						}
					}

					// This one-shot timer runs on both the correct and wrong paths and is
					// registered after any dialog has closed. It fills ques8 and options 29–32
					// from item 7 and leaves only que_page7 visible.
					Device.StartTimer(TimeSpan.FromSeconds(3), () =>
					{

						ques8.Text = "8. " + questModel.QuestionItems[7].Question;

						option29.Text = questModel.QuestionItems[7].Option1;

						option30.Text = questModel.QuestionItems[7].Option2;

						option31.Text = questModel.QuestionItems[7].Option3;

						option32.Text = questModel.QuestionItems[7].Option4;

						intro_page.IsVisible = false;
						que_page1.IsVisible = false;
						que_page2.IsVisible = false;
						que_page3.IsVisible = false;
						que_page4.IsVisible = false;
						que_page5.IsVisible = false;
						que_page6.IsVisible = false;
						que_page7.IsVisible = true;

						// The set includes 12, so a user marked by the one-second timer after a
						// wrong answer sees the knockout panel as soon as the page appears.
						if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim==12)
						{
							timer7.IsVisible = false;
							waittime6.IsVisible = false;
							knockout6.IsVisible = true;
							eliminatedmsg6.IsVisible = true;
							eliminatedmsg6.Text = "ELIMINATED";

						}
						// This check runs 10.1 seconds after the page switch. Example: tim 9 at
						// click becomes 11; with a correct answer nothing changes it, so here it
						// becomes 12 and the knockout panel is shown. A tim already set to 12 is
						// skipped because the earlier check handled it.
						Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
						{
							if (tim == 11)
							{
								tim = 12;
								timer7.IsVisible = false;
								waittime6.IsVisible = false;
								knockout6.IsVisible = true;
								eliminatedmsg6.IsVisible = true;
								eliminatedmsg6.Text = "ELIMINATED";
							}

							return false;
						});
						return false;
					});

				}
			}
			catch (HttpRequestException)
			{
				// This resets the options so the user can retry the same question. The chosen
				// button keeps its orange colour, and tim keeps any change made at entry.
				option21.IsEnabled = option22.IsEnabled = option23.IsEnabled = option24.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
			}
		}


		/// <summary>
		/// Submits option two ("2") and follows the same flow as Button_Clicked21. The wrong-answer
		/// highlight can point at option 1, 3 or 4.
		/// </summary>
		private async void Button_Clicked22(Object sender, EventArgs e)
		{
			if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10)
			{
				waittime5.IsVisible = false;
			}
			else if (tim == 9)
			{
				tim = 11;
				waittime5.IsVisible = true;
			}
			timer6.IsVisible = false;
			option22.BackgroundColor = Color.FromHex("#e6a36a");

			option21.IsEnabled = false;
			option22.IsEnabled = false;
			option23.IsEnabled = false;
			option24.IsEnabled = false;

				QuestionModel questModel = new QuestionModel();
				this.BindingContext = questModel;
				try
				{
					using (var client = new HttpClient())
					{
						var values = new[]
					{
						new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[5].Section),
						new KeyValuePair<string, string>("q_id", questModel.QuestionItems[5].Questionid),
						new KeyValuePair<string, string>("user_id", id),
						new KeyValuePair<string, string>("answer", "2")
					};

						var content = new FormUrlEncodedContent(values);

						var response = await client.PostAsync("http://quizgame.example/app/answer", content);

						response.EnsureSuccessStatusCode();

						var jsonResponse = await response.Content.ReadAsStringAsync();
						var result = Newtonsoft.Json.JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);

						if (result.success == "1")
						{
							//correct
							option22.BackgroundColor = Color.FromHex("#31d831");

							option21.Text = questModel.QuestionItems[5].Option1 + " (" + questModel.QuestionItems[5].Countoption1 + ")";
							option22.Text = questModel.QuestionItems[5].Option2 + " (" + questModel.QuestionItems[5].Countoption2 + ")";
							option23.Text = questModel.QuestionItems[5].Option3 + " (" + questModel.QuestionItems[5].Countoption3 + ")";
							option24.Text = questModel.QuestionItems[5].Option4 + " (" + questModel.QuestionItems[5].Countoption4 + ")";


						}
						else
						{
							//incorrect
							option22.BackgroundColor = Color.FromHex("#f12424");

							// With no case for "2", a model Answer equal to this choice leaves
							// only the red mark.
							if (questModel.QuestionItems[5].Answer.ToString() == "1")
							{
								option21.BackgroundColor = Color.FromHex("#31d831");

							}
							else if (questModel.QuestionItems[5].Answer.ToString() == "3")
							{
								option23.BackgroundColor = Color.FromHex("#31d831");

							}
							else if ((questModel.QuestionItems[5].Answer.ToString() == "4"))
							{
								option24.BackgroundColor = Color.FromHex("#31d831");

							}




							// This uses the same tim split as the first handler: a fixed
							// "ELIMINATED" text for these values, otherwise the server message and
							// the continue dialog.
							if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10)
							{

								waittime5.IsVisible = false;
								eliminatedmsg5.Text = "ELIMINATED";
								eliminatedmsg5.IsVisible = true;
							}
							else
							{
								eliminatedmsg5.Text = result.message;
								eliminatedmsg5.IsVisible = true;
								var answer = await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No");
								if (!answer)
								{
									Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
								}
								Device.StartTimer(TimeSpan.FromSeconds(1), () =>
								{
									tim = 12;
									eliminatedmsg5.Text = "ELIMINATED";
									return false;
								});
							}
						}
					
						// The next page is loaded after three seconds, once any dialog has been
						// closed.
						Device.StartTimer(TimeSpan.FromSeconds(3), () =>
						{


							ques8.Text = "8. " + questModel.QuestionItems[7].Question;

							option29.Text = questModel.QuestionItems[7].Option1;

							option30.Text = questModel.QuestionItems[7].Option2;

							option31.Text = questModel.QuestionItems[7].Option3;

							option32.Text = questModel.QuestionItems[7].Option4;

							intro_page.IsVisible = false;
							que_page1.IsVisible = false;
							que_page2.IsVisible = false;
							que_page3.IsVisible = false;
							que_page4.IsVisible = false;
							que_page5.IsVisible = false;
							que_page6.IsVisible = false;
							que_page7.IsVisible = true;


							if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12)
							{
								timer7.IsVisible = false;
								waittime6.IsVisible = false;
								knockout6.IsVisible = true;
								eliminatedmsg6.IsVisible = true;
								eliminatedmsg6.Text = "ELIMINATED";

							}
							// This uses the same 10.1-second check as Button_Clicked21, turning a
							// remaining tim of 11 into 12 and showing the knockout panel.
							Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
							{
								if (tim == 11)
								{
									tim = 12;
									timer7.IsVisible = false;
									waittime6.IsVisible = false;
									knockout6.IsVisible = true;
									eliminatedmsg6.IsVisible = true;
									eliminatedmsg6.Text = "ELIMINATED";
								}

								return false;
							});
							return false;
						});


					}
				}
				catch (HttpRequestException)
				{
					// Retry path: the options are enabled again, and the choice stays orange until
					// the next attempt.
					option21.IsEnabled = option22.IsEnabled = option23.IsEnabled = option24.IsEnabled = true;
					await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
				}
		}
		 
		/// <summary>
		/// Submits option three ("3") and follows the same flow as Button_Clicked21. The
		/// wrong-answer highlight can point at option 1, 2 or 4.
		/// </summary>
		async void Button_Clicked23(object sender, EventArgs e)
		{

			if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10)
			{
				waittime5.IsVisible = false;
			}
			else if (tim == 9)
			{
				tim = 11;
				waittime5.IsVisible = true;
			}


			timer6.IsVisible = false;
			
			option23.BackgroundColor = Color.FromHex("#e6a36a");

			option21.IsEnabled = false;
			option22.IsEnabled = false;
			option23.IsEnabled = false;
			option24.IsEnabled = false;

				QuestionModel questModel = new QuestionModel();
				this.BindingContext = questModel;
				try
				{
					using (var client = new HttpClient())
					{
						var values = new[]
					{
						new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[5].Section),
						new KeyValuePair<string, string>("q_id", questModel.QuestionItems[5].Questionid),
						new KeyValuePair<string, string>("user_id", id),
						new KeyValuePair<string, string>("answer", "3")
					};

						var content = new FormUrlEncodedContent(values);

						var response = await client.PostAsync("http://quizgame.example/app/answer", content);

						response.EnsureSuccessStatusCode();

						var jsonResponse = await response.Content.ReadAsStringAsync();
						var result = Newtonsoft.Json.JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);

						if (result.success == "1")
						{
							//correct
							option23.BackgroundColor = Color.FromHex("#31d831");

							option21.Text = questModel.QuestionItems[5].Option1 + " (" + questModel.QuestionItems[5].Countoption1 + ")";
							option22.Text = questModel.QuestionItems[5].Option2 + " (" + questModel.QuestionItems[5].Countoption2 + ")";
							option23.Text = questModel.QuestionItems[5].Option3 + " (" + questModel.QuestionItems[5].Countoption3 + ")";
							option24.Text = questModel.QuestionItems[5].Option4 + " (" + questModel.QuestionItems[5].Countoption4 + ")";


						}
						else
						{
							//incorrect
							option23.BackgroundColor = Color.FromHex("#f12424");

							// The correct option comes from the model's Answer string, and "3" has
							// no case here.
							if (questModel.QuestionItems[5].Answer.ToString() == "1")
							{
								option21.BackgroundColor = Color.FromHex("#31d831");

							}
							else if (questModel.QuestionItems[5].Answer.ToString() == "2")
							{
								option22.BackgroundColor = Color.FromHex("#31d831");

							}
							else if ((questModel.QuestionItems[5].Answer.ToString() == "4"))
							{
								option24.BackgroundColor = Color.FromHex("#31d831");

							}




							if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10)
							{
								waittime5.IsVisible = false;
								eliminatedmsg5.Text = "ELIMINATED";
								eliminatedmsg5.IsVisible = true;
							}
							else
							{
								eliminatedmsg5.Text = result.message;
								eliminatedmsg5.IsVisible = true;
								// Awaiting this dialog delays the one-second and three-second
								// timers until the user responds.
								var answer = await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No");
								if (!answer)
								{
									Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
								}

								Device.StartTimer(TimeSpan.FromSeconds(1), () =>
								{
									tim = 12;
									eliminatedmsg5.Text = "ELIMINATED";
									return false;
								});
							}


						}

						// This step switches to que_page7 with the item 7 question and options.
						Device.StartTimer(TimeSpan.FromSeconds(3), () =>
						{


							ques8.Text = "8. " + questModel.QuestionItems[7].Question;

							option29.Text = questModel.QuestionItems[7].Option1;

							option30.Text = questModel.QuestionItems[7].Option2;

							option31.Text = questModel.QuestionItems[7].Option3;

							option32.Text = questModel.QuestionItems[7].Option4;

							intro_page.IsVisible = false;
							que_page1.IsVisible = false;
							que_page2.IsVisible = false;
							que_page3.IsVisible = false;
							que_page4.IsVisible = false;
							que_page5.IsVisible = false;
							que_page6.IsVisible = false;
							que_page7.IsVisible = true;

							if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12)
							{
								timer7.IsVisible = false;
								waittime6.IsVisible = false;
								knockout6.IsVisible = true;
								eliminatedmsg6.IsVisible = true;
								eliminatedmsg6.Text = "ELIMINATED";

							}
							// If the entry step set tim to 11 and nothing changed it since, it
							// becomes 12 here and the knockout panel appears.
							Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
							{
								if (tim == 11)
								{
									tim = 12;
									timer7.IsVisible = false;
									waittime6.IsVisible = false;
									knockout6.IsVisible = true;
									eliminatedmsg6.IsVisible = true;
									eliminatedmsg6.Text = "ELIMINATED";
								}

								return false;
							});
							return false;
						});

					}
				}
				catch (HttpRequestException)
				{
					// A failed or non-success request lets the user pick again for question six.
					option21.IsEnabled = option22.IsEnabled = option23.IsEnabled = option24.IsEnabled = true;
					await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
				}
		}
		 
		/// <summary>
		/// Submits option four ("4") and follows the same flow as Button_Clicked21. The
		/// wrong-answer highlight can point at option 1, 2 or 3.
		/// </summary>
		async void Button_Clicked24(object sender, EventArgs e)
		{
			if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10)
			{
				waittime5.IsVisible = false;
			}
			else if (tim == 9)
			{
				tim = 11;
				waittime5.IsVisible = true;
			}


			timer6.IsVisible = false;
			
			option24.BackgroundColor = Color.FromHex("#e6a36a");

			option21.IsEnabled = false;
			option22.IsEnabled = false;
			option23.IsEnabled = false;
			option24.IsEnabled = false;

				QuestionModel questModel = new QuestionModel();
				this.BindingContext = questModel;
				try
				{
					using (var client = new HttpClient())
					{
						var values = new[]
					{
						new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[5].Section),
						new KeyValuePair<string, string>("q_id", questModel.QuestionItems[5].Questionid),
						new KeyValuePair<string, string>("user_id", id),
						new KeyValuePair<string, string>("answer", "4")
					};

						var content = new FormUrlEncodedContent(values);

						var response = await client.PostAsync("http://quizgame.example/app/answer", content);

						response.EnsureSuccessStatusCode();

						var jsonResponse = await response.Content.ReadAsStringAsync();
						var result = Newtonsoft.Json.JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);

						if (result.success == "1")
						{
							//correct
							option24.BackgroundColor = Color.FromHex("#31d831");

							option21.Text = questModel.QuestionItems[5].Option1 + " (" + questModel.QuestionItems[5].Countoption1 + ")";
							option22.Text = questModel.QuestionItems[5].Option2 + " (" + questModel.QuestionItems[5].Countoption2 + ")";
							option23.Text = questModel.QuestionItems[5].Option3 + " (" + questModel.QuestionItems[5].Countoption3 + ")";
							option24.Text = questModel.QuestionItems[5].Option4 + " (" + questModel.QuestionItems[5].Countoption4 + ")";


						}
						else
						{
							//incorrect
							option24.BackgroundColor = Color.FromHex("#f12424");

							// "4" has no case, so a model Answer equal to this choice leaves only
							// the red mark on option24.
							if (questModel.QuestionItems[5].Answer.ToString() == "1")
							{
								option21.BackgroundColor = Color.FromHex("#31d831");

							}
							else if (questModel.QuestionItems[5].Answer.ToString() == "2")
							{
								option22.BackgroundColor = Color.FromHex("#31d831");

							}
							else if ((questModel.QuestionItems[5].Answer.ToString() == "3"))
							{
								option23.BackgroundColor = Color.FromHex("#31d831");

							}
							// This check follows the colour chain directly and sits inside the
							// wrong-answer branch, so it applies only after a failed answer.
							if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10)
							{
							
								waittime5.IsVisible = false;
								eliminatedmsg5.Text = "ELIMINATED";
								eliminatedmsg5.IsVisible = true;
							}
							else
							{
								eliminatedmsg5.Text = result.message;
								eliminatedmsg5.IsVisible = true;
								var answer = await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No");
								if (!answer)
								{
									Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
								}
								// The one-shot timer sets tim to 12 one second after the dialog
								// closes, before the three-second page switch reads it.
								Device.StartTimer(TimeSpan.FromSeconds(1), () =>
								{
									tim = 12;
									eliminatedmsg5.Text = "ELIMINATED";
									return false;
								});
							}
						}

						// This switch to que_page7 is the same as in the other three handlers.
						Device.StartTimer(TimeSpan.FromSeconds(3), () =>
						{


							ques8.Text = "8. " + questModel.QuestionItems[7].Question;

							option29.Text = questModel.QuestionItems[7].Option1;

							option30.Text = questModel.QuestionItems[7].Option2;

							option31.Text = questModel.QuestionItems[7].Option3;

							option32.Text = questModel.QuestionItems[7].Option4;

							intro_page.IsVisible = false;
							que_page1.IsVisible = false;
							que_page2.IsVisible = false;
							que_page3.IsVisible = false;
							que_page4.IsVisible = false;
							que_page5.IsVisible = false;
							que_page6.IsVisible = false;
							que_page7.IsVisible = true;

							if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12)
							{
								timer7.IsVisible = false;
								waittime6.IsVisible = false;
								knockout6.IsVisible = true;
								eliminatedmsg6.IsVisible = true;
								eliminatedmsg6.Text = "ELIMINATED";

							}
							// The final 10.1-second check affects only a tim still at 11.
							Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
							{
								if (tim == 11)
								{
									tim = 12;
									timer7.IsVisible = false;
									waittime6.IsVisible = false;
									knockout6.IsVisible = true;
									eliminatedmsg6.IsVisible = true;
									eliminatedmsg6.Text = "ELIMINATED";
								}

								return false;
							});
							return false;
						});


					}
				}
				catch (HttpRequestException)
				{
					// All four options are re-enabled and an alert is shown; the question stays on
					// screen for another attempt.
					option21.IsEnabled = option22.IsEnabled = option23.IsEnabled = option24.IsEnabled = true;
					await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
				}
		}
	}
}
