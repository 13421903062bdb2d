namespace Assets.scripts.Utility
{
    /// <summary>
    /// What an error is about; the error dialog picks its icon by it and each scene's handler its
    /// recovery.
    /// </summary>
    public enum ErrorCategory
    {
        Ethernet,
        Info,
        Server,
        Bug,
        Mail,
        Danger,
        Warning,
        Printer,
        Password,
        Update,
        Gift,
        Settings,
        RetailerAuth
    }
}
