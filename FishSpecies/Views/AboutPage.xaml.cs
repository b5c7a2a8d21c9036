/*
 * Builds the about page, binds it to a new AboutViewModel, then fills four labels from the user's
 * selected-language dictionary.
 */
using FishSpecies.Translations;
using FishSpecies.ViewModels;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FishSpecies.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            InitializeComponent();
            BindingContext = new AboutViewModel();
            // Runs after InitializeComponent, because the named labels it writes exist only once
            // the XAML has loaded.
            switchToUserSelectedLanguage();
        }


        private void switchToUserSelectedLanguage()
        {
            Dictionary<string, string> translationDictionary = TranslationManager.getUserSelectedLanguageDictionary();

             // The indexer throws KeyNotFoundException if any of these four keys is missing.
             this.WhatLabel.Text = translationDictionary["WhatLabel"];
             this.WhatDescription.Text = translationDictionary["WhatDescription"];
             this.HelpLabel.Text = translationDictionary["HelpLabel"];
             this.HelpDescription.Text = translationDictionary["HelpDescription"];
        }

    }
}
