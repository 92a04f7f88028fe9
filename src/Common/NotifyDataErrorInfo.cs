using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Ixdalin.AMCIPConfig.Contracts.Common.Rules;

namespace Ixdalin.AMCIPConfig.Contracts.Common
{
    /// <summary>
    ///     Implements <see cref="INotifyDataErrorInfo" /> to enable validation for models
    ///     that support both <see cref="INotifyPropertyChanged" /> and
    ///     <see cref="INotifyDataErrorInfo" />.
    /// </summary>
    /// <typeparam name="T">
    ///     Type of the derived class. The rules will use this type. </typeparam>
    /// <example>
    ///     public class Model : NotifyDataErrorInfo&lt;Model&gt;
    ///     {
    ///     public Model()
    ///     {
    ///     this.Rules.Add(
    ///     new DelegateRule&lt;Model&gt;(nameof(Description), "Description required",
    ///     model =>
    ///     {
    ///     if (string.IsNullOrWhiteSpace(model.Description))
    ///     {
    ///     return false;
    ///     }
    /// //
    ///     return true;
    ///     }));
    ///     }
    /// //
    ///     public string Description
    ///     {
    ///     get { return this._description; }
    ///     set { this.SetProperty(ref this._description, value); }
    ///     }
    ///     }
    /// </example>
    public abstract class NotifyDataErrorInfo<T> : BindableBase, INotifyDataErrorInfo where T : NotifyDataErrorInfo<T>
    {
        /// <summary>
        ///     Hold all validation errors.
        /// </summary>
        private readonly Dictionary<string, List<object>> _errors;

        /// <summary>
        ///     Initializes a new instance of the <see cref="NotifyDataErrorInfo {T}" />
        ///     class.
        /// </summary>
        protected NotifyDataErrorInfo()
        {
            // Holds an entry only for properties that currently fail, so the entry count alone
            // decides HasErrors.
            this._errors = new Dictionary<string, List<object>>();
            this.Rules = new RuleCollection<T>();
        }

        #region INotifyDataErrorInfo Members

        /// <summary>
        ///     Occurs when the validation errors have changed for a property or for the
        ///     entire object.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        ///     Gets a value indicating whether the entity has validation errors.
        /// </summary>
        public virtual bool HasErrors
        {
            // True while any property has at least one failing rule; an entry is removed as soon
            // as its rules all pass.
            get { return this._errors.Count > 0; }
        }

        /// <summary>
        ///     Gets the validation errors for the entire object.
        /// </summary>
        /// <returns>Gets a list with all errors.</returns>
        public IEnumerable GetErrors()
        {
            return GetErrors(null);
        }

        /// <summary>
        ///     Gets the validation errors for a specified property or for the entire object.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>Gets the validation errors for a specified property.</returns>
        public IEnumerable GetErrors(string propertyName)
        {
            if(string.IsNullOrEmpty(propertyName))
            {
                // Builds a new list each call, so callers may keep or change it without touching
                // the stored errors.
                var errorsCollection = new List<object>();
                foreach(var item in this._errors)
                {
                    errorsCollection.AddRange(item.Value);
                }

                return errorsCollection;
            }

            // Get only the error for the given property
            if(!this._errors.ContainsKey(propertyName))
            {
                // A property with no entry yields an empty list rather than null, as binding
                // engines expect.
                return new List<object>();
            }

            // Returns the stored list itself, so it changes under a caller when the rules for this
            // property are applied again.
            return this._errors[propertyName];
        }

        #endregion

        /// <summary>
        ///     Gets the set of validation rules.
        /// </summary>
        /// <value>The validation rules.</value>
        protected RuleCollection<T> Rules { get; }

        /// <summary>
        ///     Notifies listeners that a property value has changed.
        /// </summary>
        /// <param name="propertyName">
        ///     Name of the property used to notify listeners.  This value is
        ///     optional and can be provided automatically when invoked from compilers
        ///     that support <see cref="CallerMemberNameAttribute" />.
        /// </param>
        protected override void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Listeners see the value change before validation runs, and HasErrors is raised last
            // so it reflects the rules just applied.
            base.RaisePropertyChanged(propertyName);

            // if no property name is specified then validate all validation rules
            // otherwise validate only the ones for the given property
            if(string.IsNullOrEmpty(propertyName))
            {
                // A null or empty name re-runs every rule, for example after a whole-object
                // refresh.
                ApplyRules();
            }
            else
            {
                ApplyRules(propertyName);
            }

            // Raised after every property change even if the error state did not change.
            base.RaisePropertyChanged(nameof(this.HasErrors));
        }

        /// <summary>
        ///     Raises the errors changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void RaiseErrorsChanged([CallerMemberName] string propertyName = null)
        {
            // DataErrorsChangedEventArgs needs a specific property here, so an empty name is
            // rejected instead of passed on.
            if(string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException(nameof(propertyName));
            }

            this.ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        /// <summary>
        ///     Applies all validation rules.
        /// </summary>
        private void ApplyRules()
        {
            // validate all rules
            foreach(var propertyName in this.Rules.Select(x => x.PropertyName))
            {
                // A property with several rules appears several times here, so its rules are run
                // again once per rule it has.
                ApplyRules(propertyName);
            }
        }

        /// <summary>
        ///     Apply all validation rules that are related to the given property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void ApplyRules(string propertyName)
        {
            // ToList forces the lazy rule evaluation once, so each rule runs a single time for
            // this pass.
            var errors = this.Rules.Apply((T)this, propertyName).ToList();
            if(errors.Count > 0)
            {
                if(this._errors.ContainsKey(propertyName))
                {
                    // The existing list is cleared and refilled rather than replaced, so a list
                    // already handed out by GetErrors sees the new errors.
                    this._errors[propertyName].Clear();
                }
                else
                {
                    this._errors[propertyName] = new List<object>();
                }

                this._errors[propertyName].AddRange(errors);
                // Raised whenever errors are present, even if they match the previous ones.
                RaiseErrorsChanged(propertyName);
            }
            else
            {
                // remove existing rules if all are ok now
                if(this._errors.ContainsKey(propertyName))
                {
                    this._errors.Remove(propertyName);
                    // Raised only when the property had errors before, so passing properties stay
                    // silent.
                    RaiseErrorsChanged(propertyName);
                }
            }
        }
    }
}
