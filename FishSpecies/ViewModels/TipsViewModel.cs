/*
 * Tips page view model; it adds nothing to its base class.
 */
using FishSpecies.Translations;
using Xamarin.Forms;
using FishSpecies.Config;



namespace FishSpecies.ViewModels
{
    public class TipsViewModel : BaseViewModel
    {
        public TipsViewModel()
        {
        }
    }
}
