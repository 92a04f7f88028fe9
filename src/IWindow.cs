namespace Ixdalin.AMCIPConfig.Contracts
{
    /// <summary>
    ///     Represents a window.
    /// </summary>
    public interface IWindow: IShowable, ICloseable
    {
        /// <summary>
        ///     Gets or sets the data context of the window.
        /// </summary>
        /// <value> The data context. </value>
        object DataContext { get; set; }
    }
}
