/*
 * Bit flags: Top, Center and Bottom combine by OR; None is 0.
 */
namespace Invector
{
    [System.Flags]
    public enum HitBarPoints
    {
        None = 0,
        Top = 1 << 0,
        Center = 1 << 1,
        Bottom = 1 << 2
    }
}
