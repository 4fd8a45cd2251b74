/*
 * Holds one gift record as plain settable properties, all strings but one; the class only stores
 * values and never computes, links or checks them.
 */
namespace Flick_Bucks.Models
{
    public class Item
    {
        public string giftid { set; get; }
        public string giftname { set; get; }
        public string giftimage { set; get; }
        public string gift_description { set; get; }
        public string gift_rate { set; get; }
        public string gift_status { set; get; }
        public string reg_date { set; get; }
        /// <summary>
        /// percent is the only numeric property; nothing here keeps it in step with the string
        /// perc.
        /// </summary>
        public decimal percent { set; get; }
        public string pic { set; get; }
        public string exist { set; get; }
        public string gbtn { set; get; }
        public string progbar { set; get; }
        public string perc { set; get; }

    }
}
