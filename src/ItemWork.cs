/// <summary>
/// 道具起作用方式
/// </summary>
public enum ItemWork {
    /// <summary>
    /// Values run begain 1, cube 2, end 3; zero names no member.
    /// </summary>
    cube = 2, // 效果地块 一次性使用

    begain = 1,

    end = 3
}
