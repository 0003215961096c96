namespace ELBETO.AsureID.SDK
{
    /// <summary>
    /// The printed sides of a template. Template reads it by name from the stored
    /// CardNumberOfSides, so it carries the same names.
    /// </summary>
    public enum CardSides
    {
        Single = 1,
        Dual = 2,
        One = Single,
        OneSide = Single,
        SingleSided = Single,
        singleSided = Single,
        SIDE1 = Single,
        Two = Dual,
        TwoSided = Dual,
        TwoSides = Dual,
        twoSided = Dual,
        DualSided = Dual,
        Double = Dual,
        DoubleSided = Dual,
        SIDE2 = Dual
    }
}
