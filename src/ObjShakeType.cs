/// <summary>
/// UpDown is 0 and thus the default value; LeftRight is 1.
/// </summary>
public enum ObjShakeType {
    UpDown,
    LeftRight
}
