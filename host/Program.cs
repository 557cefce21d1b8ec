// Plays the phone's part: the start of the app on this machine. So far it only sets up Xamarin.Forms (FormsPlatform).
namespace SelviRo.Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            FormsPlatform.Init();
        }
    }
}
