/*
 * Builds, in code, a page with a header image above a list of movie entries drawn from a
 * WinnerModel that is set as the page's binding context. The list's rows come from the model's
 * MoviessItems property. Each row is drawn by a template cell that binds two labels and a picture
 * to that item's Filmname, Releasedate and Filmpic. Any selected row is cleared at once, so rows
 * work only as display entries.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamarinForms.ViewModels;

namespace test_sample
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class winner_page : ContentPage
    {
        public winner_page()
        {
            var vm = new WinnerModel();
            // The list view inherits this context once it is placed in Content, which is how the
            // MoviessItems path below resolves against the model.
            BindingContext = vm;

            // Header image loaded from a remote address; its 80-unit height request sits inside a
            // 60-unit-high row at the top of the scroll view.
            var imageLogo = new Image
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 350,
                HeightRequest = 80,
                Source = @"http://images.example/assets/site/images/gif/congrats.jpg"
            };

            var imgmoneybag = new Image
            {
                HeightRequest = 35,
                WidthRequest = 40,
                Source = @"money1.png",
            };

            // The factory runs once for each cell it creates, so each row gets its own label and
            // image instances instead of sharing one view between rows.
            var itemTemplate = new DataTemplate(() => {

                Label winnerlabel = new Label
                {

                    BackgroundColor = Color.FromHex("#FB3738"),
                    TextColor = Color.White,
                    Text = "WINNERS",
                    WidthRequest = 400,
                    HeightRequest = 35,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontSize =18

                };


                var lblname = new Label { FontAttributes = FontAttributes.Bold , TextColor = Color.White,  FontSize =17};



                var lblrolename = new Label { FontAttributes = FontAttributes.Bold, TextColor = Color.White, FontSize =16 };


                var filmpic = new Image
                {
                    WidthRequest = 330,
                    HeightRequest = 240,
                    Aspect = Aspect.Fill,
                };

                // A cell's binding context is its own list item, so these paths resolve against
                // the item, not the page model.
                lblname.SetBinding(Label.TextProperty, new Binding("Filmname", BindingMode.OneWay, stringFormat: "Movie: {0:n0}"));
                filmpic.SetBinding(Image.SourceProperty, new Binding("Filmpic"));
                // If the value is a date, this renders as a two-digit day, abbreviated month name
                // and four-digit year joined by hyphens, after the prefix "Result: ".
                lblrolename.SetBinding(Label.TextProperty, new Binding("Releasedate", BindingMode.OneWay, stringFormat: "Result: {0:dd-MMM-yyyy}"));
    
                // Both inner rows are shifted up 7 units, overlapping the cell's 5-unit top
                // padding; the image row also has negative top and right padding.
                var viewCell = new ViewCell()
                {
                    View = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(5, 5, 0, 0),
                      Children = {
                               new StackLayout{
                                   BackgroundColor = Color.FromHex("#FB3738"),Orientation = StackOrientation.Horizontal,TranslationY = -7,Children={
                                       new StackLayout{
                                          Padding = new Thickness(10,5,0,5),Orientation = StackOrientation.Vertical,Children={
                                              lblname,lblrolename
                                          }
            }
                                }
                               },

                               new StackLayout {
                              Padding = new Thickness(0,-6,-10,0),
                              Orientation = StackOrientation.Horizontal,
                              TranslationY = -7,
                              Children = {
                                                          filmpic,
                                 }
                                              }
                               }
                        }
                    };

                return viewCell;
            });

            // Rows are sized from each cell's content rather than one fixed row height, which the
            // tall image cells need.
            var movielistview = new ListView()
            {

                HasUnevenRows = true,
            };

            // Binding failures are silent, so a property name that doesn't match the model leaves
            // the list empty without an error.
            movielistview.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "MoviessItems");
            movielistview.ItemTemplate = itemTemplate;
            movielistview.ItemSelected += listviewmovies_ItemSelected;

            Content = new StackLayout
            {
                Orientation = StackOrientation.Vertical,


                Padding = new Thickness(5, 10),
                Children =
                {
                   new ScrollView {

                        // The list sits in a row fixed at 325 units high, so it scrolls its own
                        // rows within that height inside the outer scroll view.
                        Orientation = ScrollOrientation.Vertical,
                        Content = new StackLayout {
                   Children = {
                             new StackLayout{Orientation=StackOrientation.Horizontal,BackgroundColor = Color.White,HeightRequest = 60,Children = {imageLogo}},
                            new Frame { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.CenterAndExpand, Content = new StackLayout { Orientation = StackOrientation.Horizontal,HeightRequest = 325,Children = { movielistview }}},
                          }

                        }},
                 }
            };
        }


        /// <summary>
        /// Cancels each selection right after it happens, so tapping a row leaves no highlighted
        /// item.
        /// </summary>
        private void listviewmovies_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting SelectedItem to null below raises this event again with a null item; this
            // return ends that second call so the handler does not loop.
            if (e.SelectedItem == null)
                return;

            ((ListView)sender).SelectedItem = null;
        }


    }
}
