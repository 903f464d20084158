using UnityEngine;

/// <summary>
/// locked is 0, so a new value starts locked; select is 2.
/// </summary>
public enum RoleItemState
{
    locked,  // 锁定（要解锁）
    open,    // 解锁了（等下载）
	select  // 选中
}
