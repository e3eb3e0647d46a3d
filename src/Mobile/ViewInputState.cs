/*
 * Whether a view has input focus; a key event sent while unfocused does not reach the page.
 */
namespace LansaNix.Mobile {

public enum ViewInputState {
  VIS_Unfocused,
  VIS_Focused
}

}
