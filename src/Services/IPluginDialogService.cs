using System.Threading.Tasks;

namespace Ixdalin.AMCIPConfig.Contracts.Services {
    /// <summary>
    ///     Service which shows default information dialogs.
    /// </summary>
    public interface IPluginDialogService {
        /// <summary>
        ///     Shows a message box as an modal dialog box.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="severity">The severity.</param>
        Task ShowMessageBoxAsync(string message, string caption, MessageSeverity severity = MessageSeverity.Error);

        /// <summary>
        ///     Opens the log folder.
        /// </summary>
        /// <remarks>
        ///     This is an UI specific helper method to allow the user to instantly search
        ///     for local log files via OS.
        /// </remarks>
        Task OpenLogFolderAsync();

        /// <summary>
        ///     Shows the open file dialog asynchronous.
        /// </summary>
        /// <param name="title">The title bar text of the dialog.</param>
        /// <param name="initialDirectory">The initial directory which is shown.</param>
        /// <param name="filter">The filter pattern (usually file extensions).</param>
        /// <returns>The selected file path.</returns>
        Task<string> ShowOpenFileDialogAsync(string title, string initialDirectory = null, string filter = null);

        /// <summary>
        ///     Shows the save file dialog asynchronous.
        /// </summary>
        /// <param name="title">The title bar text of the dialog.</param>
        /// <param name="initialDirectory">The initial directory which is shown.</param>
        /// <param name="filter">The filter pattern (usually file extensions).</param>
        /// <returns>The selected file path.</returns>
        Task<string> ShowSaveFileDialogAsync(string title, string initialDirectory = null, string filter = null);

        /// <summary>
        ///     Gets a flag value indicating if a open file dialog is shown or not.
        /// </summary>
        bool IsOpenFileDialogShown { get; }

        /// <summary>
        ///     Gets a flag value indicating if a save file dialog is shown or not.
        /// </summary>
        bool IsSaveFileDialogShown { get; }
    }
}
