/*
 * The ADV_ codes, 1 to 3, and the AREA_ codes, 11 to 13, never share a value.
 */
using UnityEngine;

public class H_ADVENTURE {
    
	public const int ADV_SPACE  = 1;
	public const int ADV_HISTORIC  = 2;
	public const int ADV_TIME  = 3;

	public const int AREA_ALLDAYS1  = 11;
	public const int AREA_ALLDAYS2  = 12;
	public const int AREA_DAILY  = 13;
};
