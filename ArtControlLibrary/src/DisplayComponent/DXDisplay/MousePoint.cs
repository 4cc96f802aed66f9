namespace ArtControlLibrary.DisplayComponent.DXDisplay
{
    /// <summary>
    /// Estructura para almacenar los datos de la posición del ratón en pantalla
    /// </summary>
    public struct MousePoint
    {
        /// <summary>
        /// Screen position of the mouse, stored as floats rather than integer pixels.
        /// </summary>
        public float screenX;
        public float screenY;
    }
}
