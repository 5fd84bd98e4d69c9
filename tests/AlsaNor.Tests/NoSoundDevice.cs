using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AlsaNor.Tests
{
    /// <summary>
    /// The test machines have no sound device: OpenAL is pointed at its null output before the
    /// first game opens it, unless the environment already chose a driver.
    /// </summary>
    internal static class NoSoundDevice
    {
        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        [ModuleInitializer]
        internal static void UseNullOutput()
        {
            setenv("ALSOFT_DRIVERS", "null", 0);
        }
    }
}
