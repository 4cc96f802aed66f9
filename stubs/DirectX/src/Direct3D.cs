// Stand-in for Managed DirectX 1.1 Direct3D (Microsoft.DirectX.Direct3D.dll): the device keeps its state and raises its events but draws nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    public enum DeviceType { Hardware = 1, Reference = 2, Software = 3 }

    [Flags]
    public enum CreateFlags
    {
        FpuPreserve = 0x2, MultiThreaded = 0x4, PureDevice = 0x10,
        SoftwareVertexProcessing = 0x20, HardwareVertexProcessing = 0x40, MixedVertexProcessing = 0x80
    }

    public enum Format { Unknown = 0, R8G8B8 = 20, A8R8G8B8 = 21, X8R8G8B8 = 22, R5G6B5 = 23 }
    public enum DepthFormat { Unknown = 0, D16 = 80, D24S8 = 75, D32 = 71 }
    public enum MultiSampleType { None = 0 }
    public enum PresentInterval { Default = 0, One = 1, Immediate = unchecked((int)0x80000000) }
    public enum SwapEffect { Discard = 1, Flip = 2, Copy = 3 }
    public enum PrimitiveType { PointList = 1, LineList = 2, LineStrip = 3, TriangleList = 4, TriangleStrip = 5, TriangleFan = 6 }
    [Flags] public enum ClearFlags { Target = 1, ZBuffer = 2, Stencil = 4 }
    public enum Cull { None = 1, Clockwise = 2, CounterClockwise = 3 }
    public enum FillMode { Point = 1, WireFrame = 2, Solid = 3 }
    public enum ShadeMode { Flat = 1, Gouraud = 2, Phong = 3 }
    public enum TextureFilter { None = 0, Point = 1, Linear = 2, Anisotropic = 3 }
    public enum LightType { Point = 1, Spot = 2, Directional = 3 }
    [Flags] public enum Usage { None = 0, WriteOnly = 8, Dynamic = 0x200 }
    public enum Pool { Default = 0, Managed = 1, SystemMemory = 2 }
    [Flags] public enum LockFlags { None = 0, ReadOnly = 0x10, Discard = 0x2000, NoOverwrite = 0x1000 }
    [Flags] public enum MeshFlags { Use32Bit = 0x1, Managed = 0x220, SystemMemory = 0x110 }
    [Flags] public enum SpriteFlags { None = 0, AlphaBlend = 0x10, SortTexture = 0x20 }
    [Flags] public enum DrawTextFormat { None = 0, Left = 0, NoClip = 0x100 }

    [Flags]
    public enum VertexFormats
    {
        None = 0, Position = 0x2, Transformed = 0x4, Normal = 0x10, Diffuse = 0x40, Specular = 0x80, Texture1 = 0x100
    }

    public class GraphicsException : DirectXException
    {
        public GraphicsException(string message) : base(message) { }
    }
    public class DeviceLostException : GraphicsException { public DeviceLostException() : base("Device lost.") { } }
    public class DeviceNotResetException : GraphicsException { public DeviceNotResetException() : base("Device not reset.") { } }
    public class DriverInternalErrorException : GraphicsException { public DriverInternalErrorException() : base("Driver internal error.") { } }
    public class InvalidCallException : GraphicsException { public InvalidCallException(string message) : base(message) { } }

    public struct Viewport
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;
        public float MinZ;
        public float MaxZ;
    }

    public struct DisplayMode
    {
        public int Width;
        public int Height;
        public int RefreshRate;
        public Format Format;
    }

    public class PresentParameters
    {
        public bool Windowed;
        public SwapEffect SwapEffect;
        public bool EnableAutoDepthStencil;
        public DepthFormat AutoDepthStencilFormat;
        public Format BackBufferFormat;
        public int BackBufferWidth;
        public int BackBufferHeight;
        public PresentInterval PresentationInterval;
        public MultiSampleType MultiSample;
    }

    public struct Caps
    {
        public DeviceType DeviceType;
        public int AdapterOrdinal;
        public int MaxVertexIndex;
        public int MaxPrimitiveCount;
    }

    public class AdapterDetails
    {
        public string Description;
        public string DriverName;
    }

    public class AdapterInformation
    {
        public int Adapter;
        public AdapterDetails Information;
        public DisplayMode CurrentDisplayMode;
    }

    /// <summary>The adapters the stand-in offers: one, sized like the primary screen.</summary>
    public static class Manager
    {
        public static List<AdapterInformation> Adapters
        {
            get
            {
                AdapterInformation a = new AdapterInformation();
                a.Adapter = 0;
                a.Information = new AdapterDetails();
                a.Information.Description = "Direct3D stand-in (draws nothing)";
                a.Information.DriverName = "none";
                a.CurrentDisplayMode.Width = Screen.PrimaryScreen.Bounds.Width;
                a.CurrentDisplayMode.Height = Screen.PrimaryScreen.Bounds.Height;
                a.CurrentDisplayMode.Format = Format.X8R8G8B8;
                return new List<AdapterInformation> { a };
            }
        }

        public static Caps GetDeviceCaps(int adapter, DeviceType deviceType)
        {
            // Gives the same fixed limits for every adapter and device type. The library reads the
            // capabilities from the driver.
            Caps caps = new Caps();
            caps.AdapterOrdinal = adapter;
            caps.DeviceType = deviceType;
            caps.MaxVertexIndex = 0xFFFF;
            caps.MaxPrimitiveCount = 0xFFFF;
            return caps;
        }
    }

    public struct ColorValue
    {
        public float Red, Green, Blue, Alpha;

        public static ColorValue FromColor(Color c)
        {
            ColorValue v;
            v.Red = c.R / 255f;
            v.Green = c.G / 255f;
            v.Blue = c.B / 255f;
            v.Alpha = c.A / 255f;
            return v;
        }
    }

    public struct Material
    {
        public Color Diffuse;
        public Color Ambient;
        public Color Specular;
    }

    public struct ExtendedMaterial
    {
        public Material Material3D;
        public string TextureFilename;
    }

    public struct EffectInstance
    {
        public string EffectFilename;
    }

    public class Transforms
    {
        public Matrix World = Matrix.Identity;
        public Matrix View = Matrix.Identity;
        public Matrix Projection = Matrix.Identity;
    }

    public class RenderStateManager
    {
        public FillMode FillMode = FillMode.Solid;
        public bool ZBufferEnable;
        public Cull CullMode = Cull.CounterClockwise;
        public bool Lighting = true;
        public Color Ambient;
        public ShadeMode ShadeMode = ShadeMode.Gouraud;
        public bool SpecularEnable;
        public bool NormalizeNormals;
    }

    public class SamplerState
    {
        public TextureFilter MagFilter = TextureFilter.Point;
        public TextureFilter MinFilter = TextureFilter.Point;
    }

    public class Light
    {
        public ColorValue DiffuseColor;
        public ColorValue SpecularColor;
        public LightType Type = LightType.Directional;
        public Vector3 Direction;
        public bool Enabled;

        /// <summary>Commits the light to the device; the stand-in keeps the values as they are.</summary>
        public void Update() { }
    }

    /// <summary>A fixed set of slots, indexed like the device's own tables.</summary>
    public class Slots<T> where T : new()
    {
        private readonly T[] items;

        public Slots(int count)
        {
            items = new T[count];
            for (int i = 0; i < count; i++)
                items[i] = new T();
        }

        public T this[int index] { get { return items[index]; } }
    }

    public class Texture : IDisposable
    {
        internal Bitmap Image;

        public void Dispose()
        {
            if (Image != null)
                Image.Dispose();
            Image = null;
        }
    }

    public static class TextureLoader
    {
        public static Texture FromFile(Device device, string srcFile)
        {
            Texture t = new Texture();
            try
            {
                t.Image = new Bitmap(srcFile);
            }
            catch (ArgumentException e)
            {
                throw new GraphicsException("Cannot load texture " + srcFile + ": " + e.Message);
            }
            return t;
        }
    }

    /// <summary>
    /// The rendering device. Nothing reaches the screen; it keeps the states, transforms and stream it is given,
    /// checks draw calls against the bound buffer, and resets itself when its window is resized, as Managed DirectX does.
    /// </summary>
    public class Device : IDisposable
    {
        private readonly Control renderWindow;
        private readonly List<VertexBuffer> buffers = new List<VertexBuffer>();
        private PresentParameters[] presentParameters;
        private Viewport viewport;
        private VertexBuffer streamSource;
        private int streamOffset;
        private bool inScene;
        private bool disposed;

        public Transforms Transform = new Transforms();
        public RenderStateManager RenderState = new RenderStateManager();
        public Slots<SamplerState> SamplerState = new Slots<SamplerState>(8);
        public Slots<Light> Lights = new Slots<Light>(8);
        public VertexFormats VertexFormat;
        public Material Material;

        public event EventHandler DeviceReset;
        public event EventHandler DeviceLost;
        public event CancelEventHandler DeviceResizing;
        public event EventHandler Disposing;

        /// <summary>
        /// The adapter, device type and behaviour flags are ignored here. The library creates the
        /// device on that adapter with those flags.
        /// </summary>
        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
        {
            if (renderWindow == null)
                throw new InvalidCallException("No render window.");
            this.renderWindow = renderWindow;
            presentParameters = presentationParameters;
            SetViewportToBackBuffer();
            renderWindow.Resize += OnRenderWindowResize;
        }

        public Viewport Viewport
        {
            get { return viewport; }
            set { viewport = value; }
        }

        private void SetViewportToBackBuffer()
        {
            PresentParameters p = presentParameters != null && presentParameters.Length > 0 ? presentParameters[0] : null;
            viewport.X = 0;
            viewport.Y = 0;
            viewport.Width = (p != null && p.BackBufferWidth > 0) ? p.BackBufferWidth : Math.Max(1, renderWindow.ClientSize.Width);
            viewport.Height = (p != null && p.BackBufferHeight > 0) ? p.BackBufferHeight : Math.Max(1, renderWindow.ClientSize.Height);
            viewport.MinZ = 0f;
            viewport.MaxZ = 1f;
        }

        private void OnRenderWindowResize(object sender, EventArgs e)
        {
            if (disposed)
                return;
            CancelEventArgs args = new CancelEventArgs();
            if (DeviceResizing != null)
                DeviceResizing(this, args);
            if (!args.Cancel)
                Reset(presentParameters);
        }

        /// <summary>The device is always usable: result 0 (D3D_OK).</summary>
        public bool CheckCooperativeLevel(out int result)
        {
            result = 0;
            return !disposed;
        }

        public void Reset(params PresentParameters[] presentationParameters)
        {
            if (DeviceLost != null)
                DeviceLost(this, EventArgs.Empty);
            presentParameters = presentationParameters;
            SetViewportToBackBuffer();
            foreach (VertexBuffer vb in buffers.ToArray())
                if (vb.Pool == Pool.Default)
                    vb.RaiseCreated();
            if (DeviceReset != null)
                DeviceReset(this, EventArgs.Empty);
        }

        /// <summary>
        /// Empty body: nothing is cleared. The library fills the target, depth and stencil surfaces
        /// chosen by the flags.
        /// </summary>
        public void Clear(ClearFlags flags, Color color, float zdepth, int stencil) { }

        public void BeginScene()
        {
            if (inScene)
                throw new InvalidCallException("BeginScene called twice.");
            inScene = true;
        }

        public void EndScene()
        {
            if (!inScene)
                throw new InvalidCallException("EndScene without BeginScene.");
            inScene = false;
        }

        /// <summary>
        /// Shows nothing in the window. It only checks that no scene is open. The library copies
        /// the back buffer to the window.
        /// </summary>
        public void Present()
        {
            if (inScene)
                throw new InvalidCallException("Present inside a scene.");
        }

        public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes)
        {
            streamSource = streamData;
            streamOffset = offsetInBytes;
        }

        /// <summary>
        /// Ignores its arguments and binds nothing. The library sets the texture on the given
        /// stage.
        /// </summary>
        public void SetTexture(int stage, Texture texture) { }

        /// <summary>Checks the call as the runtime does: inside a scene, on a bound stream, within its vertices.</summary>
        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount)
        {
            if (!inScene || streamSource == null || streamSource.Disposed)
                throw new InvalidCallException("DrawPrimitives without a scene or stream source.");
            int vertices;
            switch (primitiveType)
            {
                case PrimitiveType.PointList: vertices = primitiveCount; break;
                case PrimitiveType.LineList: vertices = primitiveCount * 2; break;
                case PrimitiveType.LineStrip: vertices = primitiveCount + 1; break;
                case PrimitiveType.TriangleList: vertices = primitiveCount * 3; break;
                default: vertices = primitiveCount + 2; break;
            }
            if (primitiveCount <= 0 || startVertex < 0 || streamOffset + (startVertex + vertices) * streamSource.Stride > streamSource.SizeInBytes)
                throw new InvalidCallException("DrawPrimitives past the end of the vertex buffer.");
        }

        internal void Register(VertexBuffer vb) { buffers.Add(vb); }
        internal void Unregister(VertexBuffer vb) { buffers.Remove(vb); }

        public void Dispose()
        {
            if (disposed)
                return;
            if (Disposing != null)
                Disposing(this, EventArgs.Empty);
            renderWindow.Resize -= OnRenderWindowResize;
            disposed = true;
        }
    }

    /// <summary>Vertex memory: keeps the bytes it is given; typed locks are written back on Unlock.</summary>
    public class VertexBuffer : IDisposable
    {
        private readonly byte[] data;
        private readonly Type vertexType;
        private readonly Device device;
        private Array lockedArray;
        private int lockedOffset;

        public event EventHandler Created;

        public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
        {
            vertexType = typeVertexType;
            Stride = Marshal.SizeOf(typeVertexType);
            data = new byte[Stride * Math.Max(0, numVerts)];
            Pool = pool;
            this.device = device;
            if (device != null)
                device.Register(this);
        }

        public int SizeInBytes { get { return data.Length; } }
        public Pool Pool { get; private set; }
        internal int Stride { get; private set; }
        internal bool Disposed { get; private set; }

        internal void RaiseCreated()
        {
            if (Created != null)
                Created(this, EventArgs.Empty);
        }

        public void SetData(object data, int lockAtOffset, LockFlags flags)
        {
            Array array = data as Array;
            if (array == null)
                throw new InvalidCallException("SetData needs an array of vertices.");
            byte[] bytes = VertexBytes.ToBytes(array);
            if (lockAtOffset + bytes.Length > this.data.Length)
                throw new InvalidCallException("SetData past the end of the vertex buffer.");
            Buffer.BlockCopy(bytes, 0, this.data, lockAtOffset, bytes.Length);
        }

        public Array Lock(int offsetToLock, Type typeVertex, LockFlags flags, params int[] ranks)
        {
            int count = ranks != null && ranks.Length > 0 ? ranks[0] : (data.Length - offsetToLock) / Marshal.SizeOf(typeVertex);
            lockedArray = VertexBytes.FromBytes(data, offsetToLock, typeVertex, count);
            lockedOffset = offsetToLock;
            return lockedArray;
        }

        public GraphicsStream Lock(int offsetToLock, int sizeToLock, LockFlags flags)
        {
            lockedArray = null;
            return new GraphicsStream(data, offsetToLock, sizeToLock == 0 ? data.Length - offsetToLock : sizeToLock);
        }

        public void Unlock()
        {
            if (lockedArray != null)
                SetData(lockedArray, lockedOffset, LockFlags.None);
            lockedArray = null;
        }

        internal byte[] Bytes { get { return data; } }

        public void Dispose()
        {
            Disposed = true;
            if (device != null)
                device.Unregister(this);
        }
    }

    internal static class VertexBytes
    {
        public static byte[] ToBytes(Array array)
        {
            int size = array.Length == 0 ? 0 : Marshal.SizeOf(array.GetType().GetElementType());
            byte[] bytes = new byte[size * array.Length];
            if (bytes.Length == 0)
                return bytes;
            GCHandle h = GCHandle.Alloc(array, GCHandleType.Pinned);
            try { Marshal.Copy(h.AddrOfPinnedObject(), bytes, 0, bytes.Length); }
            finally { h.Free(); }
            return bytes;
        }

        public static Array FromBytes(byte[] bytes, int offset, Type type, int count)
        {
            Array array = Array.CreateInstance(type, count);
            int size = Marshal.SizeOf(type) * count;
            if (size == 0)
                return array;
            if (offset + size > bytes.Length)
                throw new InvalidCallException("Lock past the end of the vertex buffer.");
            GCHandle h = GCHandle.Alloc(array, GCHandleType.Pinned);
            try { Marshal.Copy(bytes, offset, h.AddrOfPinnedObject(), size); }
            finally { h.Free(); }
            return array;
        }

        public static Vector3 PositionAt(byte[] bytes, int offset)
        {
            return new Vector3(BitConverter.ToSingle(bytes, offset), BitConverter.ToSingle(bytes, offset + 4), BitConverter.ToSingle(bytes, offset + 8));
        }

        public static int StrideOf(VertexFormats format)
        {
            int stride = 0;
            if ((format & VertexFormats.Position) != 0) stride += 12;
            if ((format & VertexFormats.Transformed) != 0) stride += 16;
            if ((format & VertexFormats.Normal) != 0) stride += 12;
            if ((format & VertexFormats.Diffuse) != 0) stride += 4;
            if ((format & VertexFormats.Specular) != 0) stride += 4;
            if ((format & VertexFormats.Texture1) != 0) stride += 8;
            return stride;
        }
    }

    public class CustomVertex
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct PositionColored
        {
            public float X;
            public float Y;
            public float Z;
            public int Color;

            public PositionColored(float xvalue, float yvalue, float zvalue, int c)
            {
                X = xvalue; Y = yvalue; Z = zvalue; Color = c;
            }

            public Vector3 Position
            {
                get { return new Vector3(X, Y, Z); }
                set { X = value.X; Y = value.Y; Z = value.Z; }
            }

            public const VertexFormats Format = VertexFormats.Position | VertexFormats.Diffuse;
            public static int StrideSize { get { return 16; } }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct TransformedColored
        {
            public float X;
            public float Y;
            public float Z;
            public float Rhw;
            public int Color;

            public TransformedColored(float xvalue, float yvalue, float zvalue, float rhwvalue, int c)
            {
                X = xvalue; Y = yvalue; Z = zvalue; Rhw = rhwvalue; Color = c;
            }

            public Vector4 Position
            {
                get { return new Vector4(X, Y, Z, Rhw); }
                set { X = value.X; Y = value.Y; Z = value.Z; Rhw = value.W; }
            }

            public const VertexFormats Format = VertexFormats.Transformed | VertexFormats.Diffuse;
            public static int StrideSize { get { return 20; } }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct PositionNormal
        {
            public float X;
            public float Y;
            public float Z;
            public float Nx;
            public float Ny;
            public float Nz;

            public PositionNormal(Vector3 pos, Vector3 nor)
            {
                X = pos.X; Y = pos.Y; Z = pos.Z; Nx = nor.X; Ny = nor.Y; Nz = nor.Z;
            }

            public Vector3 Position
            {
                get { return new Vector3(X, Y, Z); }
                set { X = value.X; Y = value.Y; Z = value.Z; }
            }

            public const VertexFormats Format = VertexFormats.Position | VertexFormats.Normal;
            public static int StrideSize { get { return 24; } }
        }
    }

    public static class Geometry
    {
        public static float DegreeToRadian(float degree) { return (float)(degree * Math.PI / 180.0); }
        public static float RadianToDegree(float radian) { return (float)(radian * 180.0 / Math.PI); }

        public static void ComputeBoundingBox(Array pointsFvf, int stride, out Vector3 min, out Vector3 max)
        {
            byte[] bytes = VertexBytes.ToBytes(pointsFvf);
            Box(bytes, 0, pointsFvf.Length, stride, out min, out max);
        }

        public static void ComputeBoundingBox(GraphicsStream pointsFvf, int numVertices, VertexFormats vertexFormat, out Vector3 min, out Vector3 max)
        {
            Box(pointsFvf.GetBuffer(), (int)pointsFvf.Position, numVertices, VertexBytes.StrideOf(vertexFormat), out min, out max);
        }

        /// <summary>The centre is the mean of the points; the radius reaches the farthest point.</summary>
        public static float ComputeBoundingSphere(Array pointsFvf, int stride, out Vector3 center)
        {
            byte[] bytes = VertexBytes.ToBytes(pointsFvf);
            return Sphere(bytes, 0, pointsFvf.Length, stride, out center);
        }

        public static float ComputeBoundingSphere(GraphicsStream pointsFvf, int numVertices, VertexFormats vertexFormat, out Vector3 center)
        {
            return Sphere(pointsFvf.GetBuffer(), (int)pointsFvf.Position, numVertices, VertexBytes.StrideOf(vertexFormat), out center);
        }

        private static void Box(byte[] bytes, int offset, int count, int stride, out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(-float.MaxValue, -float.MaxValue, -float.MaxValue);
            for (int i = 0; i < count; i++)
            {
                Vector3 p = VertexBytes.PositionAt(bytes, offset + i * stride);
                min = new Vector3(Math.Min(min.X, p.X), Math.Min(min.Y, p.Y), Math.Min(min.Z, p.Z));
                max = new Vector3(Math.Max(max.X, p.X), Math.Max(max.Y, p.Y), Math.Max(max.Z, p.Z));
            }
        }

        private static float Sphere(byte[] bytes, int offset, int count, int stride, out Vector3 center)
        {
            center = new Vector3();
            if (count == 0)
                return 0f;
            for (int i = 0; i < count; i++)
                center += VertexBytes.PositionAt(bytes, offset + i * stride);
            center *= 1f / count;
            float radius = 0f;
            for (int i = 0; i < count; i++)
                radius = Math.Max(radius, (VertexBytes.PositionAt(bytes, offset + i * stride) - center).Length());
            return radius;
        }
    }
}
