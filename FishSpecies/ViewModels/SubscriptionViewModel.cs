/*
 * Subscription page view model with no members of its own beyond the base.
 */
using FishSpecies.Config;
using Xamarin.Forms;

namespace FishSpecies.ViewModels
{
    public class SubscriptionViewModel : BaseViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        public SubscriptionViewModel()
        {

        }
    }
}
