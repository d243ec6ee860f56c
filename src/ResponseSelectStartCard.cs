/*
 * The first player and the turn order. The class is marked Obsolete, so any reference to it raises
 * a build warning.
 */
using System;
using System.Collections.Generic;

[Obsolete("사용하지 않는 것 같다. 검토 후, 제거할 것.")]
public sealed class ResponseSelectStartCard
{
    public long FirstUserId;
    public int FirstUserTurn;

    public List<OrderData> PlayersOrder;

    /// <summary>
    /// Has the same fields as ResponseReadyToGo.OrderData, but the two types are separate.
    /// </summary>
    [Serializable]
    public sealed class OrderData
    {
        public int DiceNum;
        public int SalaryMoney;
        public int TeamId;
        public long UserId;
        public int UserTurn;
    }
}
