/*
 * Provides bet limits per game type and a few client settings. MaxBetQuantity and MinBetQuantity
 * switch on the global Static_RuntimeVariable.SelectedGameType, and for some game types also on
 * the chance type ID passed in. MinTotalBet uses the game type alone. A game type or chance ID
 * that a switch does not list yields 0 from the max and min methods, so results depend on which
 * game is selected when the call runs.
 */
namespace Static
{
    public static class Static_SettingsVariable
    {
        /// <summary>
        /// For example, Triple_Chance returns 1000 for chance 2, 100 for chance 3 and 0 for chance
        /// 4.
        /// </summary>
        public static System.Int32 MaxBetQuantity(System.Int32 ChanceTypeID)
        {
            switch (Static_RuntimeVariable.SelectedGameType)
            {
                // Stacked case labels with no statements between them share the next return, and
                // every group ends in a return because C# allows no fall-through after a
                // statement.
                case GameType.Spin_to_Win:
                case GameType.Spin2WinTwist:
                    return 10000;
                case GameType.Andar_Bahar:
                case GameType.DoubleTwist:
                    // Chance types 1 and 2 share 10000, type 3 drops to 999, and any other value
                    // gives 0.
                    return ChanceTypeID switch
                    {
                        1 => 10000,
                        2 => 10000,
                        3 => 999,
                        _ => 0,
                    };
                case GameType.Triple_Chance:
                case GameType.TripleTwist:
                    return ChanceTypeID switch
                    {
                        1 => 10000,
                        2 => 1000,
                        3 => 100,
                        _ => 0,
                    };
                case GameType.Amerikan_Roulette:
                    return 5000;
                case GameType.European_Roulette:
                case GameType.RouletteSpin:
                    return 5000;
                case GameType.Mini_Roulette:
                    return 5000;
                case GameType.Card_Joker:
                    return 10000;
                case GameType.Card_16:
                case GameType.Card16Twist:
                    return 10000;
                case GameType.Card_24:
                    return 10000;
                case GameType.Card_12Twist:
                    return 10000;
                case GameType.Card52:
                    return 10000;
                case GameType.LC10:
                case GameType.LC12:
                case GameType.LCHorse:
                case GameType.Card120:
                case GameType.LCard:
                    return 10000;
                case GameType.G4D:
                case GameType.G2D:
                    return 999;
                case GameType.G100D:
                    return 999;
                // G220 lists only chance types 1 and 2, with the lower cap of 100 on type 1.
                case GameType.G220:
                    return ChanceTypeID switch
                    {
                        1 => 100,
                        2 => 1000,
                        _ => 0,
                    };
            }

            // Reached for game types the switch does not list.
            return 0;
        }

        /// <summary>
        /// The chance type matters only for the three roulette types, Mini_Roulette and the two
        /// twist card types; every other listed type returns a fixed value.
        /// </summary>
        public static System.Int32 MinBetQuantity(System.Int32 ChanceTypeID)
        {
            switch (Static_RuntimeVariable.SelectedGameType)
            {
                case GameType.Spin_to_Win:
                case GameType.Triple_Chance:
                case GameType.Card_Joker:
                case GameType.Card_16:
                case GameType.Card_24:
                case GameType.DoubleTwist:
                case GameType.TripleTwist:
                case GameType.Card52:
                case GameType.Spin2WinTwist:
                case GameType.Card120:
                    return 1;
                case GameType.Amerikan_Roulette:
                case GameType.European_Roulette:
                case GameType.RouletteSpin:
                    // Chance 1 gives 2, and any other value, including 0 or a negative one, gives
                    // 10.
                    return ChanceTypeID switch
                    {
                        1 => 2,
                        _ => 10,
                    };
                case GameType.Mini_Roulette:
                    // Same shape as the roulette case, but chance 1 gives 5.
                    return ChanceTypeID switch
                    {
                        1 => 5,
                        _ => 10,
                    };
                case GameType.Card_12Twist:
                case GameType.Card16Twist:
                    return ChanceTypeID switch
                    {
                        1 => 2,
                        _ => 10,
                    };
                case GameType.LC10:
                case GameType.LC12:
                case GameType.LCHorse:
                case GameType.LCard:
                    return 10;
                case GameType.Andar_Bahar:
                    return 1;
                case GameType.G4D:
                case GameType.G2D:
                case GameType.G220:
                    return 1;
                case GameType.G100D:
                    return 1;
            }


            // Game types not listed get a minimum of 0.
            return 0;
        }

        /// <summary>
        /// Card_Joker, Card_16 and G220 need a total of 10. Every other type, including ones not
        /// listed, needs 1, unlike the max and min methods, which return 0 by default.
        /// </summary>
        public static System.Int32 MinTotalBet()
        {
            return Static_RuntimeVariable.SelectedGameType switch
            {
                GameType.Card_Joker => 10,
                GameType.Card_16 => 10,
                GameType.G220 => 10,
                _ => 1,
            };
        }

        /// <summary>
        /// Settable, so a value assigned at run time replaces the initializer for the rest of the
        /// process. The pass and the salt are separate properties.
        /// </summary>
        public static System.String ZPlayerPrefsPass { get; set; } = "YOUR_PREFS_PASSWORD";

        public static System.String ZPlayerPrefsSalt { get; set; } = "YOUR_PREFS_SALT";

        /// <summary>
        /// Single-precision values whose units depend on the code that reads them; each can be
        /// reassigned at run time.
        /// </summary>
        public static System.Single LastBetBeforeDrawTime { get; set; } = 5f;

        public static System.Single PopupShowTime { get; set; } = 2f;

        public static System.Single WinMsgShowTime { get; set; } = 4f;
    }
}
