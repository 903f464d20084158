/// <summary>
/// None is 0, so a fresh field starts as None; Over is 4.
/// </summary>
public enum GamePhase {
     None,    
     Gaming , // 进入关卡
     Waiting ,// 等待
     refresh ,// 刷新战局

     Over    // 关卡完成
}
