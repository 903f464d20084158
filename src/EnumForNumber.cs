// 字体颜色定义
public enum NumberColorType {
   blue,
   red,
   green
}

// 暂时定为符号类型
public enum NumberSignType {
     /// <summary>
     /// plus is 0, so an unset sign reads as plus.
     /// </summary>
     plus,    // +
     minus    // -
}
