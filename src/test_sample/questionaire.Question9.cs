/*
 * Handles the four answer buttons of the ninth question (option33 to option36) on the questionaire
 * page, plus a button that pushes the toolbar page. Each answer handler follows the same path:
 * adjust the shared tim field, lock all four buttons, and post the chosen option number with the
 * question's section, question id and user id. It then colors the buttons from the server's
 * success flag and the model's stored answer. The tim field is shared across handlers and timer
 * callbacks and decides which elimination messages appear: even values from 2 to 16 skip the
 * elimination prompt, 15 is moved to 17 on click, and 18 is written once elimination is shown.
 * Three seconds after the reply, a one-shot timer hides every earlier panel and shows que_page10,
 * and a nested 10.1-second timer finishes the knockout display there if tim is still 17.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamarinForms.ViewModels;



namespace test_sample
{
    public partial class questionaire : BasePage
    {
        /// <summary>
        /// Submits option 1, as answer "1", for the ninth question item, QuestionItems[8]; the
        /// other three answer handlers differ only in which button is marked and which answer value
        /// is posted.
        /// </summary>
        private async void Button_Clicked33(object sender, EventArgs e)
        {
            // Even tim values from 2 to 16 only hide the wait indicator and leave tim as it is.
            // Only 15 is advanced, to 17, and the wait indicator is then shown. Any other value,
            // for example 17 from an earlier click, leaves both tim and waittime8 untouched.
            if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12  || tim == 14 || tim == 16)
            {
                waittime8.IsVisible = false;
            }
            else if (tim == 15)
            {
                // Moving 15 to 17 is what later lets the 10.1-second timer run its knockout block,
                // since that block tests tim == 17.
                tim = 17;
              waittime8.IsVisible = true;
            }
            // The countdown is hidden as soon as an answer is picked, and stays hidden even if the
            // request later fails.
            timer9.IsVisible =false;
            // Marks the picked button with the pending color until the reply replaces it with the
            // success or failure color.
            option33.BackgroundColor = Color.FromHex("#e6a36a");

            // All four buttons are disabled before the await so a second tap cannot post another
            // answer while the request is in flight; the catch block turns them back on.
            option33.IsEnabled = false;
            option34.IsEnabled = false;
            option35.IsEnabled = false;
            option36.IsEnabled = false;
            // A new QuestionModel is built on each click and also becomes the page's
            // BindingContext. The section, question id, option texts, counts and correct answer
            // are all read from its QuestionItems[8], so that collection must hold at least nine
            // items or the indexing throws.
            var questModel = new XamarinForms.ViewModels.QuestionModel();
            BindingContext = questModel;
            try
            {
                using (HttpClient client = new HttpClient())
                {

                    // The form body carries four fields: sec_id and q_id from the question item,
                    // user_id from the page's id field, and answer fixed to "1" for this button.
                    var values = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string,string>("sec_id" ,questModel.QuestionItems[8].Section) ,
                        new KeyValuePair<string,string>("q_id" ,questModel.QuestionItems[8].Questionid),
                        new KeyValuePair<string,string>("user_id" ,id),
                         new KeyValuePair<string,string>("answer" ,"1")
                         });
                    // The post is awaited, so the UI keeps running while the request is pending,
                    // with the four buttons still disabled.
                    var response = await client.PostAsync("http://galvilin.example/app/answer", values);
                    // EnsureSuccessStatusCode turns a non-2xx reply into an HttpRequestException,
                    // so a server error reaches the same catch as a failed connection.
                    response.EnsureSuccessStatusCode();
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    // Of the deserialized reply, only the success and message fields are used
                    // below.
                    jsonResponseClass result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);

                    // success is compared as the string "1"; any other value takes the
                    // wrong-answer branch.
                    if (result.success == "1")
                    {
                        option33.BackgroundColor = Color.FromHex("#31d831");
                        // On a correct answer, every button's text becomes its option text
                        // followed by its count in parentheses; for example, Option1 "A" with
                        // Countoption1 12 becomes "A (12)".
                        option33.Text = questModel.QuestionItems[8].Option1 + " (" + questModel.QuestionItems[8].Countoption1 + ")";
                        option34.Text = questModel.QuestionItems[8].Option2 + " (" + questModel.QuestionItems[8].Countoption2 + ")";
                        option35.Text = questModel.QuestionItems[8].Option3 + " (" + questModel.QuestionItems[8].Countoption3 + ")";
                        option36.Text = questModel.QuestionItems[8].Option4 + " (" + questModel.QuestionItems[8].Countoption4 + ")";
                    }
                    else
                    {
                        // On a wrong answer, the picked button gets the failure color and the
                        // button whose number matches the model's Answer gets the success color.
                        // Answer is compared through ToString, so an Answer of 3, as a number or a
                        // string, lights option35. A value of "1" or anything outside 2 to 4
                        // highlights no other button.
                        option33.BackgroundColor = Color.FromHex("#f12424");
                        if ((questModel.QuestionItems[8].Answer).ToString() == "2")
                        {
                            option34.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if ((questModel.QuestionItems[8].Answer).ToString() == "3")
                        {
                            option35.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if ((questModel.QuestionItems[8].Answer).ToString() == "4")
                        {
                            option36.BackgroundColor = Color.FromHex("#31d831");
                        }
                        // Here the even list stops at 16. Those values show ELIMINATED at once
                        // with no prompt, while any other value, such as 17 set above, goes to the
                        // prompt branch.
                        if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16)
                        {
                            waittime8.IsVisible = false;
                            eliminatedmsg8.Text =  "ELIMINATED";
                            eliminatedmsg8.IsVisible = true;
                        }
                        else
                        {
                            // The server's message is shown first; one second after the prompt
                            // closes, the timer below overwrites it with ELIMINATED.
                            eliminatedmsg8.Text = result.message;
                            eliminatedmsg8.IsVisible = true;
                            // DisplayAlert returns true for Yes; choosing No pushes a modal home
                            // page. Because the alert is awaited, neither the one-second timer nor
                            // the three-second page switch below is scheduled until the user
                            // answers it.
                            if (! await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
                            {
                                Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
                            }
                            // Returning false makes this a one-shot timer. For example, tim goes
                            // from 15 to 17 on click, the answer is wrong, and it becomes 18 here.
                            // The three-second callback then shows knockout9, and the 10.1-second
                            // check finds no 17 and does nothing.
                            Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                            {
                                tim = 18;
                                eliminatedmsg8.Text = "ELIMINATED";
                                return false;
                            });
                        }
                    }



                    // Three seconds after the reply is handled, or after the prompt closes on the
                    // wrong-answer path, every earlier panel is hidden and que_page10 is shown.
                    // Returning false at the end keeps this callback from repeating.
                    Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(3), () =>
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
                        que_page10.IsVisible = true;

                    
                            // This list adds 18 to the even values, so a player marked eliminated
                            // here (18) or earlier (2 to 16) sees knockout9 and ELIMINATED on the
                            // next panel, with its countdown and wait indicator hidden.
                            if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16 || tim == 18)
                            {
                                timer10.IsVisible = false;
                                waittime9.IsVisible = false;
                            knockout9.IsVisible = true;
                            eliminatedmsg9.IsVisible = true;
                            eliminatedmsg9.Text = "ELIMINATED";
                          }
                    
                        // The nested timer fires about 13.1 seconds after the reply (3 plus 10.1).
                        // If tim is still 17 then, as after a correct answer that followed a 15,
                        // it is set to 18 and the same knockout display is shown. Any other value
                        // leaves the panel alone.
                        Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                        {
                            if (tim == 17)
                            {
                                tim = 18;
                                timer10.IsVisible = false;
                                waittime9.IsVisible = false;
                                knockout9.IsVisible = true;
                                eliminatedmsg9.IsVisible = true;
                                eliminatedmsg9.Text = "ELIMINATED";

                            }
                            return false;
                        });
                        return false;

                    });
                }
            }
            catch (HttpRequestException)
            {
                // Only HttpRequestException is caught, which covers connection failures and the
                // non-success status raised above. The buttons are re-enabled for another try,
                // while tim keeps any change made at the top and the picked button keeps the
                // pending color.
                option33.IsEnabled = option34.IsEnabled = option35.IsEnabled = option36.IsEnabled = true;
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }
        }

        /// <summary>
        /// Same flow as Button_Clicked33, but it marks option34 and posts answer "2".
        /// </summary>
        private async void Button_Clicked34(object sender, EventArgs e)
        {
            // These tim checks match the other handlers. When a failed request re-enables the
            // buttons, a second click on any of them finds 17 rather than 15 and leaves tim alone.
            if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12  || tim == 14 || tim == 16)
            {
                waittime8.IsVisible = false;
            }
            else if (tim == 15)
            {
                tim = 17;
                waittime8.IsVisible = true ;
            }

            timer9.IsVisible =false;
            option34.BackgroundColor = Color.FromHex("#e6a36a");
            option33.IsEnabled = false;
            option34.IsEnabled = false;
            option35.IsEnabled = false;
            option36.IsEnabled = false;
            // The counts and correct answer used below come from this freshly built model, not
            // from one kept by the page between clicks.
            var questModel = new XamarinForms.ViewModels.QuestionModel();
            BindingContext = questModel;
            try
            {
                using (HttpClient client = new HttpClient())
                {

                    // Identical to the other bodies except that answer is "2".
                    var values = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string,string>("sec_id" , questModel.QuestionItems[8].Section) ,
                        new KeyValuePair<string,string>("q_id" ,questModel.QuestionItems[8].Questionid),
                        new KeyValuePair<string,string>("user_id" , id),
                         new KeyValuePair<string,string>("answer" ,"2")
                         });
                    var response = await client.PostAsync("http://galvilin.example/app/answer", values);
                    response.EnsureSuccessStatusCode();
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    jsonResponseClass result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);

                    // On success, only option34 gets the success color, but all four button texts
                    // are rewritten with their counts.
                    if (result.success == "1")
                    {
                        option34.BackgroundColor = Color.FromHex("#31d831");
                        option33.Text = questModel.QuestionItems[8].Option1 + " (" + questModel.QuestionItems[8].Countoption1 + ")";
                        option34.Text = questModel.QuestionItems[8].Option2 + " (" + questModel.QuestionItems[8].Countoption2 + ")";
                        option35.Text = questModel.QuestionItems[8].Option3 + " (" + questModel.QuestionItems[8].Countoption3 + ")";
                        option36.Text = questModel.QuestionItems[8].Option4 + " (" + questModel.QuestionItems[8].Countoption4 + ")";
                    }
                    else
                    {
                        option34.BackgroundColor = Color.FromHex("#f12424");
                        // With option34 marked wrong, only answers 1, 3 and 4 are tested; for
                        // example, Answer 1 lights option33.
                        if ((questModel.QuestionItems[8].Answer).ToString() == "1")
                        {
                            option33.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if ((questModel.QuestionItems[8].Answer).ToString() == "3")
                        {
                            option35.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if ((questModel.QuestionItems[8].Answer).ToString() == "4")
                        {
                            option36.BackgroundColor = Color.FromHex("#31d831");
                        }
                        // Even values 2 to 16 skip the prompt; 17 or any other value shows the
                        // server message and asks whether to continue.
                        if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16)
                        {
                            waittime8.IsVisible = false;
                            eliminatedmsg8.Text = "ELIMINATED";
                            eliminatedmsg8.IsVisible = true;
                        }
                        else
                        {
                            eliminatedmsg8.Text =  result.message ;
                            eliminatedmsg8.IsVisible = true;
                             // The awaited prompt delays both timers below until it is dismissed;
                             // No also opens the modal home page.
                             if (! await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
                            {
                                Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
                            }
                            // One second later, tim becomes 18 so the following panel shows the
                            // knockout state.
                            Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                            {
                                tim = 18;
                                eliminatedmsg8.Text = "ELIMINATED";
                                return false;
                            }); 
                        }
                    }
                    // Switches to que_page10 after three seconds, hiding the intro and the first
                    // nine question panels.
                    Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(3), () =>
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
                        que_page10.IsVisible = true;

                        // Includes 18, so an elimination recorded by the one-second timer is
                        // already visible when this runs.
                        if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16 || tim == 18)
                        {
                            timer10.IsVisible = false;
                            waittime9.IsVisible = false;
                            knockout9.IsVisible = true;
                            eliminatedmsg9.IsVisible = true;
                            eliminatedmsg9.Text = "ELIMINATED";
                        }
                        // Catches the case where tim was moved from 15 to 17 and nothing set 18
                        // before this fires.
                        Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                        {
                            if (tim == 17)
                            {
                                tim = 18;
                                timer10.IsVisible = false;
                                waittime9.IsVisible = false;
                                knockout9.IsVisible = true;
                                eliminatedmsg9.IsVisible = true;
                                eliminatedmsg9.Text = "ELIMINATED";
                            }
                            return false;
                        });
                        return false;
                    });
                }
            }
            catch (HttpRequestException)
            {
                // Re-enables all four buttons so the player can retry after a network or status
                // failure.
                option33.IsEnabled = option34.IsEnabled = option35.IsEnabled = option36.IsEnabled = true;
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }
        }

        /// <summary>
        /// Same flow as the other answer handlers, but it marks option35 and posts answer "3".
        /// </summary>
        private async void Button_Clicked35(object sender, EventArgs e)
        {
            if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12  || tim == 14 || tim == 16)
            {
                waittime8.IsVisible = false;
            }
            else if (tim == 15)
            {
                // Only 15 is advanced, to 17; a click after a failed request finds 17 and changes
                // nothing.
                tim = 17;
                 waittime8.IsVisible = true ;
            }
            timer9.IsVisible =false;
            option35.BackgroundColor = Color.FromHex("#e6a36a");
            option33.IsEnabled = false;
            option34.IsEnabled = false;
            option35.IsEnabled = false;
            option36.IsEnabled = false;
            // This model supplies the section, question id, option texts, counts and correct
            // answer for item 8.
            var questModel = new XamarinForms.ViewModels.QuestionModel();
            BindingContext = questModel;
            try
            {
                using (HttpClient client = new HttpClient())
                {

                    var values = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string,string>("sec_id" , questModel.QuestionItems[8].Section) ,
                        new KeyValuePair<string,string>("q_id" ,questModel.QuestionItems[8].Questionid),
                        new KeyValuePair<string,string>("user_id" ,id),
                         new KeyValuePair<string,string>("answer" ,"3")
                         });
                    // A non-success status makes EnsureSuccessStatusCode throw, sending control to
                    // the catch block.
                    var response = await client.PostAsync("http://galvilin.example/app/answer", values);
                    response.EnsureSuccessStatusCode();
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    jsonResponseClass result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);

                    if (result.success == "1")
                    {
                        // The success color goes on option35 only; the texts of all four buttons
                        // then show their counts.
                        option35.BackgroundColor = Color.FromHex("#31d831");
                        option33.Text = questModel.QuestionItems[8].Option1 + " (" + questModel.QuestionItems[8].Countoption1 + ")";
                        option34.Text = questModel.QuestionItems[8].Option2 + " (" + questModel.QuestionItems[8].Countoption2 + ")";
                        option35.Text = questModel.QuestionItems[8].Option3 + " (" + questModel.QuestionItems[8].Countoption3 + ")";
                        option36.Text = questModel.QuestionItems[8].Option4 + " (" + questModel.QuestionItems[8].Countoption4 + ")";
                    }
                    else
                    {
                        option35.BackgroundColor = Color.FromHex("#f12424");
                        // Answer 1, 2 or 4 lights the matching button; 3 is not tested because
                        // option35 is the one marked wrong.
                        if ((questModel.QuestionItems[8].Answer).ToString() == "1")
                        {
                            option33.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if ((questModel.QuestionItems[8].Answer).ToString() == "2")
                        {
                            option34.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if ((questModel.QuestionItems[8].Answer).ToString() == "4")
                        {
                            option36.BackgroundColor = Color.FromHex("#31d831");
                        }
                        // No prompt appears for even values 2 to 16; ELIMINATED is shown directly.
                        if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16)
                        {
                            waittime8.IsVisible = false;
                            eliminatedmsg8.Text = "ELIMINATED";
                            eliminatedmsg8.IsVisible = true;
                        }
                        else
                        {

                            eliminatedmsg8.Text =  result.message;
                            eliminatedmsg8.IsVisible = true;
                             // Yes keeps the player on this page; No pushes the modal home page,
                             // and the timers below still start afterwards.
                             if (! await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
                            {
                                Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
                            }
                            // Sets tim to 18 one second after the prompt, which the three-second
                            // callback below reads.
                            Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                            {
                                tim = 18;
                                eliminatedmsg8.Text = "ELIMINATED";
                                return false;
                            });
                        }
                    }
                    // Runs once, three seconds later, to hide earlier panels and reveal
                    // que_page10.
                    Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(3), () =>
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
                        que_page10.IsVisible = true;

                        // Shows the knockout state on que_page10 for even values 2 to 18.
                        if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16 || tim == 18)
                        {
                            timer10.IsVisible = false;
                            waittime9.IsVisible = false;
                            knockout9.IsVisible = true;
                            eliminatedmsg9.IsVisible = true;
                            eliminatedmsg9.Text = "ELIMINATED";
                        }
                        // If tim is still 17 when this fires, it becomes 18 and the knockout state
                        // is shown.
                        Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                        {
                            if (tim == 17)
                            {
                                tim = 18;
                                timer10.IsVisible = false;
                                waittime9.IsVisible = false;
                                knockout9.IsVisible = true;
                                eliminatedmsg9.IsVisible = true;
                                eliminatedmsg9.Text = "ELIMINATED";
                            }
                            return false;
                        });
                        return false;
                    });
                }
            }
            catch (HttpRequestException)
            {
                // Buttons are re-enabled, and the alert asks the player to try again.
                option33.IsEnabled = option34.IsEnabled = option35.IsEnabled = option36.IsEnabled = true;
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }
        }

        /// <summary>
        /// Pushes a toolbar page titled Galvilin onto the navigation stack as an ordinary push,
        /// unlike the modal home page that the elimination prompt opens.
        /// </summary>
        private void home_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new toolbar() { Title = "Galvilin" });
        }

        /// <summary>
        /// Same flow as the other answer handlers, but it marks option36 and posts answer "4".
        /// </summary>
        private async void Button_Clicked36(object sender, EventArgs e)
        {
            // Matches the other handlers: even 2 to 16 hide waittime8, 15 becomes 17, and other
            // values change nothing.
            if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12  || tim == 14 || tim == 16)
            {
                waittime8.IsVisible = false;
            }
            else if (tim == 15)
            {
                tim = 17;
                waittime8.IsVisible = true;
            }
            timer9.IsVisible =false;
            option36.BackgroundColor = Color.FromHex("#e6a36a");
            option33.IsEnabled = false;
            option34.IsEnabled = false;
            option35.IsEnabled = false;
            option36.IsEnabled = false;
            // A fresh model per click; QuestionItems[8] must exist for the body and the coloring
            // below.
            var questModel = new XamarinForms.ViewModels.QuestionModel();
            BindingContext = questModel;
            try
            {
                using (HttpClient client = new HttpClient())
                {

                    var values = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string,string>("sec_id" , questModel.QuestionItems[8].Section) ,
                        new KeyValuePair<string,string>("q_id" ,questModel.QuestionItems[8].Questionid),
                        new KeyValuePair<string,string>("user_id" , id ),
                         new KeyValuePair<string,string>("answer" ,"4")
                         });
                    // The awaited post keeps all four buttons disabled until the reply or an
                    // exception arrives.
                    var response = await client.PostAsync("http://galvilin.example/app/answer", values);
                    response.EnsureSuccessStatusCode();
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    jsonResponseClass result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);

                    // Any success value other than "1" is treated as a wrong answer.
                    if (result.success == "1")
                    {
                        option36.BackgroundColor = Color.FromHex("#31d831");
                        option33.Text = questModel.QuestionItems[8].Option1 + " (" + questModel.QuestionItems[8].Countoption1 + ")";
                        option34.Text = questModel.QuestionItems[8].Option2 + " (" + questModel.QuestionItems[8].Countoption2 + ")";
                        option35.Text = questModel.QuestionItems[8].Option3 + " (" + questModel.QuestionItems[8].Countoption3 + ")";
                        option36.Text = questModel.QuestionItems[8].Option4 + " (" + questModel.QuestionItems[8].Countoption4 + ")";
                    }
                    else
                    {
                        option36.BackgroundColor = Color.FromHex("#f12424");
                        // Answer 1, 2 or 3 lights the matching button; 4 is not tested because
                        // option36 is the one marked wrong.
                        if ((questModel.QuestionItems[8].Answer).ToString() == "1")
                        {
                            option33.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if ((questModel.QuestionItems[8].Answer).ToString() == "2")
                        {
                            option34.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if ((questModel.QuestionItems[8].Answer).ToString() == "3")
                        {
                            option35.BackgroundColor = Color.FromHex("#31d831");
                        }
                        // Even values 2 to 16 show ELIMINATED at once; others show the server
                        // message and the prompt.
                        if (tim == 2 || tim == 4 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16)
                        {
                            waittime8.IsVisible = false;
                            eliminatedmsg8.Text = "ELIMINATED";
                            eliminatedmsg8.IsVisible = true;
                        }
                        else
                        {
                            eliminatedmsg8.Text =  result.message;
                            eliminatedmsg8.IsVisible =true ;
                             // Awaiting the prompt holds back both timers below until it is
                             // answered.
                             if (! await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
                            {
                                Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
                            }
                            // One-shot timer that records 18 one second after the prompt closes.
                            Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                            {
                                tim = 18;
                                eliminatedmsg8.Text = "ELIMINATED";
                                return false;
                            });
                        }
                    }

                    // Three-second one-shot switch to que_page10, the same in all four handlers.
                    Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(3), () =>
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
                        que_page10.IsVisible = true;

                        // Values 2 to 18 that are even hide timer10 and waittime9 and show
                        // knockout9.
                        if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10 || tim == 12 || tim == 14 || tim == 16 || tim == 18)
                        {
                            timer10.IsVisible = false;
                            waittime9.IsVisible = false;
                            knockout9.IsVisible = true;
                            eliminatedmsg9.IsVisible = true;
                            eliminatedmsg9.Text = "ELIMINATED";
                        }
                        // Sets 18 and shows the knockout state only if tim is still 17 at this
                        // point.
                        Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                        {
                            if (tim == 17)
                            {
                                tim = 18;
                                timer10.IsVisible = false;
                                waittime9.IsVisible = false;
                                knockout9.IsVisible = true;
                                eliminatedmsg9.IsVisible = true;
                                eliminatedmsg9.Text = "ELIMINATED";
                            }
                            return false;
                        });
                        return false;
                    });
                }
            }
            catch (HttpRequestException)
            {
                // Only HttpRequestException reaches here; the buttons are turned back on before
                // the alert.
                option33.IsEnabled = option34.IsEnabled = option35.IsEnabled = option36.IsEnabled = true;
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }
        }
    }
}
