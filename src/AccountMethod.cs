/*
 * Same as AccountLoginType minus login, so fastLogin is 0 here but 1 there.
 */
using UnityEngine;

public enum AccountMethod {
    fastLogin,
    fullLogin
}
