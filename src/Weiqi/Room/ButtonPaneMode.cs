/*
 * The four modes are numbered from 1, so the default value 0 names none of them.
 */
namespace Weiqi.Room
{
    public enum ButtonPaneMode : sbyte
    {
        InGame=1,
        SeeGame=2,
        ComputeGame=3,
        StudyGame=4,
    }
}
