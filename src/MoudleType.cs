/// <summary>
/// moulde is 0 and thus the default value; window is 1.
/// </summary>
public enum MoudleType {
    moulde,
    window
}
