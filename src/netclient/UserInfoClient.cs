/*
 * Holds one client account record and reads or writes it through the server stream. Both sides use
 * the order name, password, email, introduction, sign-in, money, followed by one extra integer.
 */
using System;

namespace netclient
{
    public class UserInfoClient
    {

        // value
        public String name;
        public String password;
        public String email_addr = "";
        public String introduce = "";
        public String sign_in = "";
        public int money;

        // method
        public static UserInfoClient Read(JServerReader jreader)
        {
            UserInfoClient u = new UserInfoClient();
            // read file
            u.name = jreader.ReadString();
            u.password = jreader.ReadString();
            u.email_addr = jreader.ReadString();
            u.introduce = jreader.ReadString();
            u.sign_in = jreader.ReadString();
            u.money = jreader.ReadInt();
            // The trailing integer is read and dropped, so its value never reaches the record.
            jreader.ReadInt();// for compatible

            return u;
        }//Read()

        public static void Write(JServerWriter writer, UserInfoClient uc)
        {
            // write
            writer.Write(uc.name);
            writer.Write(uc.password);
            writer.Write(uc.email_addr);
            writer.Write(uc.introduce);
            writer.Write(uc.sign_in);
            writer.Write(uc.money);
            // Money is written twice to fill the extra integer slot that Read drops.
            writer.Write(uc.money);// for compatible
        }//Write()

    }//class UserInfoClient

}//namespace netclient
