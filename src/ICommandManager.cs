namespace Ixdalin.AMCIPConfig.Contracts
{
    /// <summary>
    ///     Helper class to support the usage of the <see
    ///     cref="CommandManager.InvalidateRequerySuggested" /> method.
    /// </summary>
    /// <remarks>
    ///     Why do we need this class or rather the interface?  Well, you can broadcast
    ///     new command state only if you have a active main Dispatcher thread (it is
    ///     actually the Dispatcher thread that CommandManager observes for command state
    ///     query events).  This means that calling the raising and disposing methods
    ///     from just any thread is not good enough.  For example xUnit tests run on .NET
    ///     Thread Pool threads which hardly have a Dispatcher... Therefore I use this
    ///     helper class to enable mocking the CommandManager functionality.
    /// </remarks>
    public interface ICommandManager
    {
        /// <summary>
        ///     Raises the can execute changed.
        /// </summary>
        void RaiseCanExecuteChanged();
    }
}
