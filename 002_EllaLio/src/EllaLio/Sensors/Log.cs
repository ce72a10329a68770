/*
 * Thin static wrappers that pass error and info messages, with their templates and values, to the
 * shared Logger.
 */
using MITEVEX.Utility.Core;
using System;

namespace EllaLio.Sensors {
  internal class Log {

    internal static void E(Exception ex, string template, params object[] propertyValues) {
      Logger.E(ex, template, propertyValues);
    }

    internal static void I(string template, params object[] propertyValues) {
      Logger.i(template, propertyValues);
    }
  }
}
