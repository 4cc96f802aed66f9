using System;

namespace ArtControlLibrary.DisplayComponent.DXView
{
    // <summary>
    // Enum para diferenciar la manera en la que la cámara se orienta
    // en el mundo.
    // </summary>
    public enum OrientationEnum
    {
        /// <summary>
        /// Selects which camera rotation axis an orientation change applies to.
        /// </summary>
        PITCH, ROLL, YAW
    }
}
