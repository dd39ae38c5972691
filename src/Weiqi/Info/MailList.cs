/*
 * Builds a MailList from a server reader. It consumes a fixed layout of two leading ints, then an
 * inbox count and that many mails, then an outbox count and its mails, appending each mail in the
 * order it is read.
 */
using System.Collections.Generic;
using netclient;

namespace Weiqi.Info
{
    public class MailList
    {
        public static MailList Read(JServerReader reader)
        {
            // These two values are read and discarded. They still have to be consumed so the inbox
            // count that follows is read from the right place.
            reader.ReadInt();
            reader.ReadInt();

            // read inbox
            MailList mailList = new MailList();
            // A count of zero or less skips the loop and leaves that box empty.
            int size = reader.ReadInt();
            for (int inx = 0; inx < size; inx++)
            {
                Mail mail = Mail.Read(reader);
                mailList.InBox.AddLast(mail);
            }

            // read outbox
            size = reader.ReadInt();
            for (int inx = 0; inx < size; inx++)
            {
                Mail mail = Mail.Read(reader);
                mailList.OutBox.AddLast(mail);
            }

            return mailList;
        }

        public LinkedList<Mail> InBox = new LinkedList<Mail>();
        public LinkedList<Mail> OutBox = new LinkedList<Mail>();
    }
}
