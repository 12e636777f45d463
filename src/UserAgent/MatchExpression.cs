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
    }
}
