/*
 * Windows release names from before XP through Windows 10.
 */
namespace AoComponents.Helpers
{
    public enum WindowsName
    {
        WindowsVeryOld,
        WindowsXP,
        WindowsVista,
        Windows7,
        Windows8,
        Windows81,
        Windows10
    }
}
