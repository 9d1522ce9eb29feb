namespace MVCPluginLib.Plugins
{
    /// <summary>
    /// Windows message numbers that ShellUI watches for.
    /// </summary>
    public enum WinProc
    {
        WM_KEYDOWN = 0x0100,
        WM_SYSKEYDOWN = 0x0104
    }
}
