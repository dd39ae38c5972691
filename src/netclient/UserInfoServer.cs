using Weiqi.Info;

namespace netclient
{
    /// <summary>
    /// A user's record as the server keeps it: the account data, then the Go data.
    /// </summary>
    public class UserInfoServer
    {
        public UserInfoClient uc = new UserInfoClient();
        public GoField goField = new GoField();

        public static UserInfoServer Read(JServerReader jreader)
        {
            UserInfoServer u = new UserInfoServer();
            u.uc = UserInfoClient.Read(jreader);
            u.goField = GoField.Read(jreader);
            return u;
        }

        public static void Write(JServerWriter writer, UserInfoServer u)
        {
            UserInfoClient.Write(writer, u.uc);
            GoField.Write(writer, u.goField);
        }
    }
}
