using System.Diagnostics;

namespace ArtGeometry
{
  /// <summary>
  /// A pair of values
  /// </summary>
public partial class Pair<T1, T2>
{
  #region Constructors

  /// <summary>
  /// Initialises a pair before the values are available
  /// </summary>
  public Pair()
  {
  }

  #endregion

  #region Accessors

  /// <summary>
  /// Both values keep their type defaults until they are set. The DebuggerStepThrough attributes
  /// make the debugger skip over these trivial accessors.
  /// </summary>
  private T1 _value1;

  /// <summary>
  /// The first value
  /// </summary>
  public T1 Value1
  {
    [DebuggerStepThrough]
    get { return _value1; }
    [DebuggerStepThrough]
    set { _value1 = value; }
  }

  private T2 _value2;

  /// <summary>
  /// The second value
  /// </summary>
  public T2 Value2
  {
    [DebuggerStepThrough]
    get { return _value2; }
    [DebuggerStepThrough]
    set { _value2 = value; }
  }

  #endregion
}
}
