/// <summary>
/// win is 0 and thus the default value; lose is 1.
/// </summary>
public enum TextGameOverType
{
    win,
    lose
}
