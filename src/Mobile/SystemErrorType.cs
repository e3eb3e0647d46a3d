/*
 * System error codes; the one code reports an SDK version the engine refuses.
 */
namespace LansaNix.Mobile {

public enum SystemErrorType {
  SET_SDKVersionMismatch
}

}
