/*
 * Fetches shop items for the current translation language from the FishShop server and lists them
 * on the page. Each item is rebuilt with an image taken from the server's photo endpoint, keyed by
 * its URL-encoded title, and added to a bound observable collection. Tapping an item's frame opens
 * its URL outside the app. Failed responses and exceptions during the fetch show the same alert.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using FishSpecies.Translations;
using System.Net;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace FishSpecies.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShopPage : ContentPage
    {
        public ObservableCollection<ShopItem> ShopItems { get; set; }
        /// <summary>
        /// One static client is shared by every ShopPage instance.
        /// </summary>
        static readonly HttpClient client = new HttpClient();
        public ShopPage()
        {
            InitializeComponent();
            ShopItems = new ObservableCollection<ShopItem>();
            // The page is its own binding source, so the XAML can bind to ShopItems.
            BindingContext = this;
            // Not awaited, so the constructor returns before any items arrive. Items then show up
            // one by one as the collection raises change events.
            populateShopItems();
        }
        private async Task populateShopItems()
        {
            string language = WebUtility.UrlEncode(TranslationManager.currentLang);
            HttpResponseMessage response;
            string escapedTitle="";
            try
            {
                response = await client.GetAsync(Config.Servers.FishShop + "/Shop/GetFishShopItems?language=" + language);
                if (!response.IsSuccessStatusCode)
                {
                    await DisplayAlert("Error", "API Error", "OK");
                    return;
                }
                var contents = await response.Content.ReadAsStringAsync();

                var shopItems = JsonConvert.DeserializeObject<List<ShopItem>>(contents);
                foreach (var shopItem in shopItems)
                {
                    // Encoding keeps spaces and symbols from breaking the query; "Fly & Reel"
                    // becomes "Fly+%26+Reel".
                    escapedTitle = WebUtility.UrlEncode(shopItem.Title);
                    ShopItems.Add(new ShopItem
                    {
                        ImageSource = ImageSource.FromUri(new Uri(Config.Servers.FishShop + "/Shop/GetFishShopPhoto?shopName=" + escapedTitle)),
                        Title = shopItem.Title,
                        Description = shopItem.Description,
                        URL= shopItem.URL
                    }) ;
                }
            } catch (Exception){ await DisplayAlert("Error", "API Error", "OK"); }
        }
        private async void OnSelectedShopButtonClicked(object sender, EventArgs e)
        {
            // Returns early unless the sender is a Frame bound to a ShopItem.
            ShopItem item = (sender as Frame)?.BindingContext as ShopItem;
            if (item == null) return;
            await Launcher.OpenAsync(new Uri(item.URL));
        }

    }
    public class ShopItem
    {
        public ImageSource ImageSource { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string URL { get; set; }
    }
}
