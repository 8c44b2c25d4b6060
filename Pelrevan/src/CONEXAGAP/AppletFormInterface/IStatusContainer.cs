namespace Pelrevan.CONEXAGAP.AppletFormInterface
{
    /// <summary>
    /// Status list box and status bar of an applet form.
    /// </summary>
    public interface IStatusContainer
    {
        void InsertTextInStatusListBox(string msgString);

        string StatusBarText { set; }
    }
}
