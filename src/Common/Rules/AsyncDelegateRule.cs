using System;
using System.Threading.Tasks;

namespace Ixdalin.AMCIPConfig.Contracts.Common.Rules
{
    /// <summary>
    ///     Represents a rule based on a asynchronous lamda expression.
    /// </summary>
    public sealed class AsyncDelegateRule<T>: Rule<T> where T : NotifyDataErrorInfo<T>
    {
        /// <summary>
        ///     The rule expression which is invoked on validation.
        /// </summary>
        private readonly Func<T, Task<string>> _rule;

        /// <summary>
        ///     The user defined validation error (can be anything).
        /// </summary>
        private object _error;

        /// <summary>
        ///     Initializes a new instance of the <see cref="AsyncDelegateRule{T}" /> class.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="rule">The rule.</param>
        /// <exception cref="ArgumentNullException">propertyName</exception>
        public AsyncDelegateRule(
            string propertyName,
            Func<T, Task<string>> rule) : base(propertyName)
        {
            // Only the delegate is checked here; the property name is checked by the base
            // constructor.
            _rule = rule ?? throw new ArgumentNullException(nameof(rule));
        }

        /// <summary>
        ///     Gets the user defined validation error.
        /// </summary>
        /// <value>The user defined validation error (can be anything).</value>
        public override object Error => _error;

        /// <summary>
        ///     Applies (evaluates) the rule.
        /// </summary>
        /// <param name="obj">The object which includes the rule</param>
        /// <returns> true if the rule is fullfilled (ok), otherwise false </returns>
        public override bool Apply(T obj)
        {
            // Runs the rule on the thread pool, so its awaits don't resume on the calling (UI)
            // thread that is blocked here until the task finishes; the resulting string becomes the
            // error, and null means the rule passed.
            _error = Task.Run(() => _rule.Invoke(obj)).GetAwaiter().GetResult();

            // An empty string is not null, so it still counts as a failure.
            return _error == null;
        }
    }
}
