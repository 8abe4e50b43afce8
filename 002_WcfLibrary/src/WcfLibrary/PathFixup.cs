/*
 * Builds the path to an executable from a folder relative to the directory of the given assembly's
 * file. Nothing checks whether that file exists.
 */
namespace WcfLibrary {
    using System.IO;
    using System.Reflection;

    public static class PathFixup {
        public static FileSystemInfo RelativeToExecutingAssembly(Assembly assembly, string relativeFolder, string executable) {
            return new FileInfo(Path.Combine(Path.GetDirectoryName(assembly.Location), Path.Combine(relativeFolder, executable)));
        }
    }
}
