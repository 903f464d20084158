/// <summary>
/// No member sets a value, so inserting one shifts every later number.
/// </summary>
public enum AttackType {
    none,   // no attack at this round
    normal,
    bigShot,
}


/// <summary>
/// Implicit values run 0 to 3 in this order, success before failure.
/// </summary>
public enum BalanceType {
    PVPSuccess,
    PVPFailure,
    PVESuccess,
    PVEFailure
}
