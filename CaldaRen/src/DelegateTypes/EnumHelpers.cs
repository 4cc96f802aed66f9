/*
 * Generic delegate shapes: a parameterless producer of T, plus one- and two-argument mapping
 * functions.
 */
using System.Linq.Expressions;

namespace CaldaRen.DelegateTypes {
    public delegate T Generator<T>();
    public delegate object OneToOne(object value);
    public delegate B OneToOne<A, B>(A value);
    public delegate C TwoToOne<A, B, C>(A value1, B value2);
}
