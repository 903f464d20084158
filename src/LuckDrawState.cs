/// <summary>
/// Explicit values 0, 1 and 2; BEFORE_DRAW is the default value.
/// </summary>
public enum LuckDrawState {
    BEFORE_DRAW = 0,
    DRAWING = 1,
    AFTERDRAW = 2
}
