/*
 * A list of land changes, each naming a block, land and owner, with optional special-land data.
 * BlockMode gives the angel or devil state before and after the change.
 */
using System;
using System.Collections.Generic;

public class ResponseLandChange
{
    public List<LandData> LandChange;

    [Serializable]
    public class LandData
    {
        public int BlockIdx;
        public int LandId;
        public long OwnerId;
        public SpecialAngelAndDevilData SpecialAngelAndDevil;
        public SpecialLandData SpecialGoldMonkey;

        [Serializable]
        public class SpecialLandData
        {
            public int Level;
            public int TollUp;
        }

        [Serializable]
        public class SpecialAngelAndDevilData
        {
            /// <summary>
            /// JsonUtility reads enums as integers, so 0 is NONE, 1 is ANGEL and 2 is DEVIL.
            /// </summary>
            public BlockMode PrevMode;
            public BlockMode NowMode;
            public int TagetBlockIndex;
            public int Passed;
        }
    }

    public enum BlockMode
    {
        NONE,

        ANGEL,

        DEVIL,
    }
}
