/*
 * Checks that RelativeToExecutingAssembly puts the given path parts under the folder of the
 * assembly's Location, giving folder/service/reader.exe here.
 */
using System.IO;
using global::WcfLibrary;
using Xunit;

namespace Tests.WcfLibrary
{
    public class PathFixupTests
    {
        [Fact]
        public void ExecutableIsFoundRelativeToTheAssemblyFolder()
        {
            var assembly = typeof(PathFixupTests).Assembly;

            var executable = PathFixup.RelativeToExecutingAssembly(assembly, "service", "reader.exe");

            Assert.Equal(Path.Combine(Path.GetDirectoryName(assembly.Location), "service", "reader.exe"), executable.FullName);
        }
    }
}
