/*
 * Handles a tap on any of the four answers to the fourth question (QuestionItems[3]). Each handler
 * locks the options, posts the choice to the answer endpoint and colours the options from the
 * server's verdict. After timers it moves the page on to the sixth item's question on que_page5.
 * The four methods differ only in the answer value sent ("1" to "4") and the button they treat as
 * tapped. They share the class field tim as a state code: 2, 4 and 6 lead straight to the
 * eliminated display, 5 becomes 7 on answering, and 8 is set once elimination is shown.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using XamarinForms.ViewModels;
using Newtonsoft.Json;
using System.Net.Http;

using Newtonsoft.Json.Linq;


namespace test_sample
{
	public partial class questionaire : BasePage
	{
		/// <summary>
		/// Answer 1 for the fourth question. tim is read and changed before any await, so a 5
		/// becomes 7 at the moment of the tap, before the server replies.
		/// </summary>
		async void Button_Clicked13(object sender, EventArgs e)
		{
			// States 2, 4 and 6 keep waittime3 hidden. A 5 is moved to 7, and the 10.1-second
			// check further down acts only on that 7.
			if (tim == 4 || tim == 2 || tim == 6)
			{
				waittime3.IsVisible = false;
			}
			else if (tim == 5)
			{
				tim = 7;
				waittime3.IsVisible = true;

			}
			timer4.IsVisible = false;
			// Orange marks the tapped option while the request is in flight. The verdict later
			// replaces it with green or red, and it stays orange if the request throws.
			option13.BackgroundColor = Color.FromHex("#e6a36a");

			// All four options are disabled so a second tap cannot send another answer. The catch
			// block below is the only place in this handler that turns them back on.
			option13.IsEnabled = false;
			option14.IsEnabled = false;
			option15.IsEnabled = false;
			option16.IsEnabled = false;
			// A fresh QuestionModel is built on each tap and becomes the page's BindingContext.
			// Index 3 is the fourth item and index 5, used in the delayed step, is the sixth, so
			// the model needs at least six items or the indexing throws.
			var questModel = new QuestionModel();
			BindingContext = questModel;
			try
			{
				using (var client = new HttpClient())
				{
					// These are the form fields for the answer endpoint. user_id comes from the
					// class field id, and answer is this button's option number as a string.
					var values = new List<KeyValuePair<string, string>>
					{
						new KeyValuePair<string, string>("sec_id",questModel.QuestionItems[3].Section),
						new KeyValuePair<string, string>("q_id",questModel.QuestionItems[3].Questionid),
						new KeyValuePair<string, string>("user_id",id),
						new KeyValuePair<string, string>("answer","1"),
					};
					var content = new FormUrlEncodedContent(values);
					var response = await client.PostAsync("http://quiz-service.example/app/answer", content);

					// A non-success status throws HttpRequestException, which the catch below
					// handles. In that case no verdict colours are applied and no timers start.
					response.EnsureSuccessStatusCode();

					var jsonResponse = await response.Content.ReadAsStringAsync();

					// success is compared with the string "1". Any other value, including null
					// when the field is absent, takes the wrong-answer branch.
					var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
					if (result.success == "1")
					{
						option13.BackgroundColor = Color.FromHex("#31d831");
						// Each label gets its count in parentheses. For example, Option1 "Paris"
						// with Countoption1 12 reads "Paris (12)". The counts come from
						// questModel, not from the response.
						option13.Text = questModel.QuestionItems[3].Option1+" ("+ questModel.QuestionItems[3].Countoption1+")";
						option14.Text = questModel.QuestionItems[3].Option2 + " (" + questModel.QuestionItems[3].Countoption2 + ")";
						option15.Text = questModel.QuestionItems[3].Option3 + " (" + questModel.QuestionItems[3].Countoption3 + ")";
						option16.Text = questModel.QuestionItems[3].Option4 + " (" + questModel.QuestionItems[3].Countoption4 + ")";
					}
					else
					{
						// The correct option is found by comparing Answer.ToString() with "2", "3"
						// and "4". "1" is not tested, so when Answer is "1" or any other value, no
						// option turns green.
						option13.BackgroundColor = Color.FromHex("#f12424");
						if (questModel.QuestionItems[3].Answer.ToString() == "2")
						{
							option14.BackgroundColor = Color.FromHex("#31d831");
						} else if (questModel.QuestionItems[3].Answer.ToString() == "3")
						{
							option15.BackgroundColor = Color.FromHex("#31d831");
						} else if (questModel.QuestionItems[3].Answer.ToString() == "4")
						{
							option16.BackgroundColor = Color.FromHex("#31d831");
						}
						// Players already in state 2, 4 or 6 just see ELIMINATED. Everyone else
						// sees the server's message and a prompt.
						if (tim == 2 || tim == 4 || tim == 6)
						{
							waittime3.IsVisible = false;
							eliminatedmsg3.Text = "ELIMINATED";
							eliminatedmsg3.IsVisible = true;
						}
						else
						{
							eliminatedmsg3.Text = result.message;
							eliminatedmsg3.IsVisible = true;
							// Awaiting the dialog pauses the handler, so the 1-second and 3-second
							// timers below start only after the player answers it. Choosing No
							// pushes the home page modally, but that push is not awaited and the
							// handler still goes on to start both timers.
							if (!await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
							{
								Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
							}

							// Returning false makes this a one-shot timer. It is started just
							// before the 3-second timer, so tim is already 8 when the next page's
							// check runs and the knockout appears. For example, tim goes 5 to 7 on
							// the tap, then 8 one second after the prompt closes.
							Device.StartTimer(TimeSpan.FromSeconds(1), () =>
							{
								tim = 8;
								eliminatedmsg3.Text = "ELIMINATED";

								return false;
							});
						}
					}
					// This runs once, 3 seconds after the verdict (or after the prompt closes). It
					// loads the sixth item into ques6 and option21–option24, shows que_page5 and
					// hides the intro and the other pages.
					Device.StartTimer(TimeSpan.FromSeconds(3), () =>
					{
						ques6.Text = "6. "+questModel.QuestionItems[5].Question;
						option21.Text = questModel.QuestionItems[5].Option1;
						option22.Text = questModel.QuestionItems[5].Option2;
						option23.Text = questModel.QuestionItems[5].Option3;
						option24.Text = questModel.QuestionItems[5].Option4;

						intro_page.IsVisible = false;
						que_page1.IsVisible = false;
						que_page2.IsVisible = false;
						que_page3.IsVisible = false;
						que_page4.IsVisible = false;
						que_page5.IsVisible = true;


						// States 2, 4, 6 and 8 open the next page in its eliminated look: timer5
						// and waittime4 are hidden, and knockout4 and eliminatedmsg4 are shown.
						if (tim == 4 || tim == 2 || tim == 6 || tim == 8)
						{
							timer5.IsVisible = false;
							waittime4.IsVisible = false;
							knockout4.IsVisible = true;
							eliminatedmsg4.IsVisible = true;
							eliminatedmsg4.Text = "ELIMINATED";
						}


						// This fires 10.1 seconds after the next page appears. If tim is still 7
						// when it runs, it becomes 8 and the eliminated look is applied. Any other
						// value leaves the page unchanged.
						Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
						{
							if (tim == 7)
							{
								tim = 8;
								timer5.IsVisible = false;
								waittime4.IsVisible = false;
								knockout4.IsVisible = true;
								eliminatedmsg4.IsVisible = true;
								eliminatedmsg4.Text = "ELIMINATED";
							}

							return false;
						});

						return false;
					}

					);
				}
			}
			catch (HttpRequestException)
			{
				// All four options are unlocked so the same handler can run again. The tapped
				// option keeps its orange colour, and a tim that was 5 stays at 7 from the first
				// step.
				option13.IsEnabled = option14.IsEnabled = option15.IsEnabled = option16.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
			}

		}

		/// <summary>
		/// Answer 2 for the fourth question. The flow matches Button_Clicked13 step for step; only
		/// the answer value and the button coloured differ.
		/// </summary>
		async void Button_Clicked14(object sender, EventArgs e)
		{
			if (tim == 4 || tim == 2 || tim == 6)
			{
				waittime3.IsVisible = false;
			}
			else if (tim == 5)
			{
				tim = 7;
				waittime3.IsVisible = true;

			}
			timer4.IsVisible = false;
			// option14 is the tapped button here, so it gets the in-flight orange and later the
			// green or red verdict.
			option14.BackgroundColor = Color.FromHex("#e6a36a");

			option13.IsEnabled = false;
			option14.IsEnabled = false;
			option15.IsEnabled = false;
			option16.IsEnabled = false;
			var questModel = new QuestionModel();
			BindingContext = questModel;
			try
			{
				using (var client = new HttpClient())
				{
					// These are the same fields as in the first handler, with answer set to "2".
					var values = new List<KeyValuePair<string, string>>
					{
						new KeyValuePair<string, string>("sec_id",questModel.QuestionItems[3].Section),
						new KeyValuePair<string, string>("q_id",questModel.QuestionItems[3].Questionid),
						new KeyValuePair<string, string>("user_id",id),
						new KeyValuePair<string, string>("answer","2"),
					};
					var content = new FormUrlEncodedContent(values);
					var response = await client.PostAsync("http://quiz-service.example/app/answer", content);

					response.EnsureSuccessStatusCode();

					var jsonResponse = await response.Content.ReadAsStringAsync();
					var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
					// On "1" the tapped option14 turns green and all four labels show their
					// counts.
					if (result.success == "1")
					{
						option14.BackgroundColor = Color.FromHex("#31d831");
						option13.Text = questModel.QuestionItems[3].Option1 + " (" + questModel.QuestionItems[3].Countoption1 + ")";
						option14.Text = questModel.QuestionItems[3].Option2 + " (" + questModel.QuestionItems[3].Countoption2 + ")";
						option15.Text = questModel.QuestionItems[3].Option3 + " (" + questModel.QuestionItems[3].Countoption3 + ")";
						option16.Text = questModel.QuestionItems[3].Option4 + " (" + questModel.QuestionItems[3].Countoption4 + ")";
					}
					else
					{
						option14.BackgroundColor = Color.FromHex("#f12424");
						// Here "1", "3" and "4" are tested for the correct option, but "2" is not.
						if (questModel.QuestionItems[3].Answer.ToString() == "1")
						{
							option13.BackgroundColor = Color.FromHex("#31d831");
						}else if (questModel.QuestionItems[3].Answer.ToString() == "3")
						{
							option15.BackgroundColor = Color.FromHex("#31d831");
						}
						else if (questModel.QuestionItems[3].Answer.ToString() == "4")
						{
							option16.BackgroundColor = Color.FromHex("#31d831");
						}

						if (tim == 2 || tim == 4 || tim == 6)
						{
							waittime3.IsVisible = false;

							eliminatedmsg3.Text = "ELIMINATED";
							eliminatedmsg3.IsVisible = true;
						}
						else
						{
							eliminatedmsg3.Text = result.message;

							eliminatedmsg3.IsVisible = true;
							// The awaited prompt holds back the timers below until it is
							// dismissed, as in the first handler.
							if (!await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
							{
								Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
							}

							Device.StartTimer(TimeSpan.FromSeconds(1), () =>
							{
								tim = 8;
								eliminatedmsg3.Text = "ELIMINATED";

								return false;
							});
						}


					}
					// This moves to que_page5 after 3 seconds. The tim check inside decides
					// whether that page opens already knocked out.
					Device.StartTimer(TimeSpan.FromSeconds(3), () =>
					{
						ques6.Text = "6. "+questModel.QuestionItems[5].Question;
						option21.Text = questModel.QuestionItems[5].Option1;
						option22.Text = questModel.QuestionItems[5].Option2;
						option23.Text = questModel.QuestionItems[5].Option3;
						option24.Text = questModel.QuestionItems[5].Option4;
						intro_page.IsVisible = false;
						que_page1.IsVisible = false;
						que_page2.IsVisible = false;
						que_page3.IsVisible = false;
						que_page4.IsVisible = false;
						que_page5.IsVisible = true;

						if (tim == 4 || tim == 2 || tim == 6 || tim == 8)
						{
							timer5.IsVisible = false;
							waittime4.IsVisible = false;
							knockout4.IsVisible = true;
							eliminatedmsg4.IsVisible = true;
							eliminatedmsg4.Text = "ELIMINATED";
						}


						// This is the same 10.1-second one-shot check: only a tim still at 7 is
						// turned into 8 with the eliminated look.
						Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
						{
							if (tim == 7)
							{
								tim = 8;
								timer5.IsVisible = false;
								waittime4.IsVisible = false;
								knockout4.IsVisible = true;
								eliminatedmsg4.IsVisible = true;
								eliminatedmsg4.Text = "ELIMINATED";
							}

							return false;
						});

						return false;
					}

					);
				}
			}
			catch (HttpRequestException)
			{
				// When the request throws, the options unlock and an alert is shown. No page
				// change is scheduled.
				option13.IsEnabled = option14.IsEnabled = option15.IsEnabled = option16.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
			}

		}

		/// <summary>
		/// Answer 3, with the same flow as the other handlers and option15 as the tapped button.
		/// </summary>
		async void Button_Clicked15(object sender, EventArgs e)
		{
			if (tim == 4 || tim == 2 || tim == 6)
			{
				waittime3.IsVisible = false;
			}
			else if (tim == 5)
			{
				// As in the other handlers, 5 moves to 7 here, before any network call.
				tim = 7;
				waittime3.IsVisible = true;

			}
			timer4.IsVisible = false;
			
			option15.BackgroundColor = Color.FromHex("#e6a36a");
			
			option13.IsEnabled = false;
			option14.IsEnabled = false;
			option15.IsEnabled = false;
			option16.IsEnabled = false;
			var questModel = new QuestionModel();
			BindingContext = questModel;
			try
			{
				using (var client = new HttpClient())
				{
					// The answer field is "3" for this button.
					var values = new List<KeyValuePair<string, string>>
				{
					new KeyValuePair<string, string>("sec_id",questModel.QuestionItems[3].Section),
					new KeyValuePair<string, string>("q_id",questModel.QuestionItems[3].Questionid),
					new KeyValuePair<string, string>("user_id",id),
					new KeyValuePair<string, string>("answer","3"),
				};
					var content = new FormUrlEncodedContent(values);
					var response = await client.PostAsync("http://quiz-service.example/app/answer", content);

					response.EnsureSuccessStatusCode();

					var jsonResponse = await response.Content.ReadAsStringAsync();

					var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
					// On "1" the tapped option15 turns green and all four labels get their counts.
					if (result.success == "1")
					{
						option15.BackgroundColor = Color.FromHex("#31d831");
						option13.Text = questModel.QuestionItems[3].Option1 + " (" + questModel.QuestionItems[3].Countoption1 + ")";
						option14.Text = questModel.QuestionItems[3].Option2 + " (" + questModel.QuestionItems[3].Countoption2 + ")";
						option15.Text = questModel.QuestionItems[3].Option3 + " (" + questModel.QuestionItems[3].Countoption3 + ")";
						option16.Text = questModel.QuestionItems[3].Option4 + " (" + questModel.QuestionItems[3].Countoption4 + ")";
					}
					else
					{
						option15.BackgroundColor = Color.FromHex("#f12424");
						// The correct-option check covers "1", "2" and "4". For any other Answer,
						// no button turns green.
						if (questModel.QuestionItems[3].Answer.ToString() == "1")
						{
							option13.BackgroundColor = Color.FromHex("#31d831");
						}
						else if (questModel.QuestionItems[3].Answer.ToString() == "2")
						{
							option14.BackgroundColor = Color.FromHex("#31d831");
						}
					
						else if (questModel.QuestionItems[3].Answer.ToString() == "4")
						{
							option16.BackgroundColor = Color.FromHex("#31d831");
						}
						if (tim == 2 || tim == 4 || tim == 6)
						{
							waittime3.IsVisible = false;

							eliminatedmsg3.Text = "ELIMINATED";
							eliminatedmsg3.IsVisible = true;
						}
						else
						{
							eliminatedmsg3.Text = result.message;

							eliminatedmsg3.IsVisible = true;
							if (!await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
							{
								Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
							}

							// This one-shot timer sets tim to 8 and swaps the server's text for
							// ELIMINATED one second after the prompt closes.
							Device.StartTimer(TimeSpan.FromSeconds(1), () =>
							{
								tim = 8;
								eliminatedmsg3.Text = "ELIMINATED";

								return false;
							});
						}

					}
					Device.StartTimer(TimeSpan.FromSeconds(3), () =>
					{
						ques6.Text = "6. "+questModel.QuestionItems[5].Question;
						option21.Text = questModel.QuestionItems[5].Option1;
						option22.Text = questModel.QuestionItems[5].Option2;
						option23.Text = questModel.QuestionItems[5].Option3;
						option24.Text = questModel.QuestionItems[5].Option4;
						intro_page.IsVisible = false;
						que_page1.IsVisible = false;
						que_page2.IsVisible = false;
						que_page3.IsVisible = false;
						que_page4.IsVisible = false;
						que_page5.IsVisible = true;

						// A tim of 8 set by the 1-second timer above lands here, so a wrong answer
						// in state 5 opens the next page knocked out.
						if (tim == 4 || tim == 2 || tim == 6 || tim == 8)
						{
							timer5.IsVisible = false;
							waittime4.IsVisible = false;
							knockout4.IsVisible = true;
							eliminatedmsg4.IsVisible = true;
							eliminatedmsg4.Text = "ELIMINATED";
						}


						Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
						{
							if (tim == 7)
							{
								tim = 8;
								timer5.IsVisible = false;
								waittime4.IsVisible = false;
								knockout4.IsVisible = true;
								eliminatedmsg4.IsVisible = true;
								eliminatedmsg4.Text = "ELIMINATED";
							}

							// Returning false stops the timer after this single check.
							return false;
						});

						return false;
					}

					);
				}
			}
			catch (HttpRequestException)
			{
				// The options unlock so the player can tap again, and the alert reports that the
				// server could not be reached.
				option13.IsEnabled = option14.IsEnabled = option15.IsEnabled = option16.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
			}

		}

		/// <summary>
		/// Answer 4, with the same flow and option16 as the tapped button. The correct-option check
		/// covers "1" to "3".
		/// </summary>
		async void Button_Clicked16(object sender, EventArgs e)
		{
			if (tim == 4 || tim == 2 || tim == 6)
			{
				waittime3.IsVisible = false;
			}
			else if (tim == 5)
			{
				tim = 7;
				waittime3.IsVisible = true;

			}
			timer4.IsVisible = false;
			option16.BackgroundColor = Color.FromHex("#e6a36a");

			option13.IsEnabled = false;
			option14.IsEnabled = false;
			option15.IsEnabled = false;
			option16.IsEnabled = false;
			var questModel = new QuestionModel();
			BindingContext = questModel;
			try
			{
				using (var client = new HttpClient())
				{
					// The answer field is "4" for this button.
					var values = new List<KeyValuePair<string, string>>
				{
					new KeyValuePair<string, string>("sec_id",questModel.QuestionItems[3].Section),
					new KeyValuePair<string, string>("q_id",questModel.QuestionItems[3].Questionid),
					new KeyValuePair<string, string>("user_id",id),
					new KeyValuePair<string, string>("answer","4"),
				};
					var content = new FormUrlEncodedContent(values);
					var response = await client.PostAsync("http://quiz-service.example/app/answer", content);

					response.EnsureSuccessStatusCode();

					var jsonResponse = await response.Content.ReadAsStringAsync();

					var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
					if (result.success == "1")
					{
						option16.BackgroundColor = Color.FromHex("#31d831");
						option13.Text = questModel.QuestionItems[3].Option1 + " (" + questModel.QuestionItems[3].Countoption1 + ")";
						option14.Text = questModel.QuestionItems[3].Option2 + " (" + questModel.QuestionItems[3].Countoption2 + ")";
						option15.Text = questModel.QuestionItems[3].Option3 + " (" + questModel.QuestionItems[3].Countoption3 + ")";
						option16.Text = questModel.QuestionItems[3].Option4 + " (" + questModel.QuestionItems[3].Countoption4 + ")";
					}
					else
					{
						option16.BackgroundColor = Color.FromHex("#f12424");
						// If Answer is "4" or anything outside "1" to "3", no option turns green.
						if (questModel.QuestionItems[3].Answer.ToString() == "1")
						{
							option13.BackgroundColor = Color.FromHex("#31d831");
						}
						else if (questModel.QuestionItems[3].Answer.ToString() == "2")
						{
							option14.BackgroundColor = Color.FromHex("#31d831");
						}
						else if (questModel.QuestionItems[3].Answer.ToString() == "3")
						{
							option15.BackgroundColor = Color.FromHex("#31d831");
						}
						if (tim == 2 || tim == 4 || tim == 6)
						{
							waittime3.IsVisible = false;

							eliminatedmsg3.Text = "ELIMINATED";
							eliminatedmsg3.IsVisible = true;
						}
						else
						{
							eliminatedmsg3.Text = result.message;

							eliminatedmsg3.IsVisible = true;
							// While this prompt is open, the sixth question's page is not
							// scheduled yet.
							if (!await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
							{
								Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
							}

							Device.StartTimer(TimeSpan.FromSeconds(1), () =>
							{
								tim = 8;
								eliminatedmsg3.Text = "ELIMINATED";

								return false;
							});
						}

					}
					// The next page loads 3 seconds after the verdict, using questModel from this
					// tap.
					Device.StartTimer(TimeSpan.FromSeconds(3), () =>
					{
						ques6.Text = "6. "+questModel.QuestionItems[5].Question;
						option21.Text = questModel.QuestionItems[5].Option1;
						option22.Text = questModel.QuestionItems[5].Option2;
						option23.Text = questModel.QuestionItems[5].Option3;
						option24.Text = questModel.QuestionItems[5].Option4;
						intro_page.IsVisible = false;
						que_page1.IsVisible = false;
						que_page2.IsVisible = false;
						que_page3.IsVisible = false;
						que_page4.IsVisible = false;
						que_page5.IsVisible = true;

						if (tim == 4 || tim == 2 || tim == 6 || tim == 8)
						{
							timer5.IsVisible = false;
							waittime4.IsVisible = false;
							knockout4.IsVisible = true;
							eliminatedmsg4.IsVisible = true;
							eliminatedmsg4.Text = "ELIMINATED";
						}


						// If tim is still 7 when this runs, it turns into the knockout on
						// que_page5.
						Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
						{
							if (tim == 7)
							{
								tim = 8;
								timer5.IsVisible = false;
								waittime4.IsVisible = false;
								knockout4.IsVisible = true;
								eliminatedmsg4.IsVisible = true;
								eliminatedmsg4.Text = "ELIMINATED";
							}

							return false;
						});

						return false;
					}

					);
				}
			}
			catch (HttpRequestException)
			{
				// Only HttpRequestException is handled here. It unlocks the four options and shows
				// the alert.
				option13.IsEnabled = option14.IsEnabled = option15.IsEnabled = option16.IsEnabled = true;
				await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
			}

		}
	}
}
