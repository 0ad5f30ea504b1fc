namespace CourseletEditor.Utils
{
    /// <summary>
    /// Hands the shared code the settings of the program it is compiled into.
    /// </summary>
    internal static class PropertiesHelper
    {
        public static ElteDex.Properties.Settings getSettings()
        {
            return ElteDex.Properties.Settings.Default;
        }
    }
}
