/*
 * Builds the app's Shell and registers five route names, each tied to its page type, so GoToAsync
 * with one of those strings, such as FishPage, creates that page.
 */
using FishSpecies.Views;
using Xamarin.Forms;

namespace FishSpecies
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
            Routing.RegisterRoute("FishSpeciesPage", typeof(FishSpeciesPage));
            Routing.RegisterRoute("FishPage", typeof(FishPage));
            Routing.RegisterRoute("ShopPage", typeof(ShopPage));
            Routing.RegisterRoute("TipsPage", typeof(TipsPage));
            Routing.RegisterRoute("AboutPage", typeof(AboutPage));
        }
    }
}
