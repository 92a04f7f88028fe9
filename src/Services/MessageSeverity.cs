namespace Ixdalin.AMCIPConfig.Contracts.Services {
    /// <summary>
    ///     The severity of the message.
    /// </summary>
    public enum MessageSeverity {
        /// <summary>
        ///     Just an error message.
        /// </summary>
        Error,

        /// <summary>
        ///     A warning message.
        /// </summary>
        Warning,

        /// <summary>
        ///     An info message
        /// </summary>
        Info
    }
}
