namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// Names the board actions use for the packet ids (H_SERVERPACKET), block types (H_BLOCK),
    /// team sizes and strings of the game.
    /// </summary>
    public static class GlobalDefine
    {
        public static class Net
        {
            public static class Command
            {
                public static class Server
                {
                    /// <summary>
                    /// Packets the game server sends during play (the S2AC ids).
                    /// </summary>
                    public static class Play
                    {
                        public const int DiceResult = H_SERVERPACKET.TSA_DICERESULT_S2AC;
                        public const int BuyResult = H_SERVERPACKET.VA_LANDBUY_RESULT_S2AC;
                        public const int LandSell = H_SERVERPACKET.VA_LANDSELL_S2AC;
                        public const int LandChange = H_SERVERPACKET.GA_LANDCHANGE_S2AC;
                        public const int InGameMessage = H_SERVERPACKET.GA_INGAME_MESSAGE_S2AC;
                    }
                }
            }

            /// <summary>
            /// ResponseInGameMessage.DisplayMode: 0 shows the coded message (balloon or toast),
            /// 1 the plain Message.
            /// </summary>
            public static class InGameMessage
            {
                public const int BalloonAndToast = 0;
            }
        }

        public static class ResBlock
        {
            /// <summary>
            /// Block types whose landing or change plays an event.
            /// </summary>
            public static class Event
            {
                public const int TYPE_PRISON = H_BLOCK.TYPE_ISLAND;
                public const int TYPE_CHANGE = H_BLOCK.TYPE_HISTORICSITE;
                public const int TYPE_GOLD_MONKEY = H_BLOCK.TYPE_GOLDMONKEY;
                public const int TYPE_ANGEL_DEVIL = H_BLOCK.TYPE_MULTI_ANGELDEVIL;
                public const int TYPE_HERO_STATUE = H_BLOCK.TYPE_HERO_CHANGE;
            }
        }

        public static class TeamMGR
        {
            /// <summary>
            /// Players in one team of the four-player team game.
            /// </summary>
            public const int NumberOfTeamMembers = 2;

            /// <summary>
            /// In a three-player game, bankrupts beyond this leave only the winner.
            /// </summary>
            public const int NumberOfLastOpponentLimit_LandMortgage = 1;
        }

        public static class ExcelBase
        {
            public static class StringTableDefine
            {
                public const Category UI = Category.INGAMEUI;
            }

            /// <summary>
            /// Ids in that table. The marble-shock text has no id anywhere in this code base;
            /// -1 reads as no text (StrMGR.GetString), so the toast shows its pop-up only.
            /// </summary>
            public enum UIStrIndex
            {
                UIStr_MarbleShock = -1,
            }
        }
    }
}
