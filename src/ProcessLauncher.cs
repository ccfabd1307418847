/*
 * Tells callers whether the operating system is 64-bit.
 */
using System;

namespace cybero.Utilities
{
    public static class ProcessLauncher
    {
        public static bool Is64BitPlatform()
        {
            return Environment.Is64BitOperatingSystem;
        }
    }
}
