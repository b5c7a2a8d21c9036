using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FishSpecies.Translations;
using FishSpecies.Views;
using Microsoft.AspNetCore.Builder;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FishSpecies.Tests
{
    // Starts the app as the stand-in phone does, against the stand-in server in this process, with
    // a properties file of its own; the app keeps static state, so tests run one at a time.
    static class Session
    {
        static readonly string folder = Directory.CreateTempSubdirectory("fishspecies").FullName;
        static WebApplication server = Serve("http://127.0.0.1:0");

        static Session() => Environment.SetEnvironmentVariable("FISHSPECIES_SERVER", server.Urls.First());

        static WebApplication Serve(string url)
        {
            var started = FishApiServer.Server.Create(new[] { "--data", "data.json", "--urls", url, "--Logging:LogLevel:Default=Warning" });
            started.StartAsync().Wait();
            return started;
        }

        // The phone has no connection while the action runs.
        public static void Offline(Action action)
        {
            string url = server.Urls.First();
            server.DisposeAsync().AsTask().Wait();
            try
            {
                action();
            }
            finally
            {
                server = Serve(url);
            }
        }

        // A new install, or one that kept these properties; what a new process would reset is reset.
        public static string Start(Dictionary<string, object> kept = null)
        {
            Environment.SetEnvironmentVariable("FISHSPECIES_PROPERTIES", Path.Combine(folder, Guid.NewGuid() + ".xml"));
            if (kept != null)
                new PropertiesFile().SerializePropertiesAsync(kept).Wait();
            return Restart();
        }

        // A new start of the same install.
        public static string Restart()
        {
            SubscriptionPage.freeTrialExpired = false;
            TranslationManager.currentLang = "English";
            return Phone.Phone.Start();
        }

        public static IDictionary<string, object> Kept() => new PropertiesFile().DeserializePropertiesAsync().Result;

        // A typed line; answers are the next input lines, taken by the photo pickers.
        public static string Do(string line, params string[] answers)
        {
            Console.SetIn(new StringReader(string.Join("\n", answers) + "\n"));
            return Phone.Phone.Command(line);
        }

        // What the browser opened while the line was carried out.
        public static string Opened(string line)
        {
            TextWriter console = Console.Out;
            var printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                Do(line);
            }
            finally
            {
                Console.SetOut(console);
            }
            return printed.ToString();
        }

        public static string Photo(string name)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
            return path;
        }

        public static Dictionary<string, object> TrialEndingIn(TimeSpan left) =>
            new Dictionary<string, object> { ["FreeTrialEndDate"] = DateTime.Now + left };
    }
}
