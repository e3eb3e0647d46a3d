/*
 * The two ways a bound script call fails: a bad argument or a thrown exception.
 */
namespace LansaNix.Mobile {

public enum ScriptCallErrorType {
  SCE_InvalidArgument,
  SCE_ExceptionThrown
}

}
