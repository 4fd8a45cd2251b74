using System;

namespace test_sample
{
    /// <summary>
    /// Show uses the "Loading" title when none is given; Hide dismisses it.
    /// </summary>
    public interface IProgressInterface
    {
        // Shows the Progress Dialog Box
        void Show(string title = "Loading");
        // Hides the Progress Dialog Box
        void Hide();
    }
}
