/*
 * Each operator's integer value is the character code of its symbol, and None uses a space.
 */
namespace CaldaRen {
    public enum FilterOperator {
        EqualTo = '=',
        LessThan = '<',
        GreaterThan = '>',
        None = ' '
    }
}
