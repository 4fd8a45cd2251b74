namespace XamarinForms.Models
{
    /// <summary>
    /// One video that pays tokens: VideoId is its YouTube id, LikeCount and realtoken the tokens it
    /// pays, DislikeCount the tokens it has left.
    /// </summary>
    public class YoutubeItem
    {
        public string item_id { get; set; }
        public string category { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string VideoId { get; set; }
        public string HighThumbnailUrl { get; set; }
        public long ViewCount { get; set; }
        public long LikeCount { get; set; }
        public long DislikeCount { get; set; }
        public long realtoken { get; set; }
    }
}
