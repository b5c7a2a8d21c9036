/*
 * Main landing page of a Xamarin.Forms Shell app: it shows its labels in the chosen language,
 * shows or hides a free-trial-ended notice, and routes taps to other pages. The constructor binds
 * a MainViewModel, applies the language held in TranslationManager.currentLang, compares the
 * stored trial end date with the clock, then listens for subscription updates from App. The
 * picture handlers let navigation to FishSpeciesPage through only on SubscriptionPage's static
 * trial and subscription flags. Each language handler fills every label from one
 * TranslationManager table and saves the choice in application properties.
 */
using System;
using FishSpecies.Translations;
using Plugin.Media;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FishSpecies.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Static, so it is shared by every MainPage instance and keeps its value after navigation.
        /// The picture handlers set it just before routing to FishSpeciesPage: true for Take
        /// Picture, false for Select Picture.
        /// </summary>
        public static bool takePicture = true;

        public MainPage()
        {
            InitializeComponent();

            BindingContext = new ViewModels.MainViewModel();

            // Must follow InitializeComponent because it writes the named labels. It also sets
            // FreeTrialEndedLabel.Text, which the trial-expired alert later shows.
            setLanguageUponLoad();
            setFreeTrialEndMessage();

            // The message payload alone decides visibility: true hides the notice and false shows
            // it, whatever the trial date. It does not change SubscriptionPage's static flags, so
            // the picture gate is unaffected.
            MessagingCenter.Subscribe<App, bool>(this, "SubscriptionStatusUpdated", (sender, isSubscribed) =>
            {
                FreeTrialEndedLabel.IsVisible = !isSubscribed;
            });
        }
        private void setLanguageUponLoad()
        {
            string currentLanguage = TranslationManager.currentLang;
            // A value that matches no case, including null, leaves the XAML default texts in place
            // and saves nothing.
            switch (currentLanguage)
            {
                // The language handlers ignore sender and args, so null is passed. Each call also
                // writes and saves the same language back to application properties.
                case "English": SelectBritishLanguage(null, null);
                    break;
                case "Latvian": SelectLatvianLanguage(null, null);
                    break;
                case "Spanish": SelectSpanishLanguage(null, null);
                    break;
                case "Russian": SelectRussianLanguage(null, null);
                    break;
            }
        }
        private void setFreeTrialEndMessage()
        {
            // The cast throws if the "FreeTrialEndDate" property is missing or holds a
            // non-DateTime, so that key must be stored before this page is constructed. Both sides
            // are compared in local time, in which App stores the end date.
            if (DateTime.Now > (DateTime)Application.Current.Properties["FreeTrialEndDate"])
            {
                // Only this method sets the static flag to true, and it never resets it to false.
                // The check in TakePicture and SelectPicture therefore relies on this page having
                // been constructed.
                SubscriptionPage.freeTrialExpired = true;
                FreeTrialEndedLabel.IsVisible = true;
            }
            else
            {
                FreeTrialEndedLabel.IsVisible = false;
            }
        }

        private async void TakePicture(System.Object sender, EventArgs e)
        {
            // Navigation is allowed while the trial is running or once the user is subscribed. For
            // example, freeTrialExpired true with userHasSubscription false falls through to the
            // alert.
            if (!SubscriptionPage.freeTrialExpired || SubscriptionPage.userHasSubscription)
            {
                takePicture = true;
                await Shell.Current.GoToAsync("FishSpeciesPage");
            }
            else
            {
                // The alert is not awaited. It shows whatever translated text FreeTrialEndedLabel
                // currently holds.
                DisplayAlert("", FreeTrialEndedLabel.Text, "OK");
            }
        }

        private async void SelectPicture(System.Object sender, EventArgs e)
        {
            if (!SubscriptionPage.freeTrialExpired || SubscriptionPage.userHasSubscription)
            {
                takePicture = false;
                // Passes animate true explicitly; TakePicture uses the default overload.
                await Shell.Current.GoToAsync("FishSpeciesPage", true);
            }
            else
            {
                DisplayAlert("", FreeTrialEndedLabel.Text, "OK");
            }
        }


        private async void SelectShop(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("ShopPage");
        }

        private async void ReadTips(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("TipsPage");
        }

        private async void GoToAboutPage(System.Object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("AboutPage");
        }

        private async void OnSubscriptionClicked(System.Object sender, EventArgs e)
        {
            // Pushes onto the page's Navigation stack instead of going to a Shell route as the
            // other handlers do.
            await Navigation.PushAsync(new SubscriptionPage());
        }


        private async void SelectBritishLanguage(System.Object sender, EventArgs e)
        {
            // All eleven labels are filled before currentLang changes, so the page text matches
            // the saved language once the handler finishes.
            TakePictureLabel.Text = TranslationManager.English["TakePictureLabel"];
            TakePictureDescriptionLabel.Text = TranslationManager.English["TakePictureDescriptionLabel"];
            SelectPictureLabel.Text = TranslationManager.English["SelectPictureLabel"];
            SelectPictureDescriptionLabel.Text = TranslationManager.English["SelectPictureDescriptionLabel"];
            TipsLabel.Text = TranslationManager.English["TipsLabel"];
            TipsDescriptionLabel.Text = TranslationManager.English["TipsDescriptionLabel"];
            AboutLabel.Text = TranslationManager.English["AboutLabel"];
            AboutDescriptionLabel.Text = TranslationManager.English["AboutDescriptionLabel"];
            SubscriptionButtonLabel.Text = TranslationManager.English["SubscriptionButtonLabel"];
            FreeTrialEndedLabel.Text = TranslationManager.English["FreeTrialEndedLabel"];
            ShopLabel.Text = TranslationManager.English["ShopLabel"];
            TranslationManager.currentLang = "English";
            // The choice is stored under the "currentLang" key and written to disk by
            // SavePropertiesAsync. Because the method is async void, callers such as
            // setLanguageUponLoad continue without waiting for the save.
            Application.Current.Properties["currentLang"] = TranslationManager.currentLang;
            await Application.Current.SavePropertiesAsync();
        }
        private async void SelectLatvianLanguage(System.Object sender, EventArgs e)
        {
            // Same sequence as SelectBritishLanguage, reading the Latvian table and saving
            // "Latvian".
            TakePictureLabel.Text = TranslationManager.Latvian["TakePictureLabel"];
            TakePictureDescriptionLabel.Text = TranslationManager.Latvian["TakePictureDescriptionLabel"];
            SelectPictureLabel.Text = TranslationManager.Latvian["SelectPictureLabel"];
            SelectPictureDescriptionLabel.Text = TranslationManager.Latvian["SelectPictureDescriptionLabel"];
            TipsLabel.Text = TranslationManager.Latvian["TipsLabel"];
            TipsDescriptionLabel.Text = TranslationManager.Latvian["TipsDescriptionLabel"];
            AboutLabel.Text = TranslationManager.Latvian["AboutLabel"];
            AboutDescriptionLabel.Text = TranslationManager.Latvian["AboutDescriptionLabel"];
            SubscriptionButtonLabel.Text = TranslationManager.Latvian["SubscriptionButtonLabel"];
            FreeTrialEndedLabel.Text = TranslationManager.Latvian["FreeTrialEndedLabel"];

            ShopLabel.Text = TranslationManager.Latvian["ShopLabel"];
            TranslationManager.currentLang = "Latvian";
            Application.Current.Properties["currentLang"] = TranslationManager.currentLang;
            await Application.Current.SavePropertiesAsync();
        }
        private async void SelectSpanishLanguage(System.Object sender, EventArgs e)
        {
            // Same sequence as SelectBritishLanguage, reading the Spanish table and saving
            // "Spanish".
            TakePictureLabel.Text = TranslationManager.Spanish["TakePictureLabel"];
            TakePictureDescriptionLabel.Text = TranslationManager.Spanish["TakePictureDescriptionLabel"];
            SelectPictureLabel.Text = TranslationManager.Spanish["SelectPictureLabel"];
            SelectPictureDescriptionLabel.Text = TranslationManager.Spanish["SelectPictureDescriptionLabel"];
            TipsLabel.Text = TranslationManager.Spanish["TipsLabel"];
            TipsDescriptionLabel.Text = TranslationManager.Spanish["TipsDescriptionLabel"];
            AboutLabel.Text = TranslationManager.Spanish["AboutLabel"];
            AboutDescriptionLabel.Text = TranslationManager.Spanish["AboutDescriptionLabel"];
            SubscriptionButtonLabel.Text = TranslationManager.Spanish["SubscriptionButtonLabel"];
            FreeTrialEndedLabel.Text = TranslationManager.Spanish["FreeTrialEndedLabel"];
            ShopLabel.Text = TranslationManager.Spanish["ShopLabel"];
            TranslationManager.currentLang = "Spanish";
            Application.Current.Properties["currentLang"] = TranslationManager.currentLang;
            await Application.Current.SavePropertiesAsync();
        }
        private async void SelectRussianLanguage(System.Object sender, EventArgs e)
        {
            // Same sequence as SelectBritishLanguage, reading the Russian table and saving
            // "Russian".
            TakePictureLabel.Text = TranslationManager.Russian["TakePictureLabel"];
            TakePictureDescriptionLabel.Text = TranslationManager.Russian["TakePictureDescriptionLabel"];
            SelectPictureLabel.Text = TranslationManager.Russian["SelectPictureLabel"];
            SelectPictureDescriptionLabel.Text = TranslationManager.Russian["SelectPictureDescriptionLabel"];
            TipsLabel.Text = TranslationManager.Russian["TipsLabel"];
            TipsDescriptionLabel.Text = TranslationManager.Russian["TipsDescriptionLabel"];
            AboutLabel.Text = TranslationManager.Russian["AboutLabel"];
            AboutDescriptionLabel.Text = TranslationManager.Russian["AboutDescriptionLabel"];
            SubscriptionButtonLabel.Text = TranslationManager.Russian["SubscriptionButtonLabel"];
            FreeTrialEndedLabel.Text = TranslationManager.Russian["FreeTrialEndedLabel"];
            ShopLabel.Text = TranslationManager.Russian["ShopLabel"];
            TranslationManager.currentLang = "Russian";
            Application.Current.Properties["currentLang"] = TranslationManager.currentLang;
            await Application.Current.SavePropertiesAsync();
        }
    }
}
