/*
 * Shop screen view model exposing a get-only OpenWebCommand; its constructor does no setup.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace FishSpecies.ViewModels
{
    public class ShopViewModel : BaseViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        public ShopViewModel()
        {
        }

        public ICommand OpenWebCommand { get; }
    }
}
