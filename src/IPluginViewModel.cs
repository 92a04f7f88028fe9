using System.Threading.Tasks;

namespace Ixdalin.AMCIPConfig.Contracts
{
    /// <summary>
    ///     Represents a plugin view model (the view model which is represented in the
    ///     a plugin window).
    /// </summary>
    public interface IPluginViewModel
    {
        /// <summary>
        ///     Initialize the view model instance. Call this method after instantiate a
        ///     new view model. This method is dedicated especially to async
        ///     initialization. Create the view model within the constructor of the
        ///     implementing class and store the passed arguments for further usage
        ///     during async initialization. Do not call <see
        ///     cref="NotifyDataErrorInfo.RaisePropertyChanged(string)" /> within this
        ///     method because it is likely that <see
        ///     cref="INotifyPropertyChanged.PropertyChanged" /> has no subscriber during
        ///     initialization.
        /// </summary>
        /// <param name="context">
        ///     The contextual information (all selected devices).
        /// </param>
        Task InitializeAsync(PluginViewModelContext context);
    }
}
