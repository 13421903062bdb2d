namespace Static
{
    /// <summary>
    /// Game types; the value is the server's GameTypeID, so Spin_to_Win, Andar_Bahar, G220 and G100D
    /// keep the IDs the scene table and the lobby use.
    /// </summary>
    public enum GameType
    {
        Spin_to_Win = 1,
        Andar_Bahar = 2,
        G4D = 3,
        G2D = 4,
        Triple_Chance = 5,
        TripleTwist = 6,
        DoubleTwist = 7,
        Spin2WinTwist = 8,
        Amerikan_Roulette = 9,
        European_Roulette = 10,
        Mini_Roulette = 11,
        RouletteSpin = 12,
        Card_Joker = 13,
        Card_16 = 14,
        Card16Twist = 15,
        Card_24 = 16,
        Card_12Twist = 17,
        Card52 = 18,
        Card120 = 19,
        LC10 = 20,
        LC12 = 21,
        LCHorse = 22,
        LCard = 23,
        G220 = 34,
        G100D = 40
    }
}
