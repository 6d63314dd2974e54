using System;
using System.Collections;

namespace TelbeLix
{
    /// <summary>
    /// A named set of bit mask rules keyed by rule name, so each name appears at most once.
    /// </summary>
    class TagFilter
    {
        private readonly string filterName;
        private Hashtable ruleList = new Hashtable();
        /// <summary>
        /// Constructor to initialize a new Tag Filter object.
        /// </summary>
        /// <param name="filterName">Name of the Filter.</param>
        public TagFilter(string filterName)
        {
            this.filterName = filterName;
        }

        /// <summary>
        /// Properties that Specify Filters
        /// </summary>
        public string FilterName
        {
            get { return filterName; }
        }

        /// <summary>
        /// Registers a new BitMask Filter. It throws exception if another BitMask Rule with same name is registered.
        /// </summary>
        /// <param name="rule">BitMask rule to add</param>
        public void AddBitMaskRule(BitMaskRule rule)
        {
            // A duplicate name raises ApiException instead of replacing the existing rule. A rule
            // with a null name makes the Hashtable throw ArgumentNullException.
            if (!ruleList.ContainsKey(rule.RuleName))
                ruleList.Add(rule.RuleName, rule);
            else
                throw new ApiException("Bit mask rule '" + rule.RuleName +"' already exists");
        }

        /// <summary>
        /// Deletes the registered BitMask Rule. It throws exception if the specified rule name is not registered.
        /// </summary>
        /// <param name="ruleName">Name of the rule to delete.</param>
        public void DeleteBitMaskRule(String ruleName)
        {
            // Deleting a name that is not registered raises ApiException, unlike
            // DeleteAllBitMaskRules which never fails.
            if(ruleList.ContainsKey(ruleName))
                ruleList.Remove(ruleName);
            else
                throw new ApiException("Bit mask rule '" + ruleName + "' not found");
        }

        /// <summary>
        /// Deletes all registered BitMask Rules.
        /// </summary>
        public void DeleteAllBitMaskRules()
        {
            ruleList.Clear();
        }


        /// <summary>
        /// Method to retrieve all associated rules
        /// </summary>
        public ICollection GetAllAssociatedRules()
        {
           // Returns the live value collection of the table, so later adds or deletes show through
           // it.
           return ruleList.Values;
        }

        /// <summary>
        /// Method to check if any bit mask rule exists with the specified name
        /// </summary>
        /// <returns>true/false</returns>
        public bool ContainsBitMaskRule(string ruleName)
        {
            return ruleList.ContainsKey(ruleName);
        }
    }
}
