/*
 * Pairs a list of regexes with an action that writes match results into a target object. Apply
 * tries the expressions in list order, and within each expression its regexes in order. It runs
 * the action of the first regex that matches and stops, so earlier entries take priority.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Lanravia.UserAgent
{
    /// <summary>
    /// MatchExpression
    /// </summary>
    public class MatchExpression
    {
        /// <summary>
        /// Regexes
        /// </summary>
        public List<Regex> Regexes { get; set; }
        /// <summary>
        /// Action
        /// </summary>
        public Action<Match, object> Action { get; set; }

        /// <summary>
        /// 按顺序匹配 userAgent，第一个命中的表达式把结果写入 target
        /// </summary>
        public static void Apply(IList<MatchExpression> matchs, string userAgent, object target)
        {
            // A null, empty or whitespace-only user agent leaves the target untouched.
            if (string.IsNullOrWhiteSpace(userAgent))
                return;
            foreach (var exp in matchs)
            {
                foreach (var regex in exp.Regexes)
                {
                    Match m = regex.Match(userAgent);
                    if (m.Success)
                    {
                        exp.Action(m, target);
                        // At most one action runs per call; later expressions are not tried after
                        // a hit.
                        return;
                    }
                }
            }
        }
    }
}
