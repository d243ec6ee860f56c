/*
 * Maps a dice value to a movement speed for a 7- or 9-size map. It reads walking or vehicle
 * columns from the first row whose dice range contains the value.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("CharMoveSpeed")]
public class CharMoveSpeedInfoData : BaseResourceData<List<CharMoveSpeedInfoData.CharMoveSpeed>>
{
    [System.Serializable]
    public class CharMoveSpeed
    {
        public string ID;
        public int Idx;
        public int DiceMin;
        public int DiceMax;
        public int MapSevenSpeed;
        public int MapNineSpeed;
        public int MapSevenSpeedTrans;
        public int MapNineSpeedTrans;
    }

    public CharMoveSpeedInfoData(string name) : base(name, typeof(CharMoveSpeed))
    {
    }

    /// <summary>
    /// Ranges are inclusive: a row with DiceMin 2 and DiceMax 6 matches 4 and, for mapSize 9,
    /// returns MapNineSpeed. No matching row, or a map size other than 7 or 9, leaves the default
    /// 50.
    /// </summary>
    public int NormalSpeed(int mapSize, int value)
    {
        int walkSpeed = 50;
        for (int index = 0; index < Value.Count; ++index)
        {
            if (Value[index].DiceMin <= value && Value[index].DiceMax >= value)
            {
                if (mapSize == 7)
                    walkSpeed = Value[index].MapSevenSpeed;
                else if (mapSize == 9)
                    walkSpeed = Value[index].MapNineSpeed;
                break;
            }
        }
        return walkSpeed;
    }

    /// <summary>
    /// Same lookup and default as NormalSpeed, but reads the Trans columns.
    /// </summary>
    public int VehicleSpeed(int mapSize, int value)
    {
        int walkSpeed = 50;
        for (int index = 0; index < Value.Count; ++index)
        {
            if (Value[index].DiceMin <= value && Value[index].DiceMax >= value)
            {
                if (mapSize == 7)
                    walkSpeed = Value[index].MapSevenSpeedTrans;
                else if (mapSize == 9)
                    walkSpeed = Value[index].MapNineSpeedTrans;
                break;
            }
        }
        return walkSpeed;
    }
}
