/*
 * Delegate type for handlers that receive one buffered DirectInput keyboard entry.
 */
using Microsoft.DirectX.DirectInput;

namespace ArtControlLibrary.DisplayComponent.DXKeyboard
{
    public delegate void KeyProcessorEvent(BufferedData key);
}
