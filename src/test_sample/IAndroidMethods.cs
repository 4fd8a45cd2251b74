/*
 * Contract for a platform action that closes the running app.
 */
namespace test_sample
{
    public interface IAndroidMethods
    {
        void CloseApp();
    }
}
