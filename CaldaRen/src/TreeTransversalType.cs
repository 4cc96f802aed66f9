/*
 * Order for enumerating a tree; the route hierarchy sort selects RootLast.
 */
namespace CaldaRen {
    public enum TreeTransversalType {
        RootFirst = 0,
        RootLast = 1
    }
}
