using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace FishSpecies.ViewModels
{
    /// <summary>
    /// Base of the view models: stores a property's value and notifies bindings of the change.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}
