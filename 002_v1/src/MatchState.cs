/// <summary>
/// Define if move reveals symbol or match.
/// </summary>
internal enum MatchState
{
    HasSymbol = 0x01,
    HasMatch = 0x02,
    /// <summary>
    /// HasSymbolAndMatch equals HasSymbol | HasMatch, since 0x01 | 0x02 gives 0x03.
    /// </summary>
    HasSymbolAndMatch = 0x03,
}
