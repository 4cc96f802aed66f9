using System.Collections.Generic;

namespace QuataTia {
    /// <summary>
    /// Container for nesting templates. The map holds the current
    /// strategy and the named template strategies.
    /// </summary>
    public class NestingStrategyMap {
        private SearchStrategy current;
        private IDictionary<string, SearchStrategy> templates = new Dictionary<string, SearchStrategy>();
        public NestingStrategyMap() { }

        public SearchStrategy CurrentStrategy { get { return current; } set { current = value; } }

        /// <summary>
        /// The setter stores the given dictionary itself, so the caller's later changes to it show
        /// through here.
        /// </summary>
        public IDictionary<string, SearchStrategy> Strategies { get { return templates; } set { templates = value; } }
    }
}
