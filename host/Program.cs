// Plays the phone's part: the start of the app on this machine. It starts the real App with the host's platform
// registrations, then reads commands from standard input, one a line, and prints the screen after each.
using System;

namespace SelviRo.Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var phone = new Phone();
            phone.Start(() => new App(new PlatformInitializer(phone.Dialogs)));
            Console.WriteLine(phone.Show());
            var echo = Console.IsInputRedirected;
            string line;
            while (!phone.HasQuit && (line = Prompt()) != null)
            {
                if (echo)
                {
                    Console.WriteLine("> " + line);
                }

                if (phone.Dialogs.Top?.TakesLine != true && (string.IsNullOrWhiteSpace(line) || line.TrimStart().StartsWith("#")))
                {
                    continue;
                }

                try
                {
                    phone.Commands.Execute(line);
                }
                catch (Exception ex)
                {
                    var error = ex is System.Reflection.TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                    Console.WriteLine($"! {(error is InvalidOperationException ? string.Empty : error.GetType().Name + ": ")}{error.Message.Split('\n')[0].Trim()}");
                }

                if (!phone.HasQuit)
                {
                    Console.WriteLine(phone.Show());
                }
            }

            Console.WriteLine("[left the app]");
        }

        private static string Prompt()
        {
            if (!Console.IsInputRedirected)
            {
                Console.Write("> ");
            }

            return Console.ReadLine();
        }
    }
}
