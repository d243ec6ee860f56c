/*
 * Defines integer codes for mission outcomes, a win and a lose value for each mission, where each
 * lose code is its win code plus one. Together the codes cover 0 through 43 with no gaps or
 * duplicates. The class holds only constants, so the codes are read straight from the type.
 */
using UnityEngine;


public class TXMISSION
{
    public const int ECONOMY_WIN = 0;
    public const int ECONOMY_LOSE = 1;

    public const int WAR_WIN = 2;
    public const int WAR_LOSE = 3;

    /// <summary>
    /// Each story chapter takes ten consecutive codes for its five stages; for example STORY2_3_WIN
    /// is 4 + 2 * 2 = 8.
    /// </summary>
    public const int STORY2_1_WIN = 4;
    public const int STORY2_1_LOSE = 5;
    public const int STORY2_2_WIN = 6;
    public const int STORY2_2_LOSE = 7;
    public const int STORY2_3_WIN = 8;
    public const int STORY2_3_LOSE = 9;
    public const int STORY2_4_WIN = 10;
    public const int STORY2_4_LOSE = 11;
    public const int STORY2_5_WIN = 12;
    public const int STORY2_5_LOSE = 13;

    public const int STORY3_1_WIN = 14;
    public const int STORY3_1_LOSE = 15;
    public const int STORY3_2_WIN = 16;
    public const int STORY3_2_LOSE = 17;
    public const int STORY3_3_WIN = 18;
    public const int STORY3_3_LOSE = 19;
    public const int STORY3_4_WIN = 20;
    public const int STORY3_4_LOSE = 21;
    public const int STORY3_5_WIN = 22;
    public const int STORY3_5_LOSE = 23;

    public const int STORY4_1_WIN = 24;
    public const int STORY4_1_LOSE = 25;
    public const int STORY4_2_WIN = 26;
    public const int STORY4_2_LOSE = 27;
    public const int STORY4_3_WIN = 28;
    public const int STORY4_3_LOSE = 29;
    public const int STORY4_4_WIN = 30;
    public const int STORY4_4_LOSE = 31;
    public const int STORY4_5_WIN = 32;
    public const int STORY4_5_LOSE = 33;

    /// <summary>
    /// Story 1 codes come after story 4 instead of before story 2, so chapter order differs from
    /// numeric order; the next unused code is 44.
    /// </summary>
    public const int STORY1_1_WIN = 34;
    public const int STORY1_1_LOSE = 35;
    public const int STORY1_2_WIN = 36;
    public const int STORY1_2_LOSE = 37;
    public const int STORY1_3_WIN = 38;
    public const int STORY1_3_LOSE = 39;
    public const int STORY1_4_WIN = 40;
    public const int STORY1_4_LOSE = 41;
    public const int STORY1_5_WIN = 42;
    public const int STORY1_5_LOSE = 43;
}
