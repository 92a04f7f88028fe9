using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.AMCIPConfig.Contracts.Common.Rules;

namespace Ixdalin.AMCIPConfig.Contracts.Common
{
    /// <summary>
    ///     A collection of <see cref="Rule{T}" /> objects with support to activate only
    ///     some rules by a certain property name.
    /// </summary>
    /// <typeparam name="T">
    ///     Type of the class which uses the <see cref="Rule{T}" />
    ///     objects. This is the same type as used in <see cref="Rule{T}" />.
    /// </typeparam>
    public sealed class RuleCollection<T> : IEnumerable<Rule<T>> where T : NotifyDataErrorInfo<T>
    {
        /// <summary>
        ///     Holds all registered <see cref="Rule{T}" /> rules.
        /// </summary>
        private readonly List<Rule<T>> _rules;

        /// <summary>
        ///     Initializes a new instance of the <see cref="RuleCollection {T}" /> class.
        /// </summary>
        public RuleCollection()
        {
            // Rules keep their order of addition, and Apply yields errors in that order.
            this._rules = new List<Rule<T>>();
        }

        /// <summary>
        ///     Adds the specified <see cref="Rule{T}" /> item.
        /// </summary>
        /// <param name="rule"> The <see cref="Rule{T}" />. </param>
        public void Add(Rule<T> rule)
        {
            // Rejects null so that Apply never meets a missing rule.
            if(rule == null)
            {
                throw new System.ArgumentNullException(nameof(rule));
            }

            this._rules.Add(rule);
        }

        /// <summary>
        ///     Applies the rules.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>Collection of all errors or an empty collection.</returns>
        public IEnumerable<object> Apply(T obj, string propertyName = null)
        {
            // A null or empty name selects every rule; otherwise only rules whose name matches
            // exactly, with case counted, are run.
            foreach(var rule in this._rules.Where(rule
                                                      => string.IsNullOrEmpty(propertyName)
                                                      || Equals(rule.PropertyName, propertyName)))
            {
                // The sequence is lazy, so the rules run only as it is enumerated, and again on
                // each new enumeration.
                if(!rule.Apply(obj))
                {
                    // Error is read right after Apply, which lets rules that set their error while
                    // applying report the current one.
                    yield return rule.Error;
                }
            }
        }

        #region IEnumerable<IRule> Members

        /// <summary>
        ///     Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        ///     A <see cref="T:System.Collections.Generic.IEnumerator`1" /> that
        ///     can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<Rule<T>> GetEnumerator()
        {
            return this._rules.GetEnumerator();
        }

        /// <summary>
        ///     Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        ///     An <see cref="T:System.Collections.IEnumerator" /> object that can be
        ///     used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this._rules.GetEnumerator();
        }

        #endregion
    }
}
