namespace Ixdalin.AMCIPConfig.Contracts.Services
{
    /// <summary>
    ///     Represents the clipboard service which interfaces with the clipboard.
    /// </summary>
    public interface IClipboardService
    {
        /// <summary>
        ///     Gets or sets the text on the clipboard.
        /// </summary>
        /// <value>The text on the clipboard.</value>
        string Text { get; set; }
    }
}
