/*
 * Holds one user's account record and rebuilds it from a reader by taking five strings and then
 * one integer in turn.
 */
namespace netclient{
    public class UseInfoClient
    {
        public string name;
        public string password;
        public string email_addr="";
        public string introduce="";
        public string sign_in="";
        public int money;
        public static UseInfoClient read(JServerReader jreader)
        {
            UseInfoClient b = new UseInfoClient();
            // The reads must follow the order the values sit in the stream, since swapping any two
            // would put data in the wrong fields.
            b.name=jreader.ReadString();
            b.password=jreader.ReadString();
            b.email_addr=jreader.ReadString();
            b.introduce=jreader.ReadString();
            b.sign_in=jreader.ReadString();
            b.money=jreader.ReadInt();
            return b;
        }
    }
}
