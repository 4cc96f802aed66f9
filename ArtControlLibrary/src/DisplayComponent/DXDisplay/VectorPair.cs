using Microsoft.DirectX;

namespace ArtControlLibrary.DisplayComponent.DXDisplay
{
    /// <summary>
    /// Mutable fields with no constructor, so every coordinate starts at zero.
    /// </summary>
    public class VectorPair
    {
        public float xnear;	    // Near plane x-coord
        public float ynear;	    // Near plane y-coord
        public float znear;	    // Near plane z-coord
        public float xfar;	    // Far plane x-coord
        public float yfar;	    // Far plane y-coord
        public float zfar;	    // Far plane z-coord
        public float xreal;		// Real-world x-coord
        public float yreal;     // Real-world y-coord
        public float zreal;     // Real-world z-coord
    }
}
