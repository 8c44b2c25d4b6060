using System;
using System.Drawing;
using Pelrevan.CONEXAGAP.AppletFormInterface;
using Pelrevan.CONEXAGAP.AppletToolBox;

namespace Pelrevan.CONEXAGAP.AppletFormHandler
{
    /// <summary>
    /// Event without arguments, e.g. a request to memorize the current position.
    /// </summary>
    public delegate void VoidHandler();

    /// <summary>
    /// Controller state or error changed for an axis.
    /// </summary>
    public delegate void ChangedStateHandler(int axis, string error, int state);

    /// <summary>
    /// Communication with the controller stopped or restarted.
    /// </summary>
    public delegate void ChangedConnectionHandler(bool stopped);

    /// <summary>
    /// Software limits of an axis changed.
    /// </summary>
    public delegate void ChangedLimitHandler(int axis, double left, double right);

    /// <summary>
    /// Position of an axis changed; format is the numeric format string to display it with.
    /// </summary>
    public delegate void ChangedPositionHandler(int axis, double position, string format);

    /// <summary>
    /// Caption and enabled state of a StateButton.
    /// </summary>
    public delegate void ChangeButtonStateHandler(string text, bool enabled);

    /// <summary>
    /// Colors, blink mode, interval, enabled state and tool tip of a StateLed.
    /// </summary>
    public delegate void ChangeLedStateHandler(Color on, Color off, Led.LedBlinkMode mode, TimeSpan interval, bool enabled, string status);

    /// <summary>
    /// Hover text of a control.
    /// </summary>
    public delegate void ToolTipHandler(string text);

    /// <summary>
    /// Decoded state of the gamepad after an input report.
    /// </summary>
    public delegate void ChangedGamepadStateHandler(IGamePad.stGamepadState state);

    /// <summary>
    /// Raw input report of the gamepad.
    /// </summary>
    public delegate void ChangedGamepadValueHandler(byte[] value);
}
