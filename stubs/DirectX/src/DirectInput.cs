// Stand-in for Managed DirectX 1.1 DirectInput (Microsoft.DirectX.DirectInput.dll): no input device is found.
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
        public const int DeviceNotRegistered = unchecked((int)0x80040154);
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

    /// <summary>No DirectInput device exists on this platform: creating one fails as for an unregistered device.</summary>
    public class Device : IDisposable
    {
        public DeviceProperties Properties = new DeviceProperties();

        public Device(Guid deviceGuid)
        {
            throw new InputException("No DirectInput device " + deviceGuid + " on this platform.", ErrorCode.DeviceNotRegistered);
        }

        public void SetDataFormat(DeviceDataFormat format) { }
        public void SetCooperativeLevel(IntPtr hwnd, CooperativeLevelFlags flags) { }
        public void SetEventNotification(WaitHandle deviceEvent) { }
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
