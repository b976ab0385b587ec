// Stand-in for what MvvmLight 5.4.1.1's .NET 4.5 build no longer holds: ViewModelBase.RaisePropertyChanging,
// which older builds had (raising INotifyPropertyChanging.PropertyChanging) and the view models call.
// In the global namespace, this class comes before the package's ViewModelBase that they import.
using System.ComponentModel;

public class ViewModelBase : GalaSoft.MvvmLight.ViewModelBase, INotifyPropertyChanging
{
    public event PropertyChangingEventHandler PropertyChanging;

    protected void RaisePropertyChanging(string propertyName)
    {
        PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
    }
}
