namespace ArtControlLibrary.DisplayComponent.DXView
{
    // <summary>
    // Enumerado que expresa cada uno de los posibles movimientos del ratón
    // incluido el movimiento orbital.
    // </summary>
    public enum MovingDirection
    {
        /// <summary>
        /// Members are implicitly numbered from 0, so reordering them changes their stored values.
        /// </summary>
        FORWARDS,
        BACKWARDS,
        SLIDELEFT,
        SLIDERIGHT,
        SLIDEUP,
        SLIDEDOWN,
        ORBITLEFT,
        ORBITRIGHT,
        ORBITUP,
        ORBITDOWN
    }
    
}
