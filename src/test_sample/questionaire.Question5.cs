/*
 * Handles a tap on one of the four answer buttons for the question held at QuestionItems[4]. There
 * is one handler per button, and they differ only in the number they post and the button they
 * paint. Each handler marks the tap and disables all four buttons, then posts the answer as a form
 * to the server. On success it paints the tapped button green and adds vote counts; otherwise it
 * paints it red, marks the stored answer green and shows an elimination notice. The shared field
 * tim carries the player's state between these handlers and the timers they start: 7 becomes 9 on
 * a tap, 9 becomes 10 once the knockout is applied, and 2, 4, 6 and 8 skip the elimination prompt.
 * Three seconds after a reply is handled, a timer fills the next page from QuestionItems[6] and
 * shows que_page6, switching it to the knockout view at once or 10.1 seconds later.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using System.Net.Http;
using ImageCircle.Forms.Plugin.Abstractions;
using XamarinForms.ViewModels;



namespace test_sample
{
    public partial class questionaire : BasePage
    {
        /// <summary>
        /// Runs when the first of the four buttons is tapped and posts answer 1. Nothing in the
        /// handler checks whether an answer was already sent for this question, so it relies on the
        /// four buttons being disabled below to keep a second tap out.
        /// </summary>
        private async void Button_Clicked17(object sender, EventArgs e)
        {
            // For tim 2, 4, 6 or 8 this only hides waittime4. A tim of 7 becomes 9, and the later
            // checks read that value: on a wrong reply 9 leads to the elimination prompt, and on
            // page six it leads to the 10.1-second check. Any other value leaves both tim and
            // waittime4 as they are.
            if (tim == 4 || tim == 2 || tim == 6 || tim == 8)
                waittime4.IsVisible = false;
            else if (tim == 7)
            {
                tim = 9;
                waittime4.IsVisible = true;
            }

            // timer5 is hidden whichever branch ran above, so its countdown stops showing as soon
            // as any answer is tapped.
            timer5.IsVisible = false;
            // Orange marks the tapped button while the request is pending; the reply later
            // repaints it green or red.
            option17.BackgroundColor = Color.FromHex("#e6a36a");

            // The buttons are disabled before the first await so that another tap cannot post a
            // second answer while this one is pending. Only the catch below enables them again.
            option17.IsEnabled = false;
            option18.IsEnabled = false;
            option19.IsEnabled = false;
            option20.IsEnabled = false;
          


                        // A new QuestionModel is built on every tap and set as the page's binding
                        // context. The handler then reads QuestionItems[4] for the post and the
                        // result, and QuestionItems[6] for the next page, so both indexes must
                        // exist on this fresh instance.
                        QuestionModel questModel = new QuestionModel();
                        BindingContext = questModel;





                        // Only HttpRequestException is caught. This covers a request that cannot
                        // be sent and, through EnsureSuccessStatusCode, a reply with a failing
                        // status. The elimination alert is awaited inside the using block, so the
                        // client stays alive until the player closes it.
                        try
                        {
                            using (var client = new HttpClient())
                            {

                                // The form carries the section and question ids of item 4, the
                                // user id held in the id field, and the answer number as text,
                                // here 1 for the first button.
                                var content = new FormUrlEncodedContent(new[]
                                   {
                                        new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[4].Section),
                                        new KeyValuePair<string, string>("q_id", questModel.QuestionItems[4].Questionid),
                                        new KeyValuePair<string, string>("user_id",id),
                                    
                                        new KeyValuePair<string, string>("answer", "1"),
                                         });
                                // If this await fails, the catch below enables the options again
                                // and the handler ends there, so question six does not open yet.
                                var response = await client.PostAsync("http://quiz-server.example/app/answer", content);
                                // A status outside 200 to 299 throws HttpRequestException here, so
                                // a server error takes the same catch path as a lost connection.
                                response.EnsureSuccessStatusCode();
                                var jsonResponse = await response.Content.ReadAsStringAsync();
                                // result is null if the body is empty or the literal null. The
                                // success check would then throw.
                                var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
                           
                                    // Only the exact string "1" counts as success. Any other
                                    // value, including a reply that has no success field at all,
                                    // takes the wrong-answer path.
                                    if (result.success=="1")
                                    {
                                        // On success the tapped button turns green and every
                                        // option gets its count appended in brackets: an Option1
                                        // of "Paris" with a Countoption1 of "12" reads "Paris
                                        // (12)". The counts come from the local model, not from
                                        // the reply.
                                        option17.BackgroundColor = Color.FromHex("#31d831");
                                        option17.Text = (questModel.QuestionItems[4].Option1) + " (" + questModel.QuestionItems[4].Countoption1 + ")";
                                        option18.Text = (questModel.QuestionItems[4].Option2) + " (" + questModel.QuestionItems[4].Countoption2 + ")";
                                        option19.Text = (questModel.QuestionItems[4].Option3) + " (" + questModel.QuestionItems[4].Countoption3 + ")";
                                        option20.Text = (questModel.QuestionItems[4].Option4) + " (" + questModel.QuestionItems[4].Countoption4 + ")";
                                    }
                                    else 
                                    {
                                   
                                            // The tapped button turns red, and the stored answer
                                            // for item 4 is compared as text against the other
                                            // three numbers so that the matching button turns
                                            // green. Answer 1 is not tested here, and a value
                                            // outside 2 to 4 leaves no button green.
                                            option17.BackgroundColor = Color.FromHex("#f12424");

                                            if (questModel.QuestionItems[4].Answer.ToString() == "2")
                                            {
                                                option18.BackgroundColor = Color.FromHex("#31d831");
                                            }
                                            else if (questModel.QuestionItems[4].Answer.ToString() == "3")
                                            {
                                                option19.BackgroundColor = Color.FromHex("#31d831");
                                            }
                                            else if (questModel.QuestionItems[4].Answer.ToString() == "4")
                                            {
                                                option20.BackgroundColor = Color.FromHex("#31d831");
                                            }

                                            // For tim 2, 4, 6 or 8 the elimination is only shown
                                            // as a label, with no prompt and no change to tim.
                                            if (tim == 2 || tim == 4 || tim == 6 || tim == 8)
                                            {
                                                waittime4.IsVisible = false;
                                                eliminatedmsg4.Text = "ELIMINATED";
                                                eliminatedmsg4.IsVisible = true;
                                            }
                                            else
                                            {
                                            
                                                   // Any other tim, such as 9 set at the top from 7,
                                                   // shows the server's message and then asks whether
                                                   // to keep playing. Choosing No pushes the home page
                                                   // as a modal, but the handler still goes on to the
                                                   // timer and the page switch below.
                                                   eliminatedmsg4.Text = result.message;
                                                eliminatedmsg4.IsVisible = true;
                                                bool answer = await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No");
                                                if (!answer)
                                                {

                                                    Navigation.PushModalAsync(new NavigationPage(new home { Title = "Galvilin" }));
                                                }
                                                // This one-shot timer sets tim to 10 a second later.
                                                // It starts before the three-second timer below,
                                                // which waits for this handler to leave the try
                                                // block, so by the time the page-six check runs it
                                                // already sees 10 and shows the knockout.
                                                Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                                                {
                                                    tim = 10;
                                                    eliminatedmsg4.Text = "ELIMINATED";
                                                    return false;
                                                });
                                            }
                                    }

                            
                            
                            }
                        }
                        catch (HttpRequestException)
                        {
                            // On a failed request all four buttons are enabled again so the player
                            // can retry. The orange paint on the tapped button and any change made
                            // to tim and waittime4 at the top are left in place.
                            option17.IsEnabled = option18.IsEnabled = option19.IsEnabled = option20.IsEnabled = true;
                            await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
                            return;
                        }
                        // Three seconds after the reply is handled, this one-shot timer fills
                        // ques7 and options 25 to 28 from QuestionItems[6], hides the intro and
                        // pages one to five, and shows que_page6. It reads the questModel captured
                        // by this call, not the current binding context, so a later tap that
                        // replaces the context does not change what is shown.
                        Device.StartTimer(TimeSpan.FromSeconds(3), () =>
                        {
                            ques7.Text = "7. " + questModel.QuestionItems[6].Question;
                            option25.Text = questModel.QuestionItems[6].Option1;
                            option26.Text = questModel.QuestionItems[6].Option2;
                            option27.Text = questModel.QuestionItems[6].Option3;
                            option28.Text = questModel.QuestionItems[6].Option4;
                            intro_page.IsVisible = false;
                            que_page1.IsVisible = false;
                            que_page2.IsVisible = false;
                            que_page3.IsVisible = false;
                            que_page4.IsVisible = false;
                            que_page5.IsVisible = false;
                            que_page6.IsVisible = true;

                            // tim 10 joins 2, 4, 6 and 8 here. A player whose tim was set to 10 by
                            // the one-second timer above therefore lands on page six with timer6
                            // and waittime5 hidden and the knockout view showing.
                            if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10)
                            {
                                timer6.IsVisible = false;
                                waittime5.IsVisible = false;
                                knockout5.IsVisible = true;
                                eliminatedmsg5.IsVisible = true;
                                eliminatedmsg5.Text = "ELIMINATED";

                            }
                            // The nested one-shot timer fires 10.1 seconds after page six is
                            // shown, about 13.1 seconds after the reply was handled. If tim is
                            // still 9 by then, it becomes 10 and page six switches to the knockout
                            // view; if anything changes tim in that window, this does nothing.
                            Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                            {
                                if (tim == 9)
                                {
                                    tim = 10;
                                    timer6.IsVisible = false;
                                    waittime5.IsVisible = false;
                                    knockout5.IsVisible = true;
                                    eliminatedmsg5.IsVisible = true;
                                    eliminatedmsg5.Text = "ELIMINATED";
                                }
                                return false;

                            });
                            // Returning false stops the outer timer after its single run, as the
                            // inner one does.
                            return false;


                        });
        }


        /// <summary>
        /// Follows the same flow as the first button's handler, but posts answer 2 and paints
        /// option18; on a wrong reply it tests the stored answer against 1, 3 and 4.
        /// </summary>
        private async void Button_Clicked18(object sender, EventArgs e)
        {
            if (tim == 4 || tim == 2 || tim == 6 || tim == 8)
                waittime4.IsVisible = false;
            else if (tim == 7)
            {
                tim = 9;
                waittime4.IsVisible = true;
            }

            timer5.IsVisible = false;
            option18.BackgroundColor = Color.FromHex("#e6a36a");

            option17.IsEnabled = false;
            option18.IsEnabled = false;
            option19.IsEnabled = false;
            option20.IsEnabled = false;



            // Each tap builds its own model, so a retry after a failed request reads QuestionItems
            // from a new instance rather than from the one built on the first tap.
            QuestionModel questModel = new QuestionModel();
            BindingContext = questModel;





            try
            {
                using (var client = new HttpClient())
                {

                    var content = new FormUrlEncodedContent(new[]
                                   {
                                        new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[4].Section),
                                        new KeyValuePair<string, string>("q_id", questModel.QuestionItems[4].Questionid),
                                        new KeyValuePair<string, string>("user_id",id),

                                        new KeyValuePair<string, string>("answer", "2"),
                                         });
                    // Each await here hands control back to the UI loop. While the reply is
                    // pending, the disabled buttons are what keep other taps on this question from
                    // posting.
                    var response = await client.PostAsync("http://quiz-server.example/app/answer", content);
                    response.EnsureSuccessStatusCode();
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);

                    // As in the other handlers, only "1" counts as success and every other value
                    // falls to the wrong-answer branch.
                    if (result.success == "1")
                    {
                        // Counts are appended to all four options, not only the tapped one, so the
                        // player sees the full spread of answers.
                        option18.BackgroundColor = Color.FromHex("#31d831");
                        option17.Text = (questModel.QuestionItems[4].Option1) + " (" + questModel.QuestionItems[4].Countoption1 + ")";
                        option18.Text = (questModel.QuestionItems[4].Option2) + " (" + questModel.QuestionItems[4].Countoption2 + ")";
                        option19.Text = (questModel.QuestionItems[4].Option3) + " (" + questModel.QuestionItems[4].Countoption3 + ")";
                        option20.Text = (questModel.QuestionItems[4].Option4) + " (" + questModel.QuestionItems[4].Countoption4 + ")";
                    }
                    else
                    {

                        option18.BackgroundColor = Color.FromHex("#f12424");

                        // If the stored Answer is 3, option19 turns green next to the red
                        // option18. An Answer of 2, the tapped one, matches none of these tests,
                        // so only the red shows.
                        if (questModel.QuestionItems[4].Answer.ToString() == "1")
                        {
                            option17.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[4].Answer.ToString() == "3")
                        {
                            option19.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[4].Answer.ToString() == "4")
                        {
                            option20.BackgroundColor = Color.FromHex("#31d831");
                        }

                        // The same four tim values as at the top skip the prompt. A tim of 9 or
                        // any other value reaches the alert.
                        if (tim == 2 || tim == 4 || tim == 6 || tim == 8)
                        {
                            waittime4.IsVisible = false;
                            eliminatedmsg4.Text = "ELIMINATED";
                            eliminatedmsg4.IsVisible = true;
                        }
                        else
                        {

                            eliminatedmsg4.Text = result.message;
                            eliminatedmsg4.IsVisible = true;
                            // Awaiting the alert keeps this handler paused until the player
                            // answers. The three-second timer only starts after the try block, so
                            // page six does not appear while the prompt is open.
                            bool answer = await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No");
                            if (!answer)
                            {

                                // The push is not awaited, so control reaches the one-second timer
                                // right away.
                                Navigation.PushModalAsync(new NavigationPage(new home { Title = "Galvilin" }));
                            }
                            Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                            {
                                tim = 10;
                                eliminatedmsg4.Text = "ELIMINATED";
                                return false;
                            });
                        }
                    }



                }
            }
            catch (HttpRequestException)
            {
                // Re-enabling all four buttons lets a retry go through any of the four handlers,
                // not only this one.
                option17.IsEnabled = option18.IsEnabled = option19.IsEnabled = option20.IsEnabled = true;
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
                return;
            }
            // The page switch is only scheduled when the try block ends without an
            // HttpRequestException, because the catch returns before reaching it.
            Device.StartTimer(TimeSpan.FromSeconds(3), () =>
            {
                ques7.Text = "7. " + questModel.QuestionItems[6].Question;
                option25.Text = questModel.QuestionItems[6].Option1;
                option26.Text = questModel.QuestionItems[6].Option2;
                option27.Text = questModel.QuestionItems[6].Option3;
                option28.Text = questModel.QuestionItems[6].Option4;
                intro_page.IsVisible = false;
                que_page1.IsVisible = false;
                que_page2.IsVisible = false;
                que_page3.IsVisible = false;
                que_page4.IsVisible = false;
                que_page5.IsVisible = false;
                que_page6.IsVisible = true;

                // This covers both tim set to 10 by the one-second timer in the wrong-answer
                // branch and tim set to 2, 4, 6 or 8 by code outside this handler.
                if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10)
                {
                    timer6.IsVisible = false;
                    waittime5.IsVisible = false;
                    knockout5.IsVisible = true;
                    eliminatedmsg5.IsVisible = true;
                    eliminatedmsg5.Text = "ELIMINATED";

                }
                // If tim is still 9 here, that means no earlier step set it to 10, for example
                // after a correct reply with tim 9.
                Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                {
                    if (tim == 9)
                    {
                        tim = 10;
                        timer6.IsVisible = false;
                        waittime5.IsVisible = false;
                        knockout5.IsVisible = true;
                        eliminatedmsg5.IsVisible = true;
                        eliminatedmsg5.Text = "ELIMINATED";
                    }
                    return false;

                });
                return false;


            });
        }

        /// <summary>
        /// The handler for the third button posts answer 3 and paints option19; on a wrong reply it
        /// tests the stored answer against 1, 2 and 4.
        /// </summary>
        private async void Button_Clicked19(object sender, EventArgs e)
        {
            // If tim is already 9, for example after an earlier tap failed to reach the server,
            // neither branch runs and waittime4 keeps its current visibility.
            if (tim == 4 || tim == 2 || tim == 6 || tim == 8)
                waittime4.IsVisible = false;
            else if (tim == 7)
            {
                tim = 9;
                waittime4.IsVisible = true;
            }

            timer5.IsVisible = false;
            option19.BackgroundColor = Color.FromHex("#e6a36a");

            option17.IsEnabled = false;
            option18.IsEnabled = false;
            option19.IsEnabled = false;
            option20.IsEnabled = false;



            QuestionModel questModel = new QuestionModel();
            BindingContext = questModel;



            try
            {
                using (var client = new HttpClient())
                {

                    var content = new FormUrlEncodedContent(new[]
                                   {
                                        new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[4].Section),
                                        new KeyValuePair<string, string>("q_id", questModel.QuestionItems[4].Questionid),
                                        new KeyValuePair<string, string>("user_id",id),

                                        new KeyValuePair<string, string>("answer", "3"),
                                         });
                    // The same endpoint and form fields as the other three handlers; only the
                    // answer value differs.
                    var response = await client.PostAsync("http://quiz-server.example/app/answer", content);
                    response.EnsureSuccessStatusCode();
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);

                    // Success paints option19 green; the counts for all four options are written
                    // in the same way as in the first handler.
                    if (result.success == "1")
                    {
                        option19.BackgroundColor = Color.FromHex("#31d831");
                        option17.Text = (questModel.QuestionItems[4].Option1) + " (" + questModel.QuestionItems[4].Countoption1 + ")";
                        option18.Text = (questModel.QuestionItems[4].Option2) + " (" + questModel.QuestionItems[4].Countoption2 + ")";
                        option19.Text = (questModel.QuestionItems[4].Option3) + " (" + questModel.QuestionItems[4].Countoption3 + ")";
                        option20.Text = (questModel.QuestionItems[4].Option4) + " (" + questModel.QuestionItems[4].Countoption4 + ")";
                    }
                    else
                    {

                        option19.BackgroundColor = Color.FromHex("#f12424");

                        // Answer is turned to text before the compare, so a numeric 1 and the
                        // string "1" both match.
                        if (questModel.QuestionItems[4].Answer.ToString() == "1")
                        {
                            option17.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[4].Answer.ToString() == "2")
                        {
                            option18.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[4].Answer.ToString() == "4")
                        {
                            option20.BackgroundColor = Color.FromHex("#31d831");
                        }

                        // With tim 2, 4, 6 or 8 the handler neither asks the player nor sets tim
                        // to 10, and the page-six check still shows the knockout because those
                        // values are in its list.
                        if (tim == 2 || tim == 4 || tim == 6 || tim == 8)
                        {
                            waittime4.IsVisible = false;
                            eliminatedmsg4.Text = "ELIMINATED";
                            eliminatedmsg4.IsVisible = true;
                        }
                        else
                        {

                            // result.message is shown as the server sent it. If the reply has no
                            // message, the label stays blank until the one-second timer writes
                            // ELIMINATED.
                            eliminatedmsg4.Text = result.message;
                            eliminatedmsg4.IsVisible = true;
                            bool answer = await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No");
                            if (!answer)
                            {

                                Navigation.PushModalAsync(new NavigationPage(new home { Title = "Galvilin" }));
                            }
                            // Because this timer returns false, it sets tim to 10 only once, about
                            // a second after the player closes the prompt.
                            Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                            {
                                tim = 10;
                                eliminatedmsg4.Text = "ELIMINATED";
                                return false;
                            });
                        }
                    }


                }
            }
            catch (HttpRequestException)
            {
                option17.IsEnabled = option18.IsEnabled = option19.IsEnabled = option20.IsEnabled = true;
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
                return;
            }
            // The three seconds count from the end of the try block, that is after any elimination
            // prompt has been closed.
            Device.StartTimer(TimeSpan.FromSeconds(3), () =>
            {
                ques7.Text = "7. " + questModel.QuestionItems[6].Question;
                option25.Text = questModel.QuestionItems[6].Option1;
                option26.Text = questModel.QuestionItems[6].Option2;
                option27.Text = questModel.QuestionItems[6].Option3;
                option28.Text = questModel.QuestionItems[6].Option4;
                intro_page.IsVisible = false;
                que_page1.IsVisible = false;
                que_page2.IsVisible = false;
                que_page3.IsVisible = false;
                que_page4.IsVisible = false;
                que_page5.IsVisible = false;
                que_page6.IsVisible = true;

                // A tim of 9 is not in this list, so that case waits for the nested timer below.
                if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10)
                {
                    timer6.IsVisible = false;
                    waittime5.IsVisible = false;
                    knockout5.IsVisible = true;
                    eliminatedmsg5.IsVisible = true;
                    eliminatedmsg5.Text = "ELIMINATED";

                }
                // The nested timer is started from inside the outer callback, so its 10.1 seconds
                // count from the moment page six is shown.
                Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                {
                    if (tim == 9)
                    {
                        tim = 10;
                        timer6.IsVisible = false;
                        waittime5.IsVisible = false;
                        knockout5.IsVisible = true;
                        eliminatedmsg5.IsVisible = true;
                        eliminatedmsg5.Text = "ELIMINATED";
                    }
                    return false;

                });
                return false;


            });
        }




        /// <summary>
        /// The handler for the fourth button posts answer 4 and paints option20; on a wrong reply
        /// it tests the stored answer against 1, 2 and 3.
        /// </summary>
        private async void Button_Clicked20(object sender, EventArgs e)
        {
            // As in the other handlers, a tim of 7 becomes 9 only on the first tap that reaches
            // this check; any later tap finds 9 and changes nothing.
            if (tim == 4 || tim == 2 || tim == 6 || tim == 8)
                waittime4.IsVisible = false;
            else if (tim == 7)
            {
                tim = 9;
                waittime4.IsVisible = true;
            }

            timer5.IsVisible = false;
            option20.BackgroundColor = Color.FromHex("#e6a36a");

            option17.IsEnabled = false;
            option18.IsEnabled = false;
            option19.IsEnabled = false;
            option20.IsEnabled = false;



            QuestionModel questModel = new QuestionModel();
            BindingContext = questModel;



            try
            {
                using (var client = new HttpClient())
                {

                    var content = new FormUrlEncodedContent(new[]
                                   {
                                        new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[4].Section),
                                        new KeyValuePair<string, string>("q_id", questModel.QuestionItems[4].Questionid),
                                        new KeyValuePair<string, string>("user_id",id),

                                        new KeyValuePair<string, string>("answer", "4"),
                                         });
                    // An HttpRequestException from this post or from the status check below skips
                    // the rest of the try block, including the page switch.
                    var response = await client.PostAsync("http://quiz-server.example/app/answer", content);
                    response.EnsureSuccessStatusCode();
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    var result = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);

                    // The reply is read only for success and message; the counts and the right
                    // answer come from the local model.
                    if (result.success == "1")
                    {
                        option20.BackgroundColor = Color.FromHex("#31d831");
                        option17.Text = (questModel.QuestionItems[4].Option1) + " (" + questModel.QuestionItems[4].Countoption1 + ")";
                        option18.Text = (questModel.QuestionItems[4].Option2) + " (" + questModel.QuestionItems[4].Countoption2 + ")";
                        option19.Text = (questModel.QuestionItems[4].Option3) + " (" + questModel.QuestionItems[4].Countoption3 + ")";
                        option20.Text = (questModel.QuestionItems[4].Option4) + " (" + questModel.QuestionItems[4].Countoption4 + ")";
                    }
                    else
                    {

                        option20.BackgroundColor = Color.FromHex("#f12424");

                        // With a stored Answer of 1, option17 turns green and option20 stays red.
                        // An Answer of 4 matches none of these tests.
                        if (questModel.QuestionItems[4].Answer.ToString() == "1")
                        {
                            option17.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[4].Answer.ToString() == "2")
                        {
                            option18.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[4].Answer.ToString() == "3")
                        {
                            option19.BackgroundColor = Color.FromHex("#31d831");
                        }

                        // tim is read here after the reply arrives, so a change made by other code
                        // while the request was pending decides which branch runs.
                        if (tim == 2 || tim == 4 || tim == 6 || tim == 8)
                        {
                            waittime4.IsVisible = false;
                            eliminatedmsg4.Text = "ELIMINATED";
                            eliminatedmsg4.IsVisible = true;
                        }
                        else
                        {

                            eliminatedmsg4.Text = result.message;
                            eliminatedmsg4.IsVisible = true;
                            bool answer = await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No");
                            if (!answer)
                            {

                                Navigation.PushModalAsync(new NavigationPage(new home { Title = "Galvilin" }));
                            }
                            // This sets tim to 10 one second after the prompt closes, which is
                            // before the three-second timer below runs.
                            Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                            {
                                tim = 10;
                                eliminatedmsg4.Text = "ELIMINATED";
                                return false;
                            });
                        }
                    }


                }
            }
            catch (HttpRequestException)
            {
                option17.IsEnabled = option18.IsEnabled = option19.IsEnabled = option20.IsEnabled = true;
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
                return;
            }
            // questModel is captured from this handler's own call, so page six shows item 6 from
            // the model built on this tap.
            Device.StartTimer(TimeSpan.FromSeconds(3), () =>
            {
                ques7.Text = "7. " + questModel.QuestionItems[6].Question;
                option25.Text = questModel.QuestionItems[6].Option1;
                option26.Text = questModel.QuestionItems[6].Option2;
                option27.Text = questModel.QuestionItems[6].Option3;
                option28.Text = questModel.QuestionItems[6].Option4;
                intro_page.IsVisible = false;
                que_page1.IsVisible = false;
                que_page2.IsVisible = false;
                que_page3.IsVisible = false;
                que_page4.IsVisible = false;
                que_page5.IsVisible = false;
                que_page6.IsVisible = true;

                if (tim == 4 || tim == 2 || tim == 6 || tim == 8 || tim == 10)
                {
                    timer6.IsVisible = false;
                    waittime5.IsVisible = false;
                    knockout5.IsVisible = true;
                    eliminatedmsg5.IsVisible = true;
                    eliminatedmsg5.Text = "ELIMINATED";

                }
                // In this case tim only changes from 9 to 10, and page six switches to the
                // knockout view, if nothing else has changed tim in the 10.1 seconds after the
                // page appears.
                Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                {
                    if (tim == 9)
                    {
                        tim = 10;
                        timer6.IsVisible = false;
                        waittime5.IsVisible = false;
                        knockout5.IsVisible = true;
                        eliminatedmsg5.IsVisible = true;
                        eliminatedmsg5.Text = "ELIMINATED";
                    }
                    return false;

                });
                return false;


            });
        }



  
       
    }
}
