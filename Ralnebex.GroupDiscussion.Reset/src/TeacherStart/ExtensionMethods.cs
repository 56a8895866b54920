/*
 * Path and comparison helpers for strings, directories, files, versions and assemblies. Paths
 * resolve against the application's base directory, and GetDirectory maps a version to an
 * "app-<version>" folder inside it, which Program uses to find executables. The EqualsIgnoreCase
 * overloads share one rule: two nulls are equal, exactly one null is unequal, and otherwise the
 * paths or strings are compared ordinally, ignoring case.
 */
using System;
using System.IO;
using System.Reflection;

namespace TeacherStart
{
    internal static class ExtensionMethods
    {
        public static string GetAbsolutePath(this string fileName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        }

        public static DirectoryInfo GetDirectory(this Version releaseVersion)
        {
            // The folder name uses Version.ToString, so only the components the version was built
            // with appear; for example, 2.0.1 gives app-2.0.1.
            return new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"app-{releaseVersion}"));
        }

        public static FileInfo Combine(this DirectoryInfo directoryInfo, string fileName)
        {
            return new FileInfo(Path.Combine(directoryInfo.FullName, fileName));
        }

        public static bool EqualsIgnoreCase(this string a, string b)
        {
            if (a == null && b == null)
                return true;

            if (a == null || b == null)
                return false;

            return a.Equals(b, StringComparison.OrdinalIgnoreCase);
        }

        public static bool EqualsIgnoreCase(this DirectoryInfo a, DirectoryInfo b)
        {
            if (a == null && b == null)
                return true;

            if (a == null || b == null)
                return false;

            return a.FullName.Equals(b.FullName, StringComparison.OrdinalIgnoreCase);
        }

        public static bool EqualsIgnoreCase(this DirectoryInfo a, string b)
        {
            if (a == null && b == null)
                return true;

            if (a == null || b == null)
                return false;

            // Only the string side has trailing backslashes trimmed, so "C:\A\" matches a
            // DirectoryInfo whose FullName is C:\A; the DirectoryInfo's FullName is used exactly
            // as it is.
            return a.FullName.Equals(b.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase);
        }

        public static bool EqualsIgnoreCase(this FileInfo a, FileInfo b)
        {
            if (a == null && b == null)
                return true;

            if (a == null || b == null)
                return false;

            return a.FullName.Equals(b.FullName, StringComparison.OrdinalIgnoreCase);
        }

        public static T GetAttribute<T>(this Assembly assembly) where T : Attribute
        {
            var items = assembly.GetCustomAttributes(typeof(T), false);
            // The result is default(T), which is null for attribute classes, when the attribute is
            // absent; if several are present, only the first is returned.
            if (items.Length == 0)
                return default(T);
            return (T)items[0];
        }

        public static string GetProduct(this Assembly assembly)
        {
            // The null-conditional operator gives null instead of throwing when the assembly has
            // no product attribute.
            return assembly.GetAttribute<AssemblyProductAttribute>()?.Product;
        }
    }
}
