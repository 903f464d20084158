/*
 * Three login kinds; login is 0 and therefore the default value.
 */
using UnityEngine;

public enum AccountLoginType{
    login,
    fastLogin,
    fullLogin
}
