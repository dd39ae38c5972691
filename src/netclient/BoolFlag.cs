/*
 * yes is 0 and no is 1, so default(BoolFlag) means yes.
 */
namespace netclient
{
    public enum BoolFlag : System.SByte
    {
        yes = 0, no
    }
}
