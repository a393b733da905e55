using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace WpfSplineInterpolationCS
{
    // Base class for RationalBezierPoint: each property set through SetProperty tells the views
    // bound to the ObservableCollection that the point has changed.
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged on every call, even for an equal value; propertyName defaults to
        /// the calling property.
        /// </summary>
        protected void SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // Assigned first so handlers read the new value.
            storage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
