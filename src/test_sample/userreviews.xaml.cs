/*
 * Shows a page of user reviews whose whole layout is built in code around a UserReviewModel set as
 * the page's BindingContext. The constructor reads the stored user id, resets two app-wide
 * property values to 0 and calls LoadData. LoadData builds a new model, a header, an empty-state
 * label, a list whose rows bind to each review, and a Load More button, then replaces the page
 * Content. OnAppearing calls LoadData again, so every appearance rebuilds the page from a fresh
 * model. The button's visibility is set from the item count when built and later from the
 * "btnuserreviewloader" flag in Application.Current.Properties as rows appear.
 */
using System;
using XamarinForms.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamarinForms.ViewModels;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using ImageCircle.Forms.Plugin.Abstractions;
namespace test_sample
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class user_reviews : ContentPage
	{
        /// <summary>
        /// Stays null when no "userid" key has been stored.
        /// </summary>
        public string id { get; set; }
        public user_reviews()
		{
            if (Application.Current.Properties.ContainsKey("userid"))
            {
                id = Application.Current.Properties["userid"].ToString();

            }
            // Both keys are reset to 0 each time this page is constructed; "btnuserreviewloader"
            // is later read by the ItemAppearing handler.
            Application.Current.Properties["userreviewcount"] = 0;
            Application.Current.Properties["btnuserreviewloader"] = 0;
            LoadData();
        }

        public void LoadData()
        {
            var model = new UserReviewModel();
            BindingContext = model;

            // Counted once, right after the model is built; this count alone picks the empty-state
            // label or the button below.
            int UserReviewcount = model.UserReviewsItems.Count();
            Label nodatalabel = new Label
            {
                Margin = new Thickness(0, 40, 0, 6),
                HorizontalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.CadetBlue,
                FontSize = 20,
                IsVisible = false,
                Text = "No Reviews...."
            };

            Label reviewheadlabel = new Label
            {
                Margin = new Thickness(6, 6, 0, 6),
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                FontSize = 20,
                Text = "User Reviews"

            };
            Button load = new Button
            {

                BackgroundColor = Color.FromHex("#FB3738"),
                TextColor = Color.White,
                Text = "Load More",
                FontSize = 18,

            };
            // Same Button instance as load; the handlers below refer to it through this name.
            Button btns = load;
            // A new model shows five more reviews, as the review list's Load More does.
            btns.Clicked += (sender, e) => BindingContext = new UserReviewModel();
           

            // With 0 items the "No Reviews...." label shows and the button hides; with any items
            // it is the reverse.
            if (UserReviewcount == 0)
            {
                nodatalabel.IsVisible = true;
                btns.IsVisible = false;
            }
            else
            {
                nodatalabel.IsVisible = false;
                btns.IsVisible = true;
            }

            // The factory runs once per row, so each cell gets its own views whose binding paths
            // resolve against one item of UserReviewsItems.
            var viewCellTemplate = new DataTemplate(() =>
            {
                Label reviewlabel = new Label()
                {

                    TextColor = Color.Black,
                    FontSize = 15
                };
                reviewlabel.SetBinding(Label.TextProperty, "Userreview");

                Label usernamelabel = new Label()
                {

                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.Black,
                    FontSize = 15,
                };
                usernamelabel.SetBinding(Label.TextProperty, "Username");



                Label space2 = new Label()
                {
                    Text = "     ",
                    TextColor = Color.Black,
                    FontSize = 13
                };

                Label rvlabel = new Label()
                {

                    FontAttributes = FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.End,
                    TextColor = Color.Black,
                    FontSize = 15
                };

                // Formats the date as day-month-four-digit-year joined by hyphens, with a leading
                // space from the format string.
                rvlabel.SetBinding(Label.TextProperty, "Userreviewdate", BindingMode.Default, null,
    " {0:dd-MM-yyyy}");

                CircleImage userImage = new CircleImage()
                {
                    WidthRequest = 60,
                    HeightRequest = 60,
                    Aspect = Aspect.AspectFill
                };
                userImage.SetBinding(Image.SourceProperty, "UserPic");
                Image rateimage = new Image
                {
                    WidthRequest = 85,
                    HeightRequest = 15,
                    Aspect = Aspect.Fill
                };
                rateimage.SetBinding(Image.SourceProperty, "Rateimg");
                var cell = new ViewCell();
                // Row layout: the round avatar on the left, and on the right a column with name,
                // rating image and date on one line and the review text beneath.
                var stacklayoutmain = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Padding = new Thickness(5,20,0,0),
                   

                    Children = {
                        
                      new StackLayout
                        {
                            // TranslationY of -7 draws this row 7 units higher than its layout
                            // position without changing the space it takes.
                            Orientation = StackOrientation.Horizontal,
                           
                            TranslationY = -7,
                            Children =
                            {
                            
                             new StackLayout
                                {
                                    VerticalOptions = LayoutOptions.Start,
                                     HorizontalOptions = LayoutOptions.Start,
                                        Orientation = StackOrientation.Horizontal,
                                    Children = {  userImage }
                                },
                                new StackLayout { Padding=new Thickness(10,0,0,0),Orientation = StackOrientation.Vertical,  Children = { new StackLayout
                                    {
                                        Orientation = StackOrientation.Horizontal,
                                        Children = { usernamelabel, new StackLayout{
                                      Orientation = StackOrientation.Horizontal,
                                        Children = {rateimage,rvlabel}
                                } }
                                    },

                                    new StackLayout
                                    {
                                        Orientation = StackOrientation.Vertical,
                                       Children = { reviewlabel }
                                    }

                                }
                                }
                            }
                        }
                    }
                };

                cell.View = stacklayoutmain;

                return cell;
            });
           

            // Uneven rows let each cell grow to fit a long review text instead of a fixed row
            // height.
            var listview = new ListView
            {
                HasUnevenRows = true

            };
           
                listview.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "UserReviewsItems");
                 listview.ItemTemplate = viewCellTemplate;

            

            listview.ItemSelected += listviewreview_ItemSelected;
            // Runs as each row comes into view and, only when a user id is stored, overrides the
            // visibility set from the count: flag "1" hides the button, any other value shows it.
            // The constructor stores 0, which ToString turns into "0".
            listview.ItemAppearing += (sender, e) =>
            {
                if (Application.Current.Properties.ContainsKey("userid"))
                {
                    var loaderFlag = Xamarin.Forms.Application.Current.Properties["btnuserreviewloader"].ToString();
                    if (loaderFlag == "1")
                    {


                        btns.IsVisible = false;
                    }
                    else
                    {
                        btns.IsVisible = true;
                    }
                }
            };

           


            // Header, empty-state label, a list held in a 430-high container, and the button last,
            // stacked vertically.
            StackLayout stacklayoutheader = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(5, 5, 5, 5),

                Children = {     reviewheadlabel,nodatalabel,


                    new StackLayout
                    {
                        HeightRequest=430,
                        Orientation = StackOrientation.Vertical,

                        Children = {    listview

                                 }},
           btns
                }

            };

            // Replaces any views built by an earlier LoadData call.
            Content = stacklayoutheader;
        }

        /// <summary>
        /// Clears the selection right away so a tapped row does not stay highlighted; tapping does
        /// nothing else.
        /// </summary>
        private void listviewreview_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

            if (e.SelectedItem == null)
            {

                return; //ItemSelected also gets fired when the selected item is set to null
            }

            ((ListView)sender).SelectedItem = null; //De-Select
        }

        /// <summary>
        /// Rebuilds the page and creates a new model on every appearance, so the first display runs
        /// LoadData twice (constructor, then here), and any model set by Load More is replaced.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            LoadData();

        }
	}
}
