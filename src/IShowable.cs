namespace Ixdalin.AMCIPConfig.Contracts {
    /// <summary>
    ///     Represents an object which can be shown.
    /// </summary>
    public interface IShowable {
        /// <summary>
        ///     Shows a modal window and returns only when the newly opened window is closed.
        /// </summary>
        /// <returns>
        ///     A nullable Boolean value that specifies whether the activity was accepted
        ///     (true) or canceled (false). The return value is the value of the
        ///     DialogResult property before a window closes.
        /// </returns>
        bool? ShowDialog();
    }
}
