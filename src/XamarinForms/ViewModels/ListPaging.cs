using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace XamarinForms.ViewModels
{
    /// <summary>
    /// The "+2 a time" paging of ReviewModel, for the lists that page on other Application
    /// properties: the slice grows by two from the stored count, and the loader flag is 1 once
    /// everything is shown.
    /// </summary>
    static class ListPaging
    {
        public static List<T> Slice<T>(List<T> value, string countKey, string loaderKey)
        {
            if (value.Count() < 2)
            {
                Application.Current.Properties[loaderKey] = 1;
                return value;
            }
            int shown = Convert.ToInt16(Application.Current.Properties[countKey].ToString()) + 2;
            List<T> items = value.Take(shown).ToList();
            Application.Current.Properties[countKey] = items.Count();
            Application.Current.Properties[loaderKey] = items.Count() == value.Count() ? 1 : 0;
            return items;
        }
    }
}
