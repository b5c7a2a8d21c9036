/*
 * View model with one FromCamera flag, false by default, whose setter routes through the base
 * class's SetProperty helper.
 */
namespace FishSpecies.ViewModels
{
    public class FishViewModel : BaseViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        bool _fromCamera;

        public bool FromCamera
        {
            get { return _fromCamera; }
            set { SetProperty(ref _fromCamera, value); }
        }

        public FishViewModel()
        {

        }
    }
}
