namespace DormeRia.Framework.Common.Extensions
{
    using System.IO;
    using System.Reflection;

    public static class AssemblyExtensions
    {
        /// <summary>
        /// Reads a manifest resource of the assembly as text; null when no resource has that name.
        /// </summary>
        public static string GetResourceAsString(this Assembly assembly, string resourceName)
        {
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    return null;
                }

                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public static string GetAssemblyVersion(this Assembly assembly)
        {
            return assembly.GetName().Version.ToString();
        }
    }
}
