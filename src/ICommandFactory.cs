/*
 * Builds WPF ICommand objects from delegates, so view models can create plain, composite and
 * task-returning commands without depending on a concrete command type.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Ixdalin.AMCIPConfig.Contracts
{
    /// <summary>
    ///     Supports the creation of new <see cref="ICommand" /> objects.
    /// </summary>
    public interface ICommandFactory
    {
        ICommand CreateDelegateCommand(Action<object> command, Predicate<object> canCommand = null);

        /// <summary>
        /// The params array lets callers pass any number of commands to combine into one.
        /// </summary>
        ICommand CreateCompositeCommand(params ICommand[] commands);

        #region Async Commands

        ICommand CreateAsyncCommand(Func<object, Task> command, Func<object, bool> canCommand = null);

        /// <summary>
        /// This overload hands a CancellationToken to the delegate so the running work can observe
        /// cancellation.
        /// </summary>
        ICommand CreateAsyncCommand(Func<object, CancellationToken, Task> command, Func<object, bool> canCommand = null);

        ICommand CreateAsyncCommand<TResult>(Func<object, Task<TResult>> command, Func<object, bool> canCommand = null);

        ICommand CreateAsyncCommand<TResult>(Func<object, CancellationToken, Task<TResult>> command,
                                             Func<object, bool> canCommand = null);

        #endregion
    }
}
