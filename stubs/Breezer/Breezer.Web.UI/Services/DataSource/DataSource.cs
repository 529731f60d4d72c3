// Stand-in for Breezer.Web.UI (not served here): observable data sources behind lists, display pages and graphs.
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Breezer.Web.UI.Services.DataSource;

public interface IDataSource
{
    bool IsLoading { get; }

    Task Refresh();
}

/// <summary>Base of every data source: raises PropertyChanged (with the property's name) whenever its state changes.</summary>
public abstract class DataSource : IDataSource, INotifyPropertyChanged
{
    private bool _isLoading;
    private bool _initialised;

    public event PropertyChangedEventHandler PropertyChanged;

    public bool IsLoading
    {
        get => _isLoading;
        protected set { _isLoading = value; NotifyChanged(); }
    }

    /// <summary>True once the first load has finished.</summary>
    public bool Initialised
    {
        get => _initialised;
        protected set { _initialised = value; NotifyChanged(); }
    }

    /// <summary>The message of the last failed load (e.g. the server's refusal); null after a good one.</summary>
    public string LoadError { get; protected set; }

    public virtual Task Refresh() => Task.CompletedTask;

    protected void NotifyChanged([CallerMemberName] string propertyName = null) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
