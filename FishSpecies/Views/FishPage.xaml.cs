using FishSpecies.Translations;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FishSpecies.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FishPage : ContentPage
    {
        private static readonly HttpClient client = new HttpClient();
        public FishPage() //Fish Page opens
        {
            InitializeComponent();
            
            setFishDescription();//Fish description is set with ability to return to the parent fish species page.
        }
        public async void setFishDescription()//Fish page description is changed according to the fish user has picked.
        {
            
            try
            {
                // Both values are URL-encoded so spaces or symbols in the name or language code
                // cannot break the query string.
                string SpeciesName = WebUtility.UrlEncode(FishSpeciesPage.userSelectedFish);
                string userLang = WebUtility.UrlEncode(TranslationManager.currentLang);

                string url = Config.Servers.FishApi + "/Fish/FindFishSpeciesDataByName?speciesName=" + SpeciesName + "&language=" + userLang;
                // One HttpClient is shared by all page instances instead of one per request.
                HttpResponseMessage responseFishSpeciesData = await client.GetAsync(url);
                
                if (responseFishSpeciesData.IsSuccessStatusCode)
                {
                    
                    var content = await responseFishSpeciesData.Content.ReadAsStringAsync();
                    // Body is a JSON array of strings: index 0 is the display name, index 1 the
                    // meal text; fewer than two entries throws and the sad face is shown.
                    var deserializeFishSpeciesContent = JsonConvert.DeserializeObject<List<string>>(content);                   
                    // Image URL uses the encoded name and no language, so the photo is the same in
                    // every language.
                    ImageControl.Source = ImageSource.FromUri(new Uri(Config.Servers.FishApi + "/Fish/FindFishImageBySpeciesName?speciesName=" + SpeciesName ));
                    FishTitleLabel.Text = deserializeFishSpeciesContent[0];
                    FishMealsLabel.Text = replaceAsteriskWithBulletPoint(deserializeFishSpeciesContent[1]);
                    
                }
                else
                {
                    setBadApiResponseDescriptionValues();
                }
            }
            catch (Exception) { setBadApiResponseDescriptionValues(); } // A network or parse failure shows the sad face too.
        }

        private void setBadApiResponseDescriptionValues() //Fish page Description is set to default values when the api responds with a non sucessful status code or fails
        {
            FishTitleLabel.Text = ":(";
            FishMealsLabel.Text = "";
        }

        private string replaceAsteriskWithBulletPoint(string text)
        {
            return text.Replace("*", "•");
        }
        protected override bool OnBackButtonPressed()
        {
            // Begin an asynchronous operation, returning true to
            // prevent the modal page from being dismissed.

            Shell.Current.GoToAsync("//MainPage/FishSpeciesPage");
            // Returning true cancels the default back action, so navigation goes only to the
            // species list route.
            return true;
        }
    }
}
