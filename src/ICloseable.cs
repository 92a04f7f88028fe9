using System;

namespace Ixdalin.AMCIPConfig.Contracts
{
    /// <summary>
    ///     Represents an object which can be closed.
    /// </summary>
    public interface ICloseable
    {
        /// <summary>
        ///     Occurs when the object is closed.
        /// </summary>
        event EventHandler Closed;

        /// <summary>
        ///     Closes this instance.
        /// </summary>
        void Close();
    }
}
