/*
 * Builds a subscription page that shows its labels in the user's language, then shows either the
 * saved email with a thank-you message or the remaining trial hours. The subscribe buttons ask the
 * payments server for a payment URL and open it in the browser. The activate button sends the
 * entered email to the server and reads back counts of subscriptions and one-time payments. The
 * static userHasSubscription flag is read by the constructor and updated by activation, so its
 * value is shared by every instance of the page.
 */
using FishSpecies.Translations;
using System;
using System.Net;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace FishSpecies.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubscriptionPage : ContentPage
    {
        /// <summary>
        /// One static client serves both payment-link requests; activation creates its own client.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();

        public SubscriptionPage()
        {
            InitializeComponent();
            // This must run first, because the constructor prepends hours to the localized trial
            // text and overwrites the localized email placeholder.
            switchToUserSelectedLanguage();

            if (userHasSubscription)
            {
                TrialDaysLabel.IsVisible = false;
                // Throws if no "email" key was ever stored, which activation only does after
                // success.
                EmailEntryLabel.Text = (string)Application.Current.Properties["email"];
                setSubscriptionLabelsVisible();
            }
            else
            {
                TrialDaysLabel.IsVisible = true;
                // Truncates the remaining time to whole hours and puts it in front of the label
                // text: an end 30.5 hours away gives "30" plus the text. A past end date is
                // clamped to 0.
                TrialDaysLabel.Text = ((int)Math.Max(0, ((DateTime)Application.Current.Properties["FreeTrialEndDate"] - DateTime.Now).TotalHours)) + TrialDaysLabel.Text;
                setSubscriptionLabelsInVisible();
            }
        }

        private async void OnSubscribeButtonClicked(object sender, EventArgs e)
        {
            try
            {
                var stripeUrl = await client.GetStringAsync(Config.Servers.Payments + "/StripePayment/GetStripePaymentLink");

                await Launcher.OpenAsync(new Uri(stripeUrl));
            }
            catch (Exception) { }
        }

        private async void OnLifeTimeButtonClicked(object sender, EventArgs e)
        {
            try
            {
                var stripeUrl = await client.GetStringAsync(Config.Servers.Payments + "/StripePayment/GetStripeLifeTimePaymentLink");

                await Launcher.OpenAsync(new Uri(stripeUrl));
            }
            catch (Exception) { }
        }


        private async void OnActivateSubscriptionButtonClicked(object sender, EventArgs e)
        {
            // Encoding keeps characters such as "@" and "+" intact in the query string.
            var email = WebUtility.UrlEncode(EmailEntryLabel.Text);
            var url = Config.Servers.Payments + "/StripePayment/GetSubscriptionStatusByEmail?email=" + email;

            using (var client = new HttpClient())
            {
                try
                {
                    var result = await client.GetStringAsync(url);
                    // Both integer fields must be present; a missing or non-numeric value falls
                    // into the catch.
                    int subscription = (int)JObject.Parse(result)["subscriptionCount"];
                    int oneTimePayment = (int)JObject.Parse(result)["oneTimePaymentCount"];
                   
                    userHasSubscription = (subscription > 0 || oneTimePayment > 0);

                    if (!userHasSubscription)
                    {
                        // Sends "no payments" through the same reset path as a request failure.
                        throw new Exception("Forcing catch block execution.");
                    }

                    // Stores the email so the constructor can show it on the next visit.
                    Application.Current.Properties["email"] = EmailEntryLabel.Text;
                    await Application.Current.SavePropertiesAsync();
                    setSubscriptionLabelsVisible();
                }
                catch (Exception)
                {
                    userHasSubscription = false;
                    setSubscriptionLabelsInVisible();
                }
            }
        }

        private void setSubscriptionLabelsVisible()
        {
            // An unlisted language keeps the text set by switchToUserSelectedLanguage.
            switch (TranslationManager.currentLang)
            {
                case "English":
                    SubscriptionLabel.Text = "Thanks for\nsubscribing!";
                    break;
                case "Latvian":
                    SubscriptionLabel.Text = "Paldies par\nabonēšanu!";
                    break;
                case "Spanish":
                    SubscriptionLabel.Text = "Gracias por\nsuscribirse!";
                    break;
                case "Russian":
                    SubscriptionLabel.Text = "Спасибо за\nподписку!";
                    break;
            }

            SubscriptionLabel.TextColor = Color.FromHex("#097969");
            UnsubscribeLabel.IsVisible = false;
        }

        /// <summary>
        /// Leaves SubscriptionLabel's text unchanged and only restores its color.
        /// </summary>
        private void setSubscriptionLabelsInVisible()
        {
            SubscriptionLabel.TextColor = Color.Black;
            UnsubscribeLabel.IsVisible = true;
        }

        private void switchToUserSelectedLanguage()
        {
            // Every key read below must exist in the returned dictionary.
            var userLang = TranslationManager.getUserSelectedLanguageDictionary();

            SubscriptionLabel.Text = userLang["SubscriptionLabel"];
            TrialDaysLabel.Text = userLang["TrialDaysLabel"];
            EmailInstructionLabel.Text = userLang["EmailInstructionLabel"];
            EmailEntryLabel.Text = userLang["EmailEntryLabel"];
            SubscribeButton.Text = userLang["SubscribeButton"];
            LifeTimeButton.Text = userLang["LifeTimeButton"];
            ActivateSubscriptionButton.Text = userLang["ActivateSubscriptionButton"];
            UnsubscribeLabel.Text = userLang["UnsubscribeLabel"];      
        }

        public static bool freeTrialExpired = false;
        public static bool userHasSubscription = false;
    }
}
