/*
 * Reads a user's temporary Go data from the server stream.
 */
using netclient;

namespace Weiqi.Info
{
    public class UserTmpInfo
    {
        public GoTmpField goTmpField;

        public static UserTmpInfo Read(JServerReader jreader)
        {
            UserTmpInfo tmp = new UserTmpInfo();
            tmp.goTmpField = GoTmpField.Read(jreader);
            // The date-time and four strings after it are read and dropped so the reader ends past
            // the whole record.
            jreader.ReadDateTime();
            jreader.ReadString();
            jreader.ReadString();
            jreader.ReadString();
            jreader.ReadString();

            return tmp;
        }
    }
}
