/*
 * Names two capital kinds: MONEY is 1 and TROOPS is 2.
 */
using UnityEngine;

public class H_CAPITALTYPE {
	public const int MONEY  = 1;
	public const int TROOPS  = 2;
};
