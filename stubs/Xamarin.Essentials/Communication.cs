// Stand-in for the Xamarin.Essentials package (the served 1.8.1 throws off a device in every call the app makes): the phone dialer and
// the e-mail composer. Nothing dials or sends on this machine; each call prints what a phone would
// open and completes.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                throw new ArgumentNullException(nameof(number));
            }
            Console.WriteLine($"[phone] {number}");
        }
    }

    public static class Email
    {
        public static Task ComposeAsync(string subject, string body, params string[] to)
        {
            Console.WriteLine($"[email] {string.Join(", ", to ?? Array.Empty<string>())}");
            return Task.CompletedTask;
        }
    }
}
