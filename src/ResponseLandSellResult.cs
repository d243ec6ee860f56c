/*
 * The result of a land sale for a user: an action code and a time limit.
 */
using System;

public class ResponseLandSellResult
{
    public int Action;
    public int LimitTime;
    public long UserId;
}
