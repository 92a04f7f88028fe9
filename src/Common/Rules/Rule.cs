using System;

namespace Ixdalin.AMCIPConfig.Contracts.Common.Rules
{
    /// <summary>
    ///     A rule which is loosely coupled with a <see cref="NotifyDataErrorInfo{T}"/>
    ///     object.
    /// </summary>
    /// <typeparam name="T">
    ///     Type of the class which uses the <see cref="Rule{T}" />
    ///     different validation rules.
    /// </typeparam>
    public abstract class Rule<T> where T : NotifyDataErrorInfo<T>
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="Rule{T}" /> class with the
        ///     specified property name and rule expression.
        /// </summary>
        /// <param name="propertyName"> Name of the property. </param>
        protected Rule(string propertyName)
        {
            // An empty name is rejected too, because an empty name passed to RuleCollection.Apply
            // means all rules.
            if(string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException(nameof(propertyName));
            }

            // Compared with case counted against the names raised by property changes, so it must
            // match the property name exactly.
            this.PropertyName = propertyName;
        }

        /// <summary>
        ///     Gets the name of the property which is validated by this rule.
        /// </summary>
        /// <value> The name of the property. </value>
        public string PropertyName { get; }

        /// <summary>
        ///     Gets the user defined validation error.
        /// </summary>
        /// <value>The user defined validation error (can be anything).</value>
        public abstract object Error { get; }

        /// <summary>
        ///     Applies (evaluates) the rule.
        /// </summary>
        /// <param name="obj">The object which includes the rule</param>
        /// <returns> true if the rule is fullfilled (ok), otherwise false </returns>
        public abstract bool Apply(T obj);
    }
}
