/*
 * Delegate type for any function mapping one Vector3 to another.
 */
using Microsoft.DirectX;

namespace ArtControlLibrary.DisplayComponent.VertexHandlers
{
    public delegate Vector3 ProjectionTransformation(Vector3 value);
}
