namespace ELBETO.AsureID.CardData
{
    /// <summary>
    /// Maps a record's position in the shown (sorted) order to its index in the record set.
    /// </summary>
    public delegate int SortedIndexResolver(int index);
}
