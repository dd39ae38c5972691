using netclient;

namespace Weiqi.Info
{
    /// <summary>
    /// The Go data of one login session. The server sends none of its own yet, so Read consumes
    /// nothing.
    /// </summary>
    public class GoTmpField
    {
        public static GoTmpField Read(JServerReader jreader)
        {
            return new GoTmpField();
        }
    }
}
