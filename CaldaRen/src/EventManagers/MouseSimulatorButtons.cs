/*
 * Buttons a mouse simulator can press, numbered explicitly from zero.
 */
namespace CaldaRen.EventManagers {
    public enum MouseSimulatorButtons { Left = 0, Middle = 1, Right = 2 }
}
