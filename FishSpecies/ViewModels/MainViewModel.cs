/*
 * Main page view model; it adds no members beyond its base class.
 */
namespace FishSpecies.ViewModels
{
    public class MainViewModel : BaseViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        public MainViewModel()
        {

        }
    }
}
