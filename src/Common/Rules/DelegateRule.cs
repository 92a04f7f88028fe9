using System;

namespace Ixdalin.AMCIPConfig.Contracts.Common.Rules
{
    /// <summary>
    ///     Represents a rule based on a lamda expression.
    /// </summary>
    /// <typeparam name="T">
    ///     Type of the class which uses the <see cref="Rule{T}" />
    ///     object. This is the same type as used in <see cref="NotifyDataErrorInfo{T}" />
    ///     .
    /// </typeparam>
    public sealed class DelegateRule<T>: Rule<T> where T : NotifyDataErrorInfo<T>
    {
        /// <summary>
        ///     The rule expression which is invoked on validation.
        /// </summary>
        private readonly Func<T, bool> _rule;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DelegateRule{T}" /> class.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="error">The user defined validation error.</param>
        /// <param name="rule">The rule.</param>
        /// <exception cref="ArgumentNullException">
        ///     propertyName
        ///     or
        ///     rule
        ///     or
        ///     error
        /// </exception>
        public DelegateRule(
            string propertyName,
            object error,
            Func<T, bool> rule) : base(propertyName)
        {
            // The delegate is checked before the error, so when both are null the exception names
            // rule.
            _rule = rule ?? throw new ArgumentNullException(nameof(rule));
            // The error is fixed at construction, unlike the async rule, whose error comes from
            // each evaluation.
            this.Error = error ?? throw new ArgumentNullException(nameof(error));
        }

        #region Overrides of Rule<T>

        /// <summary>
        ///     Gets the user defined validation error.
        /// </summary>
        /// <value>The user defined validation error (can be anything).</value>
        public override object Error { get; }

        /// <summary>
        ///     Applies (evaluates) the rule.
        /// </summary>
        /// <param name="obj">The object which includes the rule</param>
        /// <returns> true if the rule is fullfilled (ok), otherwise false </returns>
        public override bool Apply(T obj)
        {
            // True means the rule is satisfied; false makes the collection report Error for this
            // property.
            return _rule.Invoke(obj);
        }

        #endregion
    }
}
