/*
 * Plain data holders for a movie, review, still-image, winner and question app, with public
 * get/set auto-properties and no constructors, validation or behavior. The classes do not
 * reference each other. Most values are strings, even counts, ratings and visibility flags, so
 * callers must parse them before doing arithmetic or logic. Unset strings stay null, and unset
 * DateTime fields hold default(DateTime), 0001-01-01.
 */
namespace XamarinForms.Models
{
    /// <summary>
    /// Holds Exist as an int and visible as a bool, while MovieItem carries same-named members as
    /// strings, so moving values between the two needs an explicit conversion.
    /// </summary>
    public class activeItem
    {
        public int Exist { get; set; }
        public bool visible { get; set; }
    }
    /// <summary>
    /// Five fixed picture slots stand beside MainPic instead of a collection, so a still with fewer
    /// images leaves the remaining slots null, and a sixth image needs a new property.
    /// </summary>
    public class ImageStillItem
    {
        public string Still_id { get; set; }
        public string Title { get; set; }
        public string MainPic { get; set; }
        public string Description { get; set; }
        public string Pic1 { get; set; }
        public string Pic2 { get; set; }
        public string Pic3 { get; set; }
        public string Pic4 { get; set; }
        public string Pic5 { get; set; }
    }
    public class MovieItem  
    {
        public string Filmid { get; set; }
        public string Filmname { get; set; }
        public string Filmpic { get; set; }
        /// <summary>
        /// Releasedate is the only typed field here; if it is never assigned, it reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public System.DateTime Releasedate { get; set; }
        public string Exist { get; set; }
        public string Status { get; set; }
        public string visible { get; set; }
        public string visiblebtn { get; set; }
        public string statVisible { get; set; }
        public string labelVisible { get; set; }
    }
    public class DistrictItem
    {
        public string DistrictId { get; set; }
        public string District { get; set; }
    }
    /// <summary>
    /// Rate counts, review counts and StarRating are strings, so sorting them compares text, where
    /// "10" comes before "9", unless the values are parsed first.
    /// </summary>
    public class MoviessItem
    {
        public string FilmId { get; set; }
        public string Filmnames { get; set; }
        public string Filmsummary { get; set; }
        public string Filmratecount { get; set; }
        public string Filmreviewcount { get; set; }
        public string Filmper { get; set; }
        public string Filmreview { get; set; }
        public string Filmrate { get; set; }
        public string status { get; set; }
        public string Filmexist { get; set; }
        public string ratevisible { get; set; }
        public string ratevisible1 { get; set; }
        public string StarRating { get; set; }
        public string Filmpics { get; set; }
    }
    public class UserReviewItem
    {
        public string Userreview { get; set; }
        public string Userrating { get; set; }
        /// <summary>
        /// Userreviewdate is a non-nullable DateTime, so a review with no date cannot be told apart
        /// from one dated 0001-01-01.
        /// </summary>
        public System.DateTime Userreviewdate { get; set; }
        public string UserPic { get; set; }
        public string Rateimg { get; set; }
        public string Username { get; set; }
    }
    /// <summary>
    /// One instance carries exactly four winners as numbered triples of name, number and image,
    /// plus the film they belong to; a fifth winner would need three more properties.
    /// </summary>
    public class WinnerItem
    {
        public string Winnername1 { get; set; }
        public string Lottonum1 { get; set; }
        public string Winnerimage1 { get; set; }
        public string Winnername2 { get; set; }
        public string Lottonum2 { get; set; }
        public string Winnerimage2 { get; set; }
        public string Winnername3 { get; set; }
        public string Lottonum3 { get; set; }
        public string Winnerimage3 { get; set; }
        public string Winnername4 { get; set; }
        public string Lottonum4 { get; set; }
        public string Winnerimage4 { get; set; }
        public string Filmnames { get; set; }
        public System.DateTime Filmreldates { get; set; }
        public string Filmpics { get; set; }
    }
    /// <summary>
    /// Describes a single winner per instance, unlike WinnerItem, which packs four.
    /// </summary>
    public class WinnerItemwin
    {
        public string Winnername { get; set; }
        public string Winnerimage { get; set; }
        public string Itemname { get; set; }
        public string Rate { get; set; }
        public string Itempics { get; set; }
    }
    public class questItem
    {
        public string Questionid { get; set; }
        public string Question { get; set; }
        public string Section { get; set; }
        /// <summary>
        /// Option1 to Option4 pair by number with Countoption1 to Countoption4, so the two sets
        /// must be kept in the same order.
        /// </summary>
        public string Option1 { get; set; }
        public string Option2 { get; set; }
        public string Option3 { get; set; }
        public string Option4 { get; set; }
        public string Answer { get; set; }
        public string Status { get; set; }
        public string Caption { get; set; }
        /// <summary>
        /// PubDate and CreatedDate are plain strings, not DateTime, so no date parsing or format
        /// check happens in this class.
        /// </summary>
        public string PubDate { get; set; }
        public string CreatedDate { get; set; }
        public string Countoption1 { get; set; }
        public string Countoption2 { get; set; }
        public string Countoption3 { get; set; }
        public string Countoption4 { get; set; }
    }
}
