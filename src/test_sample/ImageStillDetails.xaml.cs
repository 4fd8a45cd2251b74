/*
 * Builds a detail page in code for one image still. It reads the user id from the app property
 * store, creates an ImageStillDetModel as the binding context, and binds a title, a main picture,
 * a description and five related pictures to the first entry of the model's ImageStillDetItems.
 * The constructor runs InitializeComponent and then LoadData. LoadData replaces the page's
 * Content, so it replaces any content the XAML set.
 */
using ImageCircle.Forms.Plugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamarinForms.ViewModels;

namespace test_sample
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageStillDetails : ContentPage
    {
        
        /// <summary>
        /// Holds the stored "userid" value, or null when that key has never been saved.
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// This initializer runs before the constructor body, so the "stillid" key must already be
        /// in Application.Current.Properties when the page is created.
        /// </summary>
        public string stillid { get; set; } = Application.Current.Properties["stillid"].ToString();
        public ImageStillDetails()
        {
            InitializeComponent();
            // The "userid" key is optional, so it is checked before it is read.
            if (Application.Current.Properties.ContainsKey("userid"))
            {
                id = Application.Current.Properties["userid"].ToString();
            }
            LoadData();
        }

        public void LoadData()
        {
            // Each call builds a fresh view model, and every binding below resolves against it.
            ImageStillDetModel viewModel = new ImageStillDetModel();
            BindingContext = viewModel;

            // LoadData reads the user id again, so a later call picks up a value stored after
            // construction.
            if (Application.Current.Properties.ContainsKey("userid"))
            {
                id = Application.Current.Properties["userid"].ToString();
            }

            Label titleLabel = new Label
            {
                Margin = new Thickness(0, 6, 0, 0),
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.White,
                FontSize = 15,
            };

            // Every picture is limited to a width of 250, and AspectFit scales it to fit inside
            // that width without cropping.
            Image mainPic = new Image
            {
                WidthRequest = 250,
                Aspect = Aspect.AspectFit,

            };

            Label descriptionLabel = new Label
            {
                Margin = new Thickness(0, 0, 5, 0),
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.Black,
                FontSize = 15,

            };
            // Only this label has fixed text; the other label and image controls get their values
            // from bindings.
            Label relatedLabel = new Label
            {
                Margin = new Thickness(0, 0, 0, 5),
                Text = "Related Pics",
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.Bisque,
                FontSize = 15,

            };

            Image Pic1 = new Image
            {
                WidthRequest = 250,
                Aspect = Aspect.AspectFit,
            };
            Image Pic2 = new Image
            {
                WidthRequest = 250,
                Aspect = Aspect.AspectFit,
            };
            Image Pic3 = new Image
            {
                WidthRequest = 250,
                Aspect = Aspect.AspectFit,
            };
            Image Pic4 = new Image
            {
                WidthRequest = 250,
                Aspect = Aspect.AspectFit,
            };
            Image Pic5 = new Image
            {
                WidthRequest = 250,
                Aspect = Aspect.AspectFit,
            };
            
            // Each path indexes element 0, so the page only ever shows the first item in
            // ImageStillDetItems. The binding context set above reaches these controls once they
            // are placed in the page content.
            titleLabel.SetBinding(Label.TextProperty, "ImageStillDetItems[0].Title");
            mainPic.SetBinding(Image.SourceProperty, "ImageStillDetItems[0].MainPic");
            descriptionLabel.SetBinding(Label.TextProperty, "ImageStillDetItems[0].Description");
            Pic1.SetBinding(Image.SourceProperty, "ImageStillDetItems[0].Pic1");
            Pic2.SetBinding(Image.SourceProperty, "ImageStillDetItems[0].Pic2");
            Pic3.SetBinding(Image.SourceProperty, "ImageStillDetItems[0].Pic3");
            Pic4.SetBinding(Image.SourceProperty, "ImageStillDetItems[0].Pic4");
            Pic5.SetBinding(Image.SourceProperty, "ImageStillDetItems[0].Pic5");

            // The nesting runs: outer stack, a scroll view, a frame, and then one horizontal row.
            // That row holds the title band, the main picture, the description, the
            // related-pictures label and a vertical column of the five pictures.
            StackLayout stk = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(5, 5, 5, 5),
                Children = {

                              new ScrollView

                              {
                                  // Scrolling both ways is needed because the inner row is
                                  // horizontal and its sections can extend past the screen width
                                  // and height.
                                  Orientation=ScrollOrientation.Both,
                                  Content= new StackLayout
                                  {
                                      Children= {   new Frame
                                      {
                                          // The negative margin of -9 on the row below, together
                                          // with its child offsets, pulls the content upward
                                          // inside the frame.
                                          VerticalOptions= LayoutOptions.StartAndExpand,
                                          Content=new StackLayout {
                                              Margin =new Thickness(0,-9,0,0),
                                              Orientation=StackOrientation.Horizontal,
                                              Children= {
                                                  new StackLayout
                                                  {
                                                      // TranslationY of -7 shifts the red title band up
                                                      // after layout without changing the space it takes.
                                                      // The negative top padding on the next stack pulls
                                                      // the main picture 13 units closer to it.
                                                      Padding=new Thickness(10,5,0,8),
                                                      BackgroundColor= Color.FromHex("#FB3738"),
                                                      Orientation=StackOrientation.Vertical,
                                                      TranslationY=-7,
                                                      Children={titleLabel }
                                                  },

                                                  new StackLayout
                                                  {
                                                      Padding=new Thickness(0,-13,0,0),
                                                  Orientation=StackOrientation.Horizontal,
                                                  Children ={mainPic}
                                                  },
                                                  new StackLayout
                                                  {
                                                       Orientation=StackOrientation.Horizontal,
                                                       Children = {descriptionLabel}
                                                  },
                                                  new StackLayout
                                                  {
                                                       Orientation=StackOrientation.Horizontal,
                                                       Children = {relatedLabel}
                                                  },
                                                  new StackLayout
                                                  {
                                                      Children = {Pic1,Pic2,Pic3,Pic4,Pic5}
                                                  }
                                              },},},},},},},};
            // Assigning Content attaches the whole tree, so the bindings begin resolving against
            // the view model from this point.
            Content = stk;
        }
    }
}
