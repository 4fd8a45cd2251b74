// Stand-in for the ImageCircle plugin's CircleImage: the plugin package is not served here.
// On a phone its renderer clips the image to a circle; here it is a plain Image.
using Xamarin.Forms;

namespace ImageCircle.Forms.Plugin.Abstractions
{
    public class CircleImage : Image
    {
    }
}
