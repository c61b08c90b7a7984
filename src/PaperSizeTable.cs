/// <summary>
/// Paper sizes in tenths of a millimetre, indexed by EffectSettings. The first entry is no paper
/// size: below 10 the canvas keeps the measured edge lengths of the four points (that radio also
/// disables the density box). The files tell no more than the unit and A4's width (2100) in their
/// example, so the other two are A4 and US Letter.
/// </summary>
internal static class PaperSizeTable
{
    public static readonly Size[] Sizes =
    {
        new Size(0, 0),
        new Size(2100, 2970),
        new Size(2159, 2794),
    };
}
