/*
 * Exposes the executing assembly's version and packs it into one SDK integer.
 */
using System;
using System.Reflection;

namespace LansaNix.Mobile {
public static class Versioning {

  public static Version Build {
    get {
      return Assembly.GetExecutingAssembly().GetName().Version;
    }
  }

  public static int SDKVersion {
    get {
      Version version = Build;
      return (version.Major << 12) | (version.Minor << 8) | (version.Build << 4) | version.Revision;
    }
  }
}

}
