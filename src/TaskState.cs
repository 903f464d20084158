/// <summary>
/// notFinish 0 is the default value; then Finish 1 and HaveRewards 2.
/// </summary>
public enum TaskState {
    notFinish  = 0,
    Finish  = 1,
    HaveRewards = 2
}
