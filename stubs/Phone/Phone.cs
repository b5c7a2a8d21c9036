// Stand-in for the phone: it starts the app's launcher activity as Android does, then takes typed
// lines from standard input (tap TEXT, type PLACEHOLDER VALUE, back, quit) and prints the screen
// after each, once the app is idle.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Phone
{
    public static class Phone
    {
        static FormsAppCompatActivity activity;

        public static void Main()
        {
            Console.WriteLine(Start());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                Console.WriteLine(Command(line.Trim()));
        }

        // Starts the installed app's activity marked MainLauncher; returns the screen.
        public static string Start()
        {
            Type launcher = Assembly.Load("FishSpecies.Android").GetTypes()
                .First(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            activity = (FormsAppCompatActivity)Activator.CreateInstance(launcher);
            activity.Create(new Bundle());
            UiThread.Current.RunUntilIdle();
            return activity.Screen();
        }

        // Carries out one typed line (an empty one only looks); returns the screen once the app is idle.
        public static string Command(string line)
        {
            string[] words = line.Split(' ', 2);
            string rest = words.Length > 1 ? words[1] : "";
            string said = words[0] == "tap" ? Tap(rest)
                : words[0] == "type" ? Type(rest)
                : words[0] == "back" ? Back()
                : words[0] == "" ? null
                : "Commands: tap TEXT, type PLACEHOLDER VALUE, back, quit";
            UiThread.Current.RunUntilIdle();
            return (said == null ? "" : said + "\n") + activity.Screen();
        }

        static string Tap(string text)
        {
            if (activity.Alert != null && (text == activity.Alert.Accept || text == activity.Alert.Cancel))
            {
                activity.AnswerAlert(text == activity.Alert.Accept);
                return null;
            }
            // Spaces around a text are not seen on the screen.
            Element element = activity.Shown().FirstOrDefault(shown => shown.Text.Trim() == text.Trim()).Element;
            if (element == null)
                return "Nothing on the screen shows " + text;
            if (element is Button button)
            {
                ((IButtonController)button).SendClicked();
                return null;
            }
            // Anything else goes to the tap recognizer of the nearest element that has one.
            for (; element != null; element = element.Parent)
            {
                var tap = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null)
                {
                    tap.SendTapped((View)element);
                    return null;
                }
            }
            return "Nothing happens on a tap of " + text;
        }

        static string Type(string placeholderAndValue)
        {
            Entry entry = activity.Shown().Select(shown => shown.Element).OfType<Entry>()
                .FirstOrDefault(e => placeholderAndValue.StartsWith(e.Placeholder + " "));
            if (entry == null)
                return "No field for " + placeholderAndValue;
            entry.Text = placeholderAndValue.Substring(entry.Placeholder.Length + 1);
            return null;
        }

        static string Back()
        {
            if (activity.Alert != null)
                activity.AnswerAlert(false);
            else if (!activity.OnBackPressed())
                return "The app is left to the home screen.";
            return null;
        }
    }
}
