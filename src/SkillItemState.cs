using UnityEngine;

public enum SkillItemState
{
    /// <summary>
    /// The first three values match RoleItemState; empty adds a fourth, 3.
    /// </summary>
    locked = 0,  // 锁定（要解锁）
    open = 1,    // 解锁了
	select = 2, // 选中
	empty = 3   // 空符号
}
