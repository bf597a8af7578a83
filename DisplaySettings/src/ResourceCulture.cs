using System.Resources;
using System.Threading;

namespace DisplaySettings
{
    /// <summary>
    /// The window's localized strings (ResourceCulture.resx, with a satellite set per culture),
    /// looked up for the current UI culture.
    /// </summary>
    public static class ResourceCulture
    {
        private static readonly ResourceManager resources = new ResourceManager(typeof(ResourceCulture));

        public static string GetString(string id)
        {
            return resources.GetString(id, Thread.CurrentThread.CurrentUICulture);
        }
    }
}
