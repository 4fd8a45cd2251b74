using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using XamarinForms.ViewModels;

namespace test_sample
{
    public partial class questionaire : BasePage
    {
        private async void Button_Clicked9(object sender, EventArgs e)
        {

            //for showing waiting time on button click
            if (tim == 4 || tim == 2)
            {
                waittime2.IsVisible = false;
            }
            else if (tim == 3)
            {
                tim = 5;
                waittime2.IsVisible = true;
            }
            timer3.IsVisible = false;
            //end of the code

            //design if clicked
            option9.BackgroundColor = Color.FromHex("#e6a36a");
            //this line is to keep color as it is
            option9.IsEnabled = false;
            option10.IsEnabled = false;
            option11.IsEnabled = false;
            option12.IsEnabled = false;
            //end of the design

            //integrating questions
            var questModel = new QuestionModel();
            BindingContext = questModel;
            //end of question integration
            //sending answer to database
            try
            {
                using (var client = new HttpClient())
                {
                    var content = new FormUrlEncodedContent(new[]
                   {
                    new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[2].Section),
                    new KeyValuePair<string, string>("q_id", questModel.QuestionItems[2].Questionid),
                    new KeyValuePair<string, string>("user_id", id),
                    new KeyValuePair<string, string>("answer", "1")
                    });
                    var response = await client.PostAsync("http://quizserver.example/app/answer", content);
                    response.EnsureSuccessStatusCode();
                    var result = JsonConvert.DeserializeObject<jsonResponseClass>(await response.Content.ReadAsStringAsync());
                    //end of the code


                    //code if user have selected right answer
                    if (result.success == "1")
                    {
                        //making button color if correct answer
                        option9.BackgroundColor = Color.FromHex("#31d831");
                        option9.Text = questModel.QuestionItems[2].Option1 + " (" + questModel.QuestionItems[2].Countoption1 + ")";
                        option10.Text = questModel.QuestionItems[2].Option2 + " (" + questModel.QuestionItems[2].Countoption2 + ")";
                        option11.Text = questModel.QuestionItems[2].Option3 + " (" + questModel.QuestionItems[2].Countoption3 + ")";
                        option12.Text = questModel.QuestionItems[2].Option4 + " (" + questModel.QuestionItems[2].Countoption4 + ")";
                        //end of the coloring button

                    }
                    //end of the code id user have selected right answer

                    //code if user have not selected right answer
                    else
                    {
                        //making button color if wrong answer
                        option9.BackgroundColor = Color.FromHex("#f12424");
                        if (questModel.QuestionItems[2].Answer.ToString() == "2")
                        {
                            option10.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[2].Answer.ToString() == "3")
                        {
                            option11.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[2].Answer.ToString() == "4")
                        {
                            option12.BackgroundColor = Color.FromHex("#31d831");
                        }

                        //end of the coloring button


                        //dont display wait time to show if user has selected the wrong answer
                        if (tim == 2 || tim == 4)
                        {
                            waittime2.IsVisible = false;
                            eliminatedmsg2.Text = "ELIMINATED";
                            eliminatedmsg2.IsVisible = true;
                        }
                        else
                        {
                            eliminatedmsg2.Text = result.message;
                            eliminatedmsg2.IsVisible = true;
                            if (!await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
                            {
                                Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
                            }

                            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                            {
                                tim = 6;
                                eliminatedmsg2.Text = "ELIMINATED";
                                return false;
                            });
                        }
                        //end of the code


                    }
                    //end of the code if user have not selected right answer


                    //code to show questions to the user after 3 seconds
                    Device.StartTimer(TimeSpan.FromSeconds(3), () =>
                    {
                        //integrating questions
                        ques5.Text = "5. " + questModel.QuestionItems[4].Question;
                        option17.Text = questModel.QuestionItems[4].Option1;
                        option18.Text = questModel.QuestionItems[4].Option2;
                        option19.Text = questModel.QuestionItems[4].Option3;
                        option20.Text = questModel.QuestionItems[4].Option4;
                        //end of the question integration

                        //remove all stacklayouts to display next question to user
                        intro_page.IsVisible = false;
                        que_page1.IsVisible = false;
                        que_page2.IsVisible = false;
                        que_page3.IsVisible = false;
                        que_page4.IsVisible = true;
                        //end of the code

                        //code if user have selected the wrong answer
                        if (tim == 4 || tim == 2 || tim == 6)
                        {
                            timer4.IsVisible = false;
                            waittime3.IsVisible = false;
                            knockout3.IsVisible = true;
                            eliminatedmsg3.IsVisible = true;
                            eliminatedmsg3.Text = "ELIMINATED";
                        }
                        //end of the code

                        //code to check user have not pressed any button in the time range
                        Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                        {

                            if (tim == 5)
                            {
                                tim = 6;
                                timer4.IsVisible = false;
                                waittime3.IsVisible = false;
                                knockout3.IsVisible = true;
                                eliminatedmsg3.IsVisible = true;
                                eliminatedmsg3.Text = "ELIMINATED";
                            }
                            return false;
                        });

                        //end of the check
                        return false;
                    });

                    //end of the code to show questions to the user after 3 seconds
                }
            }
            catch (HttpRequestException)
            {
                option9.IsEnabled = option10.IsEnabled = option11.IsEnabled = option12.IsEnabled = true;
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
                return;
            }
            //end of the code
        }
        private async void Button_Clicked10(object sender, EventArgs e)
        {

            //for showing waiting time on button click
            if (tim == 4 || tim == 2)
            {
                waittime2.IsVisible = false;
            }
            else if (tim == 3)
            {
                tim = 5;
                waittime2.IsVisible = true;
            }
            timer3.IsVisible = false;
            //end of the code

            //design if clicked
            option10.BackgroundColor = Color.FromHex("#e6a36a");
            //this line is to keep color as it is
            option9.IsEnabled = false;
            option10.IsEnabled = false;
            option11.IsEnabled = false;
            option12.IsEnabled = false;
            //end of the design

            //integrating questions
            var questModel = new QuestionModel();
            BindingContext = questModel;
            //end of question integration

            //sending answer to database
            try
            {
                using (var client = new HttpClient())
                {
                    var content = new FormUrlEncodedContent(new[]
                   {
                    new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[2].Section),
                    new KeyValuePair<string, string>("q_id", questModel.QuestionItems[2].Questionid),
                    new KeyValuePair<string, string>("user_id", id),
                    new KeyValuePair<string, string>("answer", "2")
                    });
                    var response = await client.PostAsync("http://quizserver.example/app/answer", content);
                    response.EnsureSuccessStatusCode();
                    var result = JsonConvert.DeserializeObject<jsonResponseClass>(await response.Content.ReadAsStringAsync());
                    //end of the code

                    //code if user have selected right answer
                    if (result.success == "1")
                    {
                        //making button color if correct answer
                        option10.BackgroundColor = Color.FromHex("#31d831");
                        option9.Text = questModel.QuestionItems[2].Option1 + " (" + questModel.QuestionItems[2].Countoption1 + ")";
                        option10.Text = questModel.QuestionItems[2].Option2 + " (" + questModel.QuestionItems[2].Countoption2 + ")";
                        option11.Text = questModel.QuestionItems[2].Option3 + " (" + questModel.QuestionItems[2].Countoption3 + ")";
                        option12.Text = questModel.QuestionItems[2].Option4 + " (" + questModel.QuestionItems[2].Countoption4 + ")";
                        //end of the coloring button
                    }
                    //end of code if user have selected right answer
                    //code if user have not selected right answer
                    else
                    {
                        //making button color if wrong answer
                        option10.BackgroundColor = Color.FromHex("#f12424");
                        if (questModel.QuestionItems[2].Answer.ToString() == "1")
                        {
                            option9.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[2].Answer.ToString() == "3")
                        {
                            option11.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[2].Answer.ToString() == "4")
                        {
                            option12.BackgroundColor = Color.FromHex("#31d831");
                        }
                        //end of the coloring button


                        //dont display wait time to show if user has selected the wrong answer
                        if (tim == 2 || tim == 4)
                        {
                            waittime2.IsVisible = false;
                            eliminatedmsg2.Text = "ELIMINATED";
                            eliminatedmsg2.IsVisible = true;
                        }
                        else
                        {
                            eliminatedmsg2.Text = result.message;
                            eliminatedmsg2.IsVisible = true;
                            if (!await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
                                Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));

                            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                            {
                                tim = 6;
                                eliminatedmsg2.Text = "ELIMINATED";
                                return false;
                            });
                        }
                        //end of the code
                    }
                    //end of the code id user have not selected right answer



                    //code to show questions to the user after 3 seconds


                    Device.StartTimer(TimeSpan.FromSeconds(3), () =>
                    {
                        //integrating questions
                        ques5.Text = "5. " + questModel.QuestionItems[4].Question;
                        option17.Text = questModel.QuestionItems[4].Option1;
                        option18.Text = questModel.QuestionItems[4].Option2;
                        option19.Text = questModel.QuestionItems[4].Option3;
                        option20.Text = questModel.QuestionItems[4].Option4;
                        //end of the question integration

                        //remove all stacklayouts to display next question to user
                        intro_page.IsVisible = false;
                        que_page1.IsVisible = false;
                        que_page2.IsVisible = false;
                        que_page3.IsVisible = false;
                        que_page4.IsVisible = true;
                        //end of the code

                        //code if user have selected the wrong answer
                        if (tim == 4 || tim == 2 || tim == 6)
                        {
                            timer4.IsVisible = false;
                            waittime3.IsVisible = false;
                            knockout3.IsVisible = true;
                            eliminatedmsg3.IsVisible = true;
                            eliminatedmsg3.Text = "ELIMINATED";
                        }
                        //to end of the code


                        //code to check user have pressed any button in the time range
                        Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                        {
                            if (tim == 5)
                            {
                                tim = 6;
                                timer4.IsVisible = false;
                                waittime3.IsVisible = false;
                                knockout3.IsVisible = true;
                                eliminatedmsg3.IsVisible = true;
                                eliminatedmsg3.Text = "ELIMINATED";
                            }
                            return false;
                        });
                        //end of the code
                        return false;
                    });
                    //end of the code to show questions to the user after 3 seconds

                }
            }
            catch (HttpRequestException)
            {
                option9.IsEnabled = option10.IsEnabled = option11.IsEnabled = option12.IsEnabled = true;
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
                return;
            }
            //end of the code
        }
        private async void Button_Clicked11(object sender, EventArgs e)
        {

            //for showing waiting time on button click
            if (tim == 4 || tim == 2)
            {
                waittime2.IsVisible = false;
            }
            else if (tim == 3)
            {
                tim = 5;
                waittime2.IsVisible = true;
            }
            timer3.IsVisible = false;
            //end of the code


            //design if clicked
            option11.BackgroundColor = Color.FromHex("#e6a36a");
            option9.IsEnabled = false;
            option10.IsEnabled = false;
            option11.IsEnabled = false;
            option12.IsEnabled = false;
            //end of the design

            //integrating questions
            var questModel = new QuestionModel();
            BindingContext = questModel;
            //end of question integration

            //sending answer to database
            try
            {
                using (var client = new HttpClient())
                {
                    var content = new FormUrlEncodedContent(new[]
                   {
                    new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[2].Section),
                    new KeyValuePair<string, string>("q_id", questModel.QuestionItems[2].Questionid),
                    new KeyValuePair<string, string>("user_id", id),
                    new KeyValuePair<string, string>("answer", "3")
                    });
                    var response = await client.PostAsync("http://quizserver.example/app/answer", content);
                    response.EnsureSuccessStatusCode();
                    var result = JsonConvert.DeserializeObject<jsonResponseClass>(await response.Content.ReadAsStringAsync());
                    //end of the code

                    //code if user have selected right answer
                    if (result.success == "1")
                    {
                        //making button color if correct answer
                        option11.BackgroundColor = Color.FromHex("#31d831");
                        option9.Text = questModel.QuestionItems[2].Option1 + " (" + questModel.QuestionItems[2].Countoption1 + ")";
                        option10.Text = questModel.QuestionItems[2].Option2 + " (" + questModel.QuestionItems[2].Countoption2 + ")";
                        option11.Text = questModel.QuestionItems[2].Option3 + " (" + questModel.QuestionItems[2].Countoption3 + ")";
                        option12.Text = questModel.QuestionItems[2].Option4 + " (" + questModel.QuestionItems[2].Countoption4 + ")";
                        //end of the coloring button
                    }
                    //end of code if user have selected right answer

                    //code if user have not selected right answer
                    else
                    {
                        //making button color if wrong answer
                        option11.BackgroundColor = Color.FromHex("#f12424");
                        if (questModel.QuestionItems[2].Answer.ToString() == "1")
                        {
                            option9.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[2].Answer.ToString() == "2")
                        {
                            option10.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[2].Answer.ToString() == "4")
                        {
                            option12.BackgroundColor = Color.FromHex("#31d831");
                        }
                        //end of the coloring button


                        //dont display wait time to show if user has selected the wrong answer
                        if (tim == 2 || tim == 4)
                        {
                            waittime2.IsVisible = false;
                            eliminatedmsg2.Text = "ELIMINATED";
                            eliminatedmsg2.IsVisible = true;
                        }
                        else
                        {
                            eliminatedmsg2.Text = result.message;
                            eliminatedmsg2.IsVisible = true;
                            if (!await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No")) 
                            Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));

                            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                            {
                                tim = 6;
                                eliminatedmsg2.Text = "ELIMINATED";
                                return false;
                            });
                        }
                        //end of the code
                    }
                    //end of the code if user have not selected right answer


                    //code to show questions to the user after 3 seconds


                    Device.StartTimer(TimeSpan.FromSeconds(3), () =>
                    {
                        //integrating questions
                        ques5.Text = "5. " + questModel.QuestionItems[4].Question;
                        option17.Text = questModel.QuestionItems[4].Option1;
                        option18.Text = questModel.QuestionItems[4].Option2;
                        option19.Text = questModel.QuestionItems[4].Option3;
                        option20.Text = questModel.QuestionItems[4].Option4;
                        //end of the question integration

                        //remove all stacklayouts to display next question to user
                        intro_page.IsVisible = false;
                        que_page1.IsVisible = false;
                        que_page2.IsVisible = false;
                        que_page3.IsVisible = false;
                        que_page4.IsVisible = true;
                        //end of the code

                        //code if user have selected the wrong answer
                        if (tim == 4 || tim == 2 || tim == 6)
                        {
                            timer4.IsVisible = false;
                            waittime3.IsVisible = false;
                            knockout3.IsVisible = true;
                            eliminatedmsg3.IsVisible = true;
                            eliminatedmsg3.Text = "ELIMINATED";
                        }
                        //end of the code

                        //code to check user have not pressed any button in the time range
                        Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                        {

                            if (tim == 5)
                            {
                                tim = 6;
                                timer4.IsVisible = false;
                                waittime3.IsVisible = false;
                                knockout3.IsVisible = true;
                                eliminatedmsg3.IsVisible = true;
                                eliminatedmsg3.Text = "ELIMINATED";
                            }
                            return false;
                        });

                        //end of the check
                        return false;
                    });
                    //end of the to show question to user
                }
            }
            catch (HttpRequestException)
            {
                option9.IsEnabled = option10.IsEnabled = option11.IsEnabled = option12.IsEnabled = true;
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
                return;
            }
            //end of the code
        }
        private async void Button_Clicked12(object sender, EventArgs e)
        {

            //for showing waiting time on button click
            if (tim == 4 || tim == 2)
            {
                waittime2.IsVisible = false;
            }
            else if (tim == 3)
            {
                tim = 5;
                waittime2.IsVisible = true;
            }
            timer3.IsVisible = false;
            //end of the code

            //design if clicked
            option12.BackgroundColor = Color.FromHex("#e6a36a");
            option9.IsEnabled = false;
            option10.IsEnabled = false;
            option11.IsEnabled = false;
            option12.IsEnabled = false;
            //end of the design

            //integrating questions
            var questModel = new QuestionModel();
            BindingContext = questModel;
            //end of question integration

            //sending answer to database
            try
            {
                using (var client = new HttpClient())
                {
                    var content = new FormUrlEncodedContent(new[]
                   {
                    new KeyValuePair<string, string>("sec_id", questModel.QuestionItems[2].Section),
                    new KeyValuePair<string, string>("q_id", questModel.QuestionItems[2].Questionid),
                    new KeyValuePair<string, string>("user_id", id),
                    new KeyValuePair<string, string>("answer", "4")
                    });
                    var response = await client.PostAsync("http://quizserver.example/app/answer", content);
                    response.EnsureSuccessStatusCode();
                    var result = JsonConvert.DeserializeObject<jsonResponseClass>(await response.Content.ReadAsStringAsync());
                    //end of the code

                    //code if user have selected right answer
                    if (result.success == "1")
                    {
                        //making button color if correct answer
                        option12.BackgroundColor = Color.FromHex("#31d831");
                        option9.Text = questModel.QuestionItems[2].Option1 + " (" + questModel.QuestionItems[2].Countoption1 + ")";
                        option10.Text = questModel.QuestionItems[2].Option2 + " (" + questModel.QuestionItems[2].Countoption2 + ")";
                        option11.Text = questModel.QuestionItems[2].Option3 + " (" + questModel.QuestionItems[2].Countoption3 + ")";
                        option12.Text = questModel.QuestionItems[2].Option4 + " (" + questModel.QuestionItems[2].Countoption4 + ")";
                        //end of the coloring button
                    }
                    //end of code if user have selected right answer

                    //code if user have not selected right answer
                    else
                    {
                        //making button color if wrong answer
                        option12.BackgroundColor = Color.FromHex("#f12424");
                        if (questModel.QuestionItems[2].Answer.ToString() == "1")
                        {
                            option9.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[2].Answer.ToString() == "2")
                        {
                            option10.BackgroundColor = Color.FromHex("#31d831");
                        }
                        else if (questModel.QuestionItems[2].Answer.ToString() == "3")
                        {
                            option11.BackgroundColor = Color.FromHex("#31d831");
                        }
                        //end of the coloring button


                        //dont display wait time to show if user has selected the wrong answer
                        if (tim == 2 || tim == 4)
                        {
                            waittime2.IsVisible = false;
                            eliminatedmsg2.Text = "ELIMINATED";
                            eliminatedmsg2.IsVisible = true;
                        }
                        else
                        {
                            eliminatedmsg2.Text = result.message;
                            eliminatedmsg2.IsVisible = true;
                            if (!await DisplayAlert("", "You are eliminated.You can continue Playing the game !!!", "Yes", "No"))
                                    Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));

                            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                            {
                                tim = 6;
                                eliminatedmsg2.Text = "ELIMINATED";
                                return false;
                            });
                        }
                        //end of the code
                    }
                    //end of the code if user have not selected right answer



                    //code to show questions to the user after 3 seconds


                    Device.StartTimer(TimeSpan.FromSeconds(3), () =>
                    {
                        //integrating questions
                        ques5.Text = "5. " + questModel.QuestionItems[4].Question;
                        option17.Text = questModel.QuestionItems[4].Option1;
                        option18.Text = questModel.QuestionItems[4].Option2;
                        option19.Text = questModel.QuestionItems[4].Option3;
                        option20.Text = questModel.QuestionItems[4].Option4;
                        //end of the question integration

                        //remove all stacklayouts to display next question to user
                        intro_page.IsVisible = false;
                        que_page1.IsVisible = false;
                        que_page2.IsVisible = false;
                        que_page3.IsVisible = false;
                        que_page4.IsVisible = true;
                        //end of the code

                        //code if user have selected the wrong answer
                        if (tim == 4 || tim == 2 || tim == 6)
                        {
                            timer4.IsVisible = false;
                            waittime3.IsVisible = false;
                            knockout3.IsVisible = true;
                            eliminatedmsg3.IsVisible = true;
                            eliminatedmsg3.Text = "ELIMINATED";
                        }
                        //end of the code

                        //code to check user have not pressed any button in the time range
                        Device.StartTimer(TimeSpan.FromSeconds(10.1), () =>
                        {

                            if (tim == 5)
                            {
                                tim = 6;
                                timer4.IsVisible = false;
                                waittime3.IsVisible = false;
                                knockout3.IsVisible = true;
                                eliminatedmsg3.IsVisible = true;
                                eliminatedmsg3.Text = "ELIMINATED";
                            }
                            return false;
                        });
                        //end of the check
                        return false;
                    });

                    //end of the code to show question to the user
                }
            }
            catch (HttpRequestException)
            {
                option9.IsEnabled = option10.IsEnabled = option11.IsEnabled = option12.IsEnabled = true;
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
                return;
            }
            //end of the code
        }


    }
}
