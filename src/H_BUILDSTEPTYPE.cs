/*
 * Groups step codes by hundreds according to their style prefix: ECONOMY_CUR at 1 and 2,
 * WAR_MODERNEUR at 101 and 102, and ECONOMY_COLUMBUS at 201.
 */
using UnityEngine;

public class H_BUILDSTEPTYPE {

	public const int ECONOMY_CUR_2_LAND2BUILDING = 1;
	public const int ECONOMY_CUR_4_LAND2LANDMARK = 2;

	public const int WAR_MODERNEUR_2_LAND2BUILDING = 101;
	public const int WAR_MODERNEUR_3_LAND2BUILDINGUPG = 102;

	public const int ECONOMY_COLUMBUS_4_LAND2LANDMARK = 201;
};
