/*
 * Carries one time delta between updates; a new instance starts at zero.
 */
using Microsoft.DirectX.DirectInput;

namespace ArtControlLibrary.DisplayComponent.DXTiming
{
    public class TimerType
    {
        public double m_TimeDelta;     // Time since last update

        public TimerType()
        {
            m_TimeDelta = 0;
        }
    }
}
