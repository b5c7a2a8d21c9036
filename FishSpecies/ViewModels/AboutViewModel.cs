/*
 * View model for the about screen, exposing a get-only OpenWebCommand for binding.
 */
using System.Windows.Input;
using FishSpecies.Translations;
using Xamarin.Forms;

namespace FishSpecies.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        public AboutViewModel()
        {
        }

        public ICommand OpenWebCommand { get; }
    }
}
