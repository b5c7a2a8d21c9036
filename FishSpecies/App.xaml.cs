/*
 * Sets up the app on launch: it stores a trial end date on first run, restores the saved language,
 * and asks a remote service whether the stored email has paid. Settings are kept in the app's
 * Properties dictionary. The payment check is not awaited, so its result reaches listeners through
 * a MessagingCenter message.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Net.Http;
using Xamarin.Forms;

namespace FishSpecies
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            SetFreeTrialDays();
            SetUserSelectedLanguageUponLoad();
            // This is async void and not awaited, so MainPage is assigned before the subscription
            // status is known.
            CheckIfUserHasSubscription();

            MainPage = new AppShell();
        }

        private void SetFreeTrialDays()
        {
            //when app is launched for first time then create properties to store user free trial date limit(7 days)
            if (!Current.Properties.ContainsKey("FreeTrialEndDate"))
            {
                Current.Properties["FreeTrialEndDate"] = DateTime.Now.AddDays(7);
                Current.SavePropertiesAsync();
            }
        }

        private void SetUserSelectedLanguageUponLoad()
        {
            if (Current.Properties.ContainsKey("currentLang"))
            {
                Translations.TranslationManager.currentLang = (string)Current.Properties["currentLang"];
            }
        }

        private async void CheckIfUserHasSubscription()
        {
            // Reset first so that a missing email or a failed request reports no subscription.
            Views.SubscriptionPage.userHasSubscription = false;

            if (Current.Properties.ContainsKey("email"))
            {
                // URL-encoding keeps characters like '+' or '@' intact in the query string.
                string email = WebUtility.UrlEncode((string)Current.Properties["email"]);
                string url = Config.Servers.Subscriptions + "/StripePayment/GetSubscriptionStatusByEmail?email=" + email;

                using (HttpClient client = new HttpClient())
                {
                    try
                    {
                        string result = await client.GetStringAsync(url);

                        int subscriptionCount = (int)JObject.Parse(result)["subscriptionCount"];
                        int oneTimePaymentCount = (int)JObject.Parse(result)["oneTimePaymentCount"];

                        // Either count being positive counts as paid, e.g. 0 subscriptions and 1
                        // one-time payment gives true.
                        if (subscriptionCount > 0 || oneTimePaymentCount > 0)
                            Views.SubscriptionPage.userHasSubscription = true;
                        else
                            Views.SubscriptionPage.userHasSubscription = false;
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // Sent on every path, including when no email is stored.
            MessagingCenter.Send<App, bool>(this, "SubscriptionStatusUpdated", Views.SubscriptionPage.userHasSubscription);
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
