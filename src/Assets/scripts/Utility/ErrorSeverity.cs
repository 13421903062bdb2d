namespace Assets.scripts.Utility
{
    /// <summary>
    /// How serious a message is; the value is the index of its panel image.
    /// </summary>
    public enum ErrorSeverity
    {
        Info = 0,
        Warning = 1,
        Danger = 2,
        Success = 3
    }
}
