using netclient;

namespace Weiqi.Info
{
    /// <summary>
    /// The Go data of one login session. It holds no field, and Read consumes nothing.
    /// </summary>
    public class GoTmpField
    {
        public static GoTmpField Read(JServerReader jreader)
        {
            return new GoTmpField();
        }
    }
}
