/*
 * One-method interface: implementers return their output from getDXF as a single string.
 */
using System;
using System.Runtime.CompilerServices;
namespace ArtManagedLibrary.OldDXF
{
    [CLSCompliant(false)]
    public interface DXFOutputType
    {
        string getDXF();
    }
}
