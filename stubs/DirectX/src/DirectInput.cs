// Stand-in for Managed DirectX 1.1 DirectInput (Microsoft.DirectX.DirectInput.dll): the keyboard and mouse devices are
// created, acquired and polled, and deliver no input.
using System;
using System.Threading;

namespace Microsoft.DirectX.DirectInput
{
    public static class SystemGuid
    {
        public static readonly Guid Keyboard = new Guid("6f1d2b61-d5a0-11cf-bfc7-444553540000");
        public static readonly Guid Mouse = new Guid("6f1d2b60-d5a0-11cf-bfc7-444553540000");
    }

    public static class ErrorCode
    {
        public const int NotAcquired = unchecked((int)0x8007000C);
        public const int InputLost = unchecked((int)0x8007001E);
    }

    public class InputException : DirectXException
    {
        public InputException(string message, int code) : base(message, code) { }
    }

    public class InputLostException : InputException
    {
        public InputLostException() : base("Input lost.", DirectInput.ErrorCode.InputLost) { }
    }

    public enum DeviceDataFormat { Keyboard = 1, Mouse = 2 }

    [Flags]
    public enum CooperativeLevelFlags { Exclusive = 1, NonExclusive = 2, Foreground = 4, Background = 8 }

    public class DeviceProperties
    {
        public bool AxisModeAbsolute;
        public int BufferSize;
    }

    public struct MouseState
    {
        public int X;
        public int Y;
        public int Z;
        private byte[] buttons;

        public byte[] GetMouseButtons() { return buttons ?? new byte[8]; }
    }

    public struct BufferedData
    {
        public int Offset;
        public int Data;
        public int TimeStamp;
    }

    public class BufferedDataCollection
    {
        private readonly BufferedData[] items = new BufferedData[0];

        public int Count { get { return items.Length; } }
        public BufferedData this[int index] { get { return items[index]; } }
    }

    /// <summary>A keyboard or mouse with no input: it is created, acquired and polled, its buffer holds no key events and its mouse state is zero.</summary>
    public class Device : IDisposable
    {
        public DeviceProperties Properties = new DeviceProperties();

        public Device(Guid deviceGuid) { }

        public void SetDataFormat(DeviceDataFormat format) { }
        public void SetCooperativeLevel(IntPtr hwnd, CooperativeLevelFlags flags) { }
        public void SetEventNotification(WaitHandle deviceEvent) { }
        /// <summary>
        /// Acquire and Poll never throw in this stub, unlike the real device, which can throw
        /// InputLostException once input is lost.
        /// </summary>
        public void Acquire() { }
        public void Unacquire() { }
        public void Poll() { }
        public MouseState CurrentMouseState { get { return new MouseState(); } }
        public BufferedDataCollection GetBufferedData() { return new BufferedDataCollection(); }
        public void Dispose() { }
    }

    /// <summary>DirectInput key codes (DIK_*).</summary>
    public enum Key
    {
        Space = 0x39, F1 = 0x3B, F2 = 0x3C, F3 = 0x3D, F4 = 0x3E, F5 = 0x3F, F6 = 0x40, F7 = 0x41, F8 = 0x42, F9 = 0x43, F10 = 0x44,
        NumPad8 = 0x48, NumPadMinus = 0x4A, NumPad4 = 0x4B, NumPad6 = 0x4D, NumPadPlus = 0x4E, NumPad2 = 0x50, NumPad0 = 0x52, NumPadPeriod = 0x53,
        Home = 0xC7, UpArrow = 0xC8, PageUp = 0xC9, LeftArrow = 0xCB, RightArrow = 0xCD, End = 0xCF, DownArrow = 0xD0, Insert = 0xD2
    }
}
