using FishSpecies.Translations;
using FishSpecies.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FishSpecies.Views
{
    /// <summary>
    /// Class used to show the tips page for the app.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TipsPage : ContentPage
    {
        /// <summary>
        /// Constructor. Configures the binding context and the view based on the user's selected language.
        /// </summary>
        public TipsPage()
        {
            // InitializeComponent must run first, since it creates the named labels that the
            // language switch writes to.
            InitializeComponent();
            BindingContext = new TipsViewModel();
            switchToUserSelectedLanguage();
        }

        /// <summary>
        /// Method used to switch to the user's selected language.
        /// </summary>
        private void switchToUserSelectedLanguage()
        {
            // Read once per page construction, so a language change shows only on a newly created
            // page.
            var translationForSelectedLanguage = TranslationManager.getUserSelectedLanguageDictionary();

            // Each key must exist in the returned dictionary; a missing key makes the indexer
            // throw and the page fails to construct. These assignments replace the English text
            // set in the XAML.
            FlashLightTipsLabel.Text = translationForSelectedLanguage["FlashLightTipsLabel"];
            FlashLightTipsDescription.Text = translationForSelectedLanguage["FlashLightTipsDescription"];
            SmallFishTipsLabel.Text = translationForSelectedLanguage["SmallFishTipsLabel"];
            SmallFishDescription.Text = translationForSelectedLanguage["SmallFishDescription"];
            SubjectTipsLabel.Text = translationForSelectedLanguage["SubjectTipsLabel"];
            SubjectDescription.Text = translationForSelectedLanguage["SubjectDescription"];
        }
    }
}
