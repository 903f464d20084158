/*
 * up is 0 and thus the default value; down is 1.
 */
using UnityEngine;

public enum ToastDirection{
    up,
    down
}
