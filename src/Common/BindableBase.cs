using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Ixdalin.AMCIPConfig.Contracts.Common {
    /// <summary>
    ///     Implementation of <see cref="INotifyPropertyChanged" /> to simplify models.
    /// </summary>
    public abstract class BindableBase: INotifyPropertyChanged {
        /// <summary>
        ///     Initializes a new instance of the <see cref="BindableBase" /> class.
        /// </summary>
        protected BindableBase() { }

        /// <summary>
        ///     Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Checks if a property already matches a desired value.  Sets the property and
        ///     notifies listeners only when necessary.
        /// </summary>
        /// <typeparam name="T">Type of the property.</typeparam>
        /// <param name="storage">
        ///     Reference to a property with both getter and setter.
        /// </param>
        /// <param name="value">Desired value for the property.</param>
        /// <param name="propertyName">
        ///     Name of the property used to notify listeners.  This value is optional
        ///     and can be provided automatically when invoked from compilers that
        ///     support CallerMemberName.
        /// </param>
        /// <returns>
        ///     True if the value was changed, false if the existing value matched the
        ///     desired value.
        /// </returns>
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null) {
            // Uses object.Equals, so reference types without their own equality compare by
            // reference and a new but equal-looking instance still raises a change.
            if(object.Equals(storage, value)) {
                return false;
            }

            storage = value;
            // The field is assigned before listeners are told, so handlers reading the property
            // see the new value.
            RaisePropertyChanged(propertyName);

            return true;
        }

        /// <summary>
        ///     Notifies listeners that a property value has changed.
        /// </summary>
        /// <param name="propertyName">
        ///     Name of the property used to notify listeners.  This value is optional
        ///     and can be provided automatically when invoked from compilers
        ///     that support <see cref="CallerMemberNameAttribute" />.
        /// </param>
        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null) {
            // A null name follows the INotifyPropertyChanged convention that all properties may
            // have changed.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
