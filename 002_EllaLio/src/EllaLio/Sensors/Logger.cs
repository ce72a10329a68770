/*
 * Forwards error and information log calls from the sensor code to the shared utility logger of
 * the same name, passing exception, message and arguments unchanged.
 */
using MITEVEX.Utility.Core;
using System;

namespace EllaLio.Sensors
{
    internal class Logger
    {
        internal static void E(Exception exception, string message, params object[] args)
        {
            MITEVEX.Utility.Core.Logger.E(exception, message, args);
        }

        internal static void i(string message, params object[] args)
        {
            MITEVEX.Utility.Core.Logger.i(message, args);
        }
    }
}
