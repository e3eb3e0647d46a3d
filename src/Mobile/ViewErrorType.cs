/*
 * Errors a view reports: a page script error or a failed bound call.
 */
namespace LansaNix.Mobile {

public enum ViewErrorType {
  VET_ScriptError,
  VET_CallFailed
}

}
