/*
 * A payment record with a pay type and sender and receiver lists. Each entry holds a user id and a
 * long price.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 송금내역을 보낸다.
/// </summary>
public class ResponsePayRecord
{
    public int PayType;

    public List<PayData> Receiver;
    public List<PayData> Sender;

    [Serializable]
    public class PayData
    {
        public long Price;
        public long UserId;
    }
}
