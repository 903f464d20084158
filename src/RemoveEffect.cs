/// <summary>
/// 星星消失时的方式
/// </summary>
public enum RemoveEffect
{
    /// <summary>
    /// blast has value 0, so every default RemoveEffect equals blast.
    /// </summary>
    blast, // 爆炸
    none
}
