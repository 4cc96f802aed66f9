// Stand-in for Managed DirectX 1.1 Direct3DX (Microsoft.DirectX.Direct3DX.dll): meshes with real geometry and ray tests, sprites and fonts that draw nothing.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Microsoft.DirectX.Direct3D
{
    public class MeshOptions
    {
        public MeshFlags Value;
    }

    /// <summary>A triangle mesh; vertices are position + normal, kept in a vertex buffer.</summary>
    public class Mesh : IDisposable
    {
        private readonly VertexBuffer vertices;
        private readonly int[] indices;
        private readonly Device device;

        private Mesh(CustomVertex.PositionNormal[] verts, int[] faces, MeshFlags options, VertexFormats format, Device device)
        {
            this.device = device;
            vertices = new VertexBuffer(typeof(CustomVertex.PositionNormal), verts.Length, device, Usage.None, format, Pool.Managed);
            vertices.SetData(verts, 0, LockFlags.None);
            indices = faces;
            Options = new MeshOptions();
            Options.Value = options;
            VertexFormat = format;
        }

        public MeshOptions Options { get; private set; }
        public VertexFormats VertexFormat { get; private set; }
        public int NumberVertices { get { return vertices.SizeInBytes / CustomVertex.PositionNormal.StrideSize; } }
        public VertexBuffer VertexBuffer { get { return vertices; } }

        /// <summary>
        /// Always throws, unlike Managed DirectX, where Mesh.FromFile loads the file and returns
        /// its materials and effects.
        /// </summary>
        public static Mesh FromFile(string filename, MeshFlags options, Device device, out ExtendedMaterial[] materials, out EffectInstance[] effects)
        {
            throw new GraphicsException("Mesh files cannot be read by the Direct3D stand-in: " + filename);
        }

        /// <summary>A sphere round the origin (D3DXCreateSphere).</summary>
        public static Mesh Sphere(Device device, float radius, int slices, int stacks)
        {
            List<CustomVertex.PositionNormal> v = new List<CustomVertex.PositionNormal>();
            List<int> f = new List<int>();
            v.Add(new CustomVertex.PositionNormal(new Vector3(0, 0, radius), new Vector3(0, 0, 1)));
            for (int i = 1; i < stacks; i++)
            {
                double phi = Math.PI * i / stacks;
                for (int j = 0; j < slices; j++)
                {
                    double theta = 2 * Math.PI * j / slices;
                    Vector3 n = new Vector3((float)(Math.Sin(phi) * Math.Cos(theta)), (float)(Math.Sin(phi) * Math.Sin(theta)), (float)Math.Cos(phi));
                    v.Add(new CustomVertex.PositionNormal(n * radius, n));
                }
            }
            v.Add(new CustomVertex.PositionNormal(new Vector3(0, 0, -radius), new Vector3(0, 0, -1)));
            int last = v.Count - 1;
            for (int j = 0; j < slices; j++)
            {
                int j1 = (j + 1) % slices;
                f.AddRange(new[] { 0, 1 + j, 1 + j1 });
                for (int i = 0; i < stacks - 2; i++)
                {
                    int a = 1 + i * slices + j, b = 1 + i * slices + j1, c = 1 + (i + 1) * slices + j, d = 1 + (i + 1) * slices + j1;
                    f.AddRange(new[] { a, c, b, b, c, d });
                }
                int ring = 1 + (stacks - 2) * slices;
                f.AddRange(new[] { ring + j, last, ring + j1 });
            }
            return new Mesh(v.ToArray(), f.ToArray(), MeshFlags.Managed, CustomVertex.PositionNormal.Format, device);
        }

        /// <summary>A closed cylinder along Z, centred on the origin (D3DXCreateCylinder).</summary>
        public static Mesh Cylinder(Device device, float radius1, float radius2, float length, int slices, int stacks)
        {
            List<CustomVertex.PositionNormal> v = new List<CustomVertex.PositionNormal>();
            List<int> f = new List<int>();
            for (int i = 0; i <= stacks; i++)
            {
                float t = (float)i / stacks;
                float z = -length / 2 + t * length;
                float r = radius1 + (radius2 - radius1) * t;
                for (int j = 0; j < slices; j++)
                {
                    double theta = 2 * Math.PI * j / slices;
                    Vector3 n = new Vector3((float)Math.Cos(theta), (float)Math.Sin(theta), 0);
                    v.Add(new CustomVertex.PositionNormal(new Vector3(n.X * r, n.Y * r, z), n));
                }
            }
            for (int i = 0; i < stacks; i++)
                for (int j = 0; j < slices; j++)
                {
                    int j1 = (j + 1) % slices;
                    int a = i * slices + j, b = i * slices + j1, c = (i + 1) * slices + j, d = (i + 1) * slices + j1;
                    f.AddRange(new[] { a, b, c, b, d, c });
                }
            int bottom = v.Count;
            v.Add(new CustomVertex.PositionNormal(new Vector3(0, 0, -length / 2), new Vector3(0, 0, -1)));
            int top = v.Count;
            v.Add(new CustomVertex.PositionNormal(new Vector3(0, 0, length / 2), new Vector3(0, 0, 1)));
            for (int j = 0; j < slices; j++)
            {
                int j1 = (j + 1) % slices;
                f.AddRange(new[] { bottom, j1, j });
                f.AddRange(new[] { top, stacks * slices + j, stacks * slices + j1 });
            }
            return new Mesh(v.ToArray(), f.ToArray(), MeshFlags.Managed, CustomVertex.PositionNormal.Format, device);
        }

        /// <summary>
        /// The vertices stay position + normal whatever vertexFormat asks for; only the
        /// VertexFormat property changes, unlike Managed DirectX, where Clone converts the vertices
        /// to the new format.
        /// </summary>
        public Mesh Clone(MeshFlags options, VertexFormats vertexFormat, Device device)
        {
            CustomVertex.PositionNormal[] copy = (CustomVertex.PositionNormal[])vertices.Lock(0, typeof(CustomVertex.PositionNormal), LockFlags.ReadOnly, NumberVertices);
            return new Mesh(copy, (int[])indices.Clone(), options, vertexFormat, device);
        }

        /// <summary>Vertex normals as the mean of the normals of the faces that meet there.</summary>
        public void ComputeNormals()
        {
            CustomVertex.PositionNormal[] v = (CustomVertex.PositionNormal[])vertices.Lock(0, typeof(CustomVertex.PositionNormal), LockFlags.None, NumberVertices);
            Vector3[] sums = new Vector3[v.Length];
            for (int i = 0; i + 2 < indices.Length; i += 3)
            {
                Vector3 n = Vector3.Cross(v[indices[i + 1]].Position - v[indices[i]].Position, v[indices[i + 2]].Position - v[indices[i]].Position);
                for (int k = 0; k < 3; k++)
                    sums[indices[i + k]] += n;
            }
            for (int i = 0; i < v.Length; i++)
            {
                Vector3 n = Vector3.Normalize(sums[i]);
                v[i].Nx = n.X; v[i].Ny = n.Y; v[i].Nz = n.Z;
            }
            vertices.Unlock();
        }

        public Array LockVertexBuffer(Type typeVertex, LockFlags flags, params int[] ranks)
        {
            return vertices.Lock(0, typeVertex, flags, ranks);
        }

        public void UnlockVertexBuffer()
        {
            vertices.Unlock();
        }

        /// <summary>True when the ray from rayPos along rayDir meets a face of the mesh.</summary>
        public bool Intersect(Vector3 rayPos, Vector3 rayDir)
        {
            byte[] bytes = vertices.Bytes;
            int stride = CustomVertex.PositionNormal.StrideSize;
            for (int i = 0; i + 2 < indices.Length; i += 3)
            {
                Vector3 p0 = VertexBytes.PositionAt(bytes, indices[i] * stride);
                Vector3 e1 = VertexBytes.PositionAt(bytes, indices[i + 1] * stride) - p0;
                Vector3 e2 = VertexBytes.PositionAt(bytes, indices[i + 2] * stride) - p0;
                Vector3 p = Vector3.Cross(rayDir, e2);
                float det = Vector3.Dot(e1, p);
                if (Math.Abs(det) < 1e-12f)
                    continue;
                Vector3 s = rayPos - p0;
                float u = Vector3.Dot(s, p) / det;
                if (u < 0 || u > 1)
                    continue;
                Vector3 q = Vector3.Cross(s, e1);
                float w = Vector3.Dot(rayDir, q) / det;
                if (w < 0 || u + w > 1)
                    continue;
                if (Vector3.Dot(e2, q) / det >= 0)
                    return true;
            }
            return false;
        }

        /// <summary>Draws nothing.</summary>
        public void DrawSubset(int attributeID) { }

        public void Dispose()
        {
            vertices.Dispose();
        }
    }

    public class Sprite : IDisposable
    {
        private bool begun;

        public Sprite(Device device) { }

        public void Begin(SpriteFlags flags)
        {
            if (begun)
                throw new InvalidCallException("Sprite.Begin called twice.");
            begun = true;
        }

        public void End()
        {
            if (!begun)
                throw new InvalidCallException("Sprite.End without Begin.");
            begun = false;
        }

        public void Dispose() { }
    }

    /// <summary>Text drawing that measures with GDI+ and draws nothing.</summary>
    public class Font : IDisposable
    {
        private readonly System.Drawing.Font font;

        public Font(Device device, System.Drawing.Font font)
        {
            this.font = font;
        }

        /// <summary>Returns the height of the text, as D3DX does.</summary>
        public int DrawText(Sprite sprite, string text, Rectangle rect, DrawTextFormat format, Color color)
        {
            return System.Windows.Forms.TextRenderer.MeasureText(text ?? "", font).Height;
        }

        public void Dispose() { }
    }
}
