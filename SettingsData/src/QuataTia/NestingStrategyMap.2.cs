/*
 * Holds an ordered list of named search strategies plus a separately stored current strategy.
 * Nothing here ties the current strategy to an entry in the list, and duplicate names are allowed.
 */
using System.Collections.Generic;

namespace QuataTia {

    public class NestingStrategyMap {
        private SearchStrategy currentStrategy;
        private IList<KeyValuePair<string, SearchStrategy>> strategies = new List<KeyValuePair<string, SearchStrategy>>();

        public NestingStrategyMap() {
        }

        public SearchStrategy CurrentStrategy {
            get {
                return currentStrategy;
            }
            set {
                currentStrategy = value;
            }
        }

        public IList<KeyValuePair<string, SearchStrategy>> Strategies {
            get {
                return strategies;
            }
            set {
                strategies = value;
            }
        }
    }
}
