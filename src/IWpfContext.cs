using System;
using System.Threading.Tasks;

namespace Ixdalin.AMCIPConfig.Contracts
{
    /// <summary>
    ///     Represents the synchronization context of the WPF thread.
    /// </summary>
    public interface IWpfContext
    {
        /// <summary>
        ///     Gets a flag indicating if the current thread has access.
        /// </summary>
        /// <value>true if this instance has access; otherwise, false</value>
        bool HasAccess { get; }

        /// <summary>
        ///     Invoke the specified action synchronously.
        /// </summary>
        /// <param name="action">The action.</param>
        void Invoke(Action action);

        /// <summary>
        ///     Invoke the specified action asynchronously.
        /// </summary>
        /// <param name="action">The action.</param>
        Task InvokeAsync(Action action);
    }
}
