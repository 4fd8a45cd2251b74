/*
 * Handles the four answer buttons (option5 to option8) for the question at QuestionItems[1]. Each
 * handler posts its option number, with section, question id and the page's user id, to the answer
 * endpoint. It colours the buttons from the JSON reply and, three seconds later, switches to
 * que_page3, which shows QuestionItems[3] as question 4. The shared field tim decides whether the
 * player is out: 1 becomes 3 on answering, 2 and 4 mean knocked out, and a 10.1-second timer turns
 * a tim still at 3 into 4. The handlers differ only in the button they mark, the number they send
 * and the answers they check.
 */
using ImageCircle.Forms.Plugin.Abstractions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamarinForms.Models;
using XamarinForms.ViewModels;

namespace test_sample
{
    public partial class questionaire : BasePage
    {

        /// <summary>
        /// Sends answer "1" for option5. Because this is async void, the caller does not wait for
        /// it, and control returns to the UI at the first await.
        /// </summary>
        async void Button_Clicked5(System.Object sender, System.EventArgs e)
        {
            // A tim of 2 means the player was already out, so the wait label stays hidden. A tim
            // of 1 becomes 3, an answered state that a later timer turns into 4. Any other value
            // is left unchanged. Example: a first tap with tim 1 leaves tim at 3 and shows
            // waittime1.
            if (tim == 2)
            {
                waittime1.IsVisible = false;
            }
            else if (tim == 1)
            {
                tim = 3;
                waittime1.IsVisible = true;
            }
            // The choice is final once sent. The countdown is hidden and all four buttons are disabled
            // before the request goes out, so a second tap cannot post a second answer while the
            // await is pending.
            timer2.IsVisible = false;
            // Orange marks the picked option while the reply is awaited. A reply turns it green or
            // red; a failed request leaves it orange.
            option5.BackgroundColor = Color.FromHex("#e6a36a");
            option5.IsEnabled = false;
            option6.IsEnabled = false;
            option7.IsEnabled = false;
            option8.IsEnabled = false;
            // Every tap builds a new QuestionModel and makes it the page's binding context. All
            // question data below comes from this instance: index 1 is the question being answered
            // and index 3 is the one shown next.
            QuestionModel questModel = new QuestionModel();
            BindingContext = questModel;
            try
            {
                // The client is disposed when this block ends. The timers started inside capture
                // only questModel and the page's controls, so they still run afterwards.
                using (var client = new HttpClient())
                {

                    // Form-encoded body: section and question id from QuestionItems[1], the page's
                    // id field as user_id, and the fixed option number "1" for this button.
                    var content = new FormUrlEncodedContent(new[]
                    {
                      new KeyValuePair<string, string>("sec_id",questModel.QuestionItems[1].Section),
                      new KeyValuePair<string, string>("q_id", questModel.QuestionItems[1].Questionid),
                      new KeyValuePair<string, string>("user_id",id),
                      new KeyValuePair<string, string>("answer", "1")
                });

                    // Network failures raise HttpRequestException and go to the catch block at the
                    // end.
                    var response = await client.PostAsync("http://quizgame.example/app/answer", content);
                    // A non-success HTTP status throws here. The catch below enables the options
                    // again and shows an alert; none of the colouring or the timers below run for
                    // this tap.
                    response.EnsureSuccessStatusCode();
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    // Only the success and message members of the reply are read. Any success
                    // value other than the string "1", a missing one included, takes the
                    // wrong-answer branch.
                    var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
                    if (result.success=="1")
                    {
                        // On a correct answer the chosen button turns green and all four labels
                        // get their vote count in brackets. For example, Option1 "Red" with
                        // Countoption1 5 becomes "Red (5)". The other buttons keep their colour.
                        option5.BackgroundColor = Color.FromHex("#31d831");
                        option5.Text = questModel.QuestionItems[1].Option1 + " (" + questModel.QuestionItems[1].Countoption1 + ")";
                        option6.Text = questModel.QuestionItems[1].Option2 + " (" + questModel.QuestionItems[1].Countoption2 + ")";
                        option7.Text = questModel.QuestionItems[1].Option3 + " (" + questModel.QuestionItems[1].Countoption3 + ")";
                        option8.Text = questModel.QuestionItems[1].Option4 + " (" + questModel.QuestionItems[1].Countoption4 + ")";
                    }
                    else
                    {
                        // On a wrong answer the chosen button turns red, and the option whose
                        // number equals Answer as a string turns green. Only 2, 3 and 4 are
                        // checked here, so any other Answer leaves just the red mark.
                        option5.BackgroundColor = Color.FromHex("#f12424");
                        if (questModel.QuestionItems[1].Answer.ToString() == "2")
                        {
                            option6.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[1].Answer.ToString() == "3")
                        {
                            option7.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[1].Answer.ToString() == "4")
                        {
                            option8.BackgroundColor = Color.FromHex("#31d831");
                        }
                        // With tim 2 the player was out before this question, so the label reads
                        // ELIMINATED with no dialog. For any other tim value, this answer is what
                        // knocks the player out.
                        if (tim == 2)
                        {
                            waittime1.IsVisible = false;
                            eliminatedmsg1.Text = "ELIMINATED";
                            eliminatedmsg1.IsVisible = true;
                        }
                        else
                        {
                            // The server's message shows first and is replaced by ELIMINATED one
                            // second after the dialog closes.
                            eliminatedmsg1.Text = result.message;
                            eliminatedmsg1.IsVisible = true;
                            // The await pauses this handler until the user chooses. No opens the
                            // home page modally; Yes stays on the quiz. Code after this runs only
                            // once the dialog closes, so the page switch below waits for the user
                            // too.
                            if (!await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
                            {
                                Navigation.PushModalAsync(new NavigationPage(new home()
                                {
                                    Title = "Galvilin"
                                }));
                            }
                            // This timer runs once, because returning false stops it. It starts
                            // before the 3-second timer and so fires first, which means the
                            // 3-second callback sees tim 4 and shows the knockout.
                            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                            {
                                tim = 4;
                                eliminatedmsg1.Text = "ELIMINATED";
                                return false;
                            });
                        }
                    }
                    // Runs once, three seconds after the reply on every path that got one. It
                    // fills the question-4 controls from QuestionItems[3] and leaves que_page3 as
                    // the only visible page of the four set here.
                    Device.StartTimer(TimeSpan.FromSeconds(3), () =>
                        {
                            ques4.Text = "4. " + questModel.QuestionItems[3].Question;
                            option13.Text = questModel.QuestionItems[3].Option1;
                            option14.Text = questModel.QuestionItems[3].Option2;
                            option15.Text = questModel.QuestionItems[3].Option3;
                            option16.Text = questModel.QuestionItems[3].Option4;
                            intro_page.IsVisible = false;
                            que_page1.IsVisible = false;
                            que_page2.IsVisible = false;
                            que_page3.IsVisible = true;
                            // A tim of 4 (out on this question) or 2 (out earlier) shows the
                            // knocked-out state at once, hiding the countdown and wait labels.
                            if (tim == 4 || tim == 2)
                            {
                                timer3.IsVisible = false;
                                waittime2.IsVisible = false;
                                knockout2.IsVisible = true;
                                eliminatedmsg2.IsVisible = true;
                                eliminatedmsg2.Text = "ELIMINATED";
                            }
                            // Sets a deadline for the next question. If tim is still 3 when it
                            // fires, tim becomes 4 and the knockout shows. Values 2 and 4 were
                            // handled above, so this adds only the case of 3.
                            Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                            {
                                if(tim==3)
                                {
                                    tim = 4;
                                    timer3.IsVisible = false;
                                    waittime2.IsVisible = false;
                                    knockout2.IsVisible = true;
                                    eliminatedmsg2.IsVisible = true;
                                    eliminatedmsg2.Text = "ELIMINATED";
                                }
                                return false;

                            });
                         
                           // Returning false keeps the 3-second timer from repeating; the inner
                           // timer is already scheduled.
                           return false;                        });
                     }
            }
            catch (HttpRequestException)
            {
                // Only a failed request or a failed status lands here. The four options can be
                // tapped again, while the orange highlight, the hidden timer2 and any tim change
                // made above stay as they are.
                option5.IsEnabled = option6.IsEnabled = option7.IsEnabled = option8.IsEnabled = true;
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }

            }
        /// <summary>
        /// Handles option6 and posts answer "2", following the same flow and timing as
        /// Button_Clicked5.
        /// </summary>
        async void Button_Clicked6(System.Object sender, System.EventArgs e)
        {
            // A tim of 1 moves to 3, a tim of 2 keeps waittime1 hidden, and other values pass
            // through unchanged.
            if (tim == 2)
            {
                waittime1.IsVisible = false;
            }
            else if (tim == 1)
            {
                tim = 3;
                waittime1.IsVisible = true;
            }
            timer2.IsVisible = false;
            option6.BackgroundColor = Color.FromHex("#e6a36a");
            // All four options are disabled, not just option6, because each of them would post an
            // answer to the same question.
            option5.IsEnabled = false;
            option6.IsEnabled = false;
            option7.IsEnabled = false;
            option8.IsEnabled = false;
            // Each tap has its own model; nothing from an earlier tap's model is reused.
            QuestionModel questModel = new QuestionModel();
            BindingContext = questModel;
            try
            {
                using (var client = new HttpClient())
                {

                    // The answer "2" identifies option6; the other fields are built as in the
                    // other handlers.
                    var content = new FormUrlEncodedContent(new[]
                    {
                      new KeyValuePair<string, string>("sec_id",questModel.QuestionItems[1].Section),
                      new KeyValuePair<string, string>("q_id", questModel.QuestionItems[1].Questionid),
                      new KeyValuePair<string, string>("user_id",id),
                      new KeyValuePair<string, string>("answer", "2")
                });

                    var response = await client.PostAsync("http://quizgame.example/app/answer", content);
                    // A non-success status throws HttpRequestException, so it reaches the same
                    // catch as a network error.
                    response.EnsureSuccessStatusCode();
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
                    // success is compared as a string, so only exactly "1" counts as correct.
                    if (result.success == "1")
                    {
                        // After a correct answer, each label reads its text plus its count in
                        // brackets, so a count of 0 shows as "(0)".
                        option6.BackgroundColor = Color.FromHex("#31d831");
                        option5.Text = questModel.QuestionItems[1].Option1 + " (" + questModel.QuestionItems[1].Countoption1 + ")";
                        option6.Text = questModel.QuestionItems[1].Option2 + " (" + questModel.QuestionItems[1].Countoption2 + ")";
                        option7.Text = questModel.QuestionItems[1].Option3 + " (" + questModel.QuestionItems[1].Countoption3 + ")";
                        option8.Text = questModel.QuestionItems[1].Option4 + " (" + questModel.QuestionItems[1].Countoption4 + ")";
                    }
                    else
                    {
                        // Answer values 1, 3 and 4 turn the matching other button green. Any other
                        // value leaves only option6 marked, in red.
                        option6.BackgroundColor = Color.FromHex("#f12424");
                        if (questModel.QuestionItems[1].Answer.ToString() == "1")
                        {
                            option5.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[1].Answer.ToString() == "3")
                        {
                            option7.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[1].Answer.ToString() == "4")
                        {
                            option8.BackgroundColor = Color.FromHex("#31d831");
                        }
                        // A player already out gets no dialog or extra delay, so the page switch
                        // below is scheduled right away.
                        if (tim == 2)
                        {
                            waittime1.IsVisible = false;
                            eliminatedmsg1.Text = "ELIMINATED";
                            eliminatedmsg1.IsVisible = true;
                        }
                        else
                        {
                            eliminatedmsg1.Text = result.message;
                            eliminatedmsg1.IsVisible = true;
                            // PushModalAsync is not awaited, so the 1-second and 3-second timers
                            // still start while the home page opens.
                            if (!await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
                            {
                                Navigation.PushModalAsync(new NavigationPage(new home()
                                {
                                    Title = "Galvilin"
                                }));
                            }
                            // One second later tim becomes 4, whichever button the dialog
                            // returned.
                            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                            {
                                tim = 4;
                                eliminatedmsg1.Text = "ELIMINATED";
                                return false;
                            });
                        }
                    }
                    // The question-4 text comes from the questModel captured by this tap.
                    Device.StartTimer(TimeSpan.FromSeconds(3), () =>
                    {
                        ques4.Text = "4. " + questModel.QuestionItems[3].Question;
                        option13.Text = questModel.QuestionItems[3].Option1;
                        option14.Text = questModel.QuestionItems[3].Option2;
                        option15.Text = questModel.QuestionItems[3].Option3;
                        option16.Text = questModel.QuestionItems[3].Option4;
                        intro_page.IsVisible = false;
                        que_page1.IsVisible = false;
                        que_page2.IsVisible = false;
                        que_page3.IsVisible = true;
                        // tim 4 or 2 shows the knockout at once; tim 3 is left for the timer
                        // below.
                        if (tim == 4 || tim == 2)
                        {
                            timer3.IsVisible = false;
                            waittime2.IsVisible = false;
                            knockout2.IsVisible = true;
                            eliminatedmsg2.IsVisible = true;
                            eliminatedmsg2.Text = "ELIMINATED";
                        }
                        // If tim is still 3 when this fires, tim becomes 4, so later checks treat
                        // the player as out.
                        Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                        {
                            if (tim == 3)
                            {
                                tim = 4;
                                timer3.IsVisible = false;
                                waittime2.IsVisible = false;
                                knockout2.IsVisible = true;
                                eliminatedmsg2.IsVisible = true;
                                eliminatedmsg2.Text = "ELIMINATED";
                            }
                            return false;

                        });

                        return false;
                    });
                }
            }
            catch (HttpRequestException)
            {
                // Re-enabling lets the user retry; another tap runs the whole handler again with a
                // new model and a new post.
                option5.IsEnabled = option6.IsEnabled = option7.IsEnabled = option8.IsEnabled = true;
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }

        }
        /// <summary>
        /// Handles option7 and posts answer "3", with the same structure and timing as the other
        /// three handlers.
        /// </summary>
        async void Button_Clicked7(System.Object sender, System.EventArgs e)
        {
            // On a retry after a failed request tim is already 3 from the first try, so neither
            // branch changes it.
            if (tim == 2)
            {
                waittime1.IsVisible = false;
            }
            else if (tim == 1)
            {
                tim = 3;
                waittime1.IsVisible = true;
            }
            timer2.IsVisible = false;
            // Stays orange until a reply turns it green or red.
            option7.BackgroundColor = Color.FromHex("#e6a36a");
            option5.IsEnabled = false;
            option6.IsEnabled = false;
            option7.IsEnabled = false;
            option8.IsEnabled = false;
            QuestionModel questModel = new QuestionModel();
            BindingContext = questModel;
            try
            {
                using (var client = new HttpClient())
                {

                    // The answer "3" identifies option7 to the server.
                    var content = new FormUrlEncodedContent(new[]
                    {
                      new KeyValuePair<string, string>("sec_id",questModel.QuestionItems[1].Section),
                      new KeyValuePair<string, string>("q_id", questModel.QuestionItems[1].Questionid),
                      new KeyValuePair<string, string>("user_id",id),
                      new KeyValuePair<string, string>("answer", "3")
                });

                    var response = await client.PostAsync("http://quizgame.example/app/answer", content);
                    response.EnsureSuccessStatusCode();
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
                    if (result.success == "1")
                    {
                        // On success only option7 is recoloured; option5, option6 and option8 keep
                        // their current background.
                        option7.BackgroundColor = Color.FromHex("#31d831");
                        option5.Text = questModel.QuestionItems[1].Option1 + " (" + questModel.QuestionItems[1].Countoption1 + ")";
                        option6.Text = questModel.QuestionItems[1].Option2 + " (" + questModel.QuestionItems[1].Countoption2 + ")";
                        option7.Text = questModel.QuestionItems[1].Option3 + " (" + questModel.QuestionItems[1].Countoption3 + ")";
                        option8.Text = questModel.QuestionItems[1].Option4 + " (" + questModel.QuestionItems[1].Countoption4 + ")";
                    }
                    else
                    {
                        // The checks here run 2, 1, 4. Order does not matter, since Answer can
                        // equal at most one of these strings.
                        option7.BackgroundColor = Color.FromHex("#f12424");
                        if (questModel.QuestionItems[1].Answer.ToString() == "2")
                        {
                            option6.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[1].Answer.ToString() == "1")
                        {
                            option5.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[1].Answer.ToString() == "4")
                        {
                            option8.BackgroundColor = Color.FromHex("#31d831");
                        }
                        // The tim 2 branch skips the message and the dialog. Every other value
                        // takes the else branch, including the 3 set at the top.
                        if (tim == 2)
                        {
                            waittime1.IsVisible = false;
                            eliminatedmsg1.Text = "ELIMINATED";
                            eliminatedmsg1.IsVisible = true;
                        }
                        else
                        {
                            eliminatedmsg1.Text = result.message;
                            eliminatedmsg1.IsVisible = true;
                            // The 1-second timer below starts only after this dialog returns.
                            if (!await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
                            {
                                Navigation.PushModalAsync(new NavigationPage(new home()
                                {
                                    Title = "Galvilin"
                                }));
                            }
                            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                            {
                                tim = 4;
                                eliminatedmsg1.Text = "ELIMINATED";
                                return false;
                            });
                        }
                    }
                    // Scheduled after both outcomes. After a wrong answer that showed the dialog,
                    // the three seconds count from when the dialog closes.
                    Device.StartTimer(TimeSpan.FromSeconds(3), () =>
                    {
                        ques4.Text = "4. " + questModel.QuestionItems[3].Question;
                        option13.Text = questModel.QuestionItems[3].Option1;
                        option14.Text = questModel.QuestionItems[3].Option2;
                        option15.Text = questModel.QuestionItems[3].Option3;
                        option16.Text = questModel.QuestionItems[3].Option4;
                        intro_page.IsVisible = false;
                        que_page1.IsVisible = false;
                        que_page2.IsVisible = false;
                        que_page3.IsVisible = true;
                        // Example: a wrong answer at tim 1 sets tim to 3, the 1-second timer then
                        // sets it to 4, and at three seconds this branch shows knockout2.
                        if (tim == 4 || tim == 2)
                        {
                            timer3.IsVisible = false;
                            waittime2.IsVisible = false;
                            knockout2.IsVisible = true;
                            eliminatedmsg2.IsVisible = true;
                            eliminatedmsg2.Text = "ELIMINATED";
                        }
                        // Example: a correct answer at tim 1 leaves tim 3, so no knockout shows at
                        // three seconds. At 13.1 seconds after the reply tim is still 3, so it
                        // becomes 4 and knockout2 shows.
                        Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                        {
                            if (tim == 3)
                            {
                                tim = 4;
                                timer3.IsVisible = false;
                                waittime2.IsVisible = false;
                                knockout2.IsVisible = true;
                                eliminatedmsg2.IsVisible = true;
                                eliminatedmsg2.Text = "ELIMINATED";
                            }
                            return false;

                        });

                        return false;
                    });
                }
            }
            catch (HttpRequestException)
            {
                // Both an unreachable server and a failed status arrive here; the options are
                // re-enabled for another try.
                option5.IsEnabled = option6.IsEnabled = option7.IsEnabled = option8.IsEnabled = true;
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }
        }
        /// <summary>
        /// Handles option8 and posts answer "4", with the same structure and timing as the other
        /// three handlers.
        /// </summary>
        async void Button_Clicked8(System.Object sender, System.EventArgs e)
        {
            // This runs before the post, so tim may already be 3 even if the request later fails.
            if (tim == 2)
            {
                waittime1.IsVisible = false;
            }
            else if (tim == 1)
            {
                tim = 3;
                waittime1.IsVisible = true;
            }
            timer2.IsVisible = false;
            // The same orange pending colour as the other handlers, shown on option8.
            option8.BackgroundColor = Color.FromHex("#e6a36a");
            option5.IsEnabled = false;
            option6.IsEnabled = false;
            option7.IsEnabled = false;
            option8.IsEnabled = false;
            // BindingContext is reassigned to this tap's model, replacing whatever the page was
            // bound to before.
            QuestionModel questModel = new QuestionModel();
            BindingContext = questModel;
            try
            {
                using (var client = new HttpClient())
                {

                    // The answer "4" identifies option8; section and question id come from
                    // QuestionItems[1].
                    var content = new FormUrlEncodedContent(new[]
                    {
                      new KeyValuePair<string, string>("sec_id",questModel.QuestionItems[1].Section),
                      new KeyValuePair<string, string>("q_id", questModel.QuestionItems[1].Questionid),
                      new KeyValuePair<string, string>("user_id",id),
                      new KeyValuePair<string, string>("answer", "4")
                });

                    var response = await client.PostAsync("http://quizgame.example/app/answer", content);
                    response.EnsureSuccessStatusCode();
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    // The deserialized reply drives both branches. result.message is shown only on
                    // the wrong-answer path when tim is not 2.
                    var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
                    if (result.success == "1")
                    {
                        // Green marks option8 as accepted; the counts below appear on all four
                        // labels.
                        option8.BackgroundColor = Color.FromHex("#31d831");
                        option5.Text = questModel.QuestionItems[1].Option1 + " (" + questModel.QuestionItems[1].Countoption1 + ")";
                        option6.Text = questModel.QuestionItems[1].Option2 + " (" + questModel.QuestionItems[1].Countoption2 + ")";
                        option7.Text = questModel.QuestionItems[1].Option3 + " (" + questModel.QuestionItems[1].Countoption3 + ")";
                        option8.Text = questModel.QuestionItems[1].Option4 + " (" + questModel.QuestionItems[1].Countoption4 + ")";
                    }
                    else
                    {
                        // Answer values 2, 1 and 3 turn the matching button green. Any other value
                        // leaves only option8 marked, in red.
                        option8.BackgroundColor = Color.FromHex("#f12424");
                        if (questModel.QuestionItems[1].Answer.ToString() == "2")
                        {
                            option6.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[1].Answer.ToString() == "1")
                        {
                            option5.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[1].Answer.ToString() == "3")
                        {
                            option7.BackgroundColor = Color.FromHex("#31d831");
                        }
                        // tim 2 shows ELIMINATED straight away; every other value goes through the
                        // message and dialog path.
                        if (tim == 2)
                        {
                            waittime1.IsVisible = false;
                            eliminatedmsg1.Text = "ELIMINATED";
                            eliminatedmsg1.IsVisible = true;
                        }
                        else
                        {
                            eliminatedmsg1.Text = result.message;
                            eliminatedmsg1.IsVisible = true;
                            // Yes keeps the user on this page to follow the rest; No opens the
                            // home page modally.
                            if (!await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
                            {
                                Navigation.PushModalAsync(new NavigationPage(new home()
                                {
                                    Title = "Galvilin"
                                }));
                            }
                            // Sets tim to 4 before the 3-second callback reads it, so que_page3
                            // opens in the knocked-out state.
                            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                            {
                                tim = 4;
                                eliminatedmsg1.Text = "ELIMINATED";
                                return false;
                            });
                        }
                    }
                    // Three seconds later the view moves to que_page3, whatever the answer was.
                    Device.StartTimer(TimeSpan.FromSeconds(3), () =>
                    {
                        ques4.Text = "4. " + questModel.QuestionItems[3].Question;
                        option13.Text = questModel.QuestionItems[3].Option1;
                        option14.Text = questModel.QuestionItems[3].Option2;
                        option15.Text = questModel.QuestionItems[3].Option3;
                        option16.Text = questModel.QuestionItems[3].Option4;
                        intro_page.IsVisible = false;
                        que_page1.IsVisible = false;
                        que_page2.IsVisible = false;
                        que_page3.IsVisible = true;
                        // A player who was out already, or was knocked out by this answer, sees
                        // knockout2 instead of the countdown.
                        if (tim == 4 || tim == 2)
                        {
                            timer3.IsVisible = false;
                            waittime2.IsVisible = false;
                            knockout2.IsVisible = true;
                            eliminatedmsg2.IsVisible = true;
                            eliminatedmsg2.Text = "ELIMINATED";
                        }
                        // Ends the wait for a player whose tim is still 3 after 10.1 seconds on
                        // que_page3.
                        Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                        {
                            if (tim == 3)
                            {
                                tim = 4;
                                timer3.IsVisible = false;
                                waittime2.IsVisible = false;
                                knockout2.IsVisible = true;
                                eliminatedmsg2.IsVisible = true;
                                eliminatedmsg2.Text = "ELIMINATED";
                            }
                            return false;

                        });

                        // false ends the outer timer after one run; the inner 10.1-second timer
                        // was already scheduled.
                        return false;
                    });
                }
            }
            catch (HttpRequestException)
            {
                // Re-enabled options keep their text and colours, including the orange highlight
                // from the failed try, until a later reply recolours them.
                option5.IsEnabled = option6.IsEnabled = option7.IsEnabled = option8.IsEnabled = true;
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }
        }

    }
}
