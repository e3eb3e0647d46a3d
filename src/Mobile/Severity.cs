/*
 * Levels passed with each message to the log handler: info, warning, error.
 */
namespace LansaNix.Mobile {

public enum Severity {
  S_Info,
  S_Warning,
  S_Error
}

}
