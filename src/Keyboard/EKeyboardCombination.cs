/*
 * Names keyboard modifier combinations: none, Shift, or Control plus Alt.
 */
namespace AlraLio.Utility.Keyboard {
    public enum EKeyboardCombination {
        NORMAL,
        SHIFT,
        CONTROL_ALT,
    }
}
