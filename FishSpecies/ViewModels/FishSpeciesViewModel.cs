/*
 * View model holding a single FromCamera flag whose setter goes through the base class's
 * SetProperty; the empty constructor leaves it false.
 */
namespace FishSpecies.ViewModels
{
    public class FishSpeciesViewModel : BaseViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        bool _fromCamera;

        public bool FromCamera
        {
            get { return _fromCamera; }
            set { SetProperty(ref _fromCamera, value); }
        }

        public FishSpeciesViewModel()
        {

        }

  
    }
}
