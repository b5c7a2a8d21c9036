// Stand-in for the activity of Xamarin.Forms' Android platform: it shows the app's MainPage as
// text, as the renderers would draw it, and shows the app's alerts.
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity
    {
        Application application;
        Page shown;

        // The alert on the screen, if any.
        public AlertArguments Alert { get; private set; }

        public Page CurrentPage => (application.MainPage as Shell)?.CurrentPage ?? application.MainPage;

        // Android's start of the activity.
        public void Create(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected void LoadApplication(Application application)
        {
            this.application = application;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => Alert = alert);
            if (application.MainPage is Shell shell)
                shell.Navigated += (sender, e) => Show();
            Show();
            application.SendStart();
        }

        // The device's back button: false when the app leaves it to the phone.
        public bool OnBackPressed() => application.MainPage.SendBackButtonPressed();

        public void AnswerAlert(bool accept)
        {
            AlertArguments alert = Alert;
            Alert = null;
            alert.SetResult(accept);
        }

        // Shows the current page: Shell creates a ShellContent's page only when a renderer asks.
        void Show()
        {
            if (application.MainPage is Shell shell)
                ((IShellContentController)shell.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
            if (CurrentPage == shown)
                return;
            shown?.SendDisappearing();
            shown = CurrentPage;
            // As a renderer does: the page's alerts wait until then.
            shown.IsPlatformEnabled = true;
            shown.SendAppearing();
        }

        // Each visible Label, Button, Entry and Image of the current page, in order, with its text.
        public IEnumerable<(Element Element, string Text)> Shown() => Shown(CurrentPage);

        static IEnumerable<(Element, string)> Shown(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            string text = element is Label label ? label.Text
                : element is Button button ? button.Text
                : element is Entry entry ? entry.Text ?? ""
                : element is Image image ? SourceOf(image.Source)
                : null;
            if (text != null)
                yield return (element, text);
            // A ListView's rows are made from its ItemTemplate, with the item as BindingContext.
            IEnumerable<Element> children = element is ListView list
                ? Enumerable.Range(0, list.TemplatedItems.Count).Select(i => (Element)list.TemplatedItems[i])
                : ((IElementController)element).LogicalChildren;
            foreach (Element child in children.ToList())
                foreach (var shown in Shown(child))
                    yield return shown;
        }

        static string SourceOf(ImageSource source) => source is FileImageSource file ? file.File
            : source is UriImageSource uri ? uri.Uri.ToString()
            : "";

        // The screen as text: the page's title, what it shows, and any alert.
        public string Screen()
        {
            var lines = new List<string> { $"== {CurrentPage.Title} ==" };
            foreach (var (element, text) in Shown())
                lines.Add(element is Button ? $"[{text}]"
                    : element is Entry entry ? $"<{entry.Placeholder}: {text}>"
                    : element is Image ? $"(image {text})"
                    : text);
            if (Alert != null)
                lines.Add($"! {Alert.Title} {Alert.Message}" + (Alert.Accept == null ? "" : $" [{Alert.Accept}]") + (Alert.Cancel == null ? "" : $" [{Alert.Cancel}]"));
            return string.Join("\n", lines);
        }
    }
}
