/*
 * Holds one mail message and moves it to and from the server stream, writing and reading the same
 * seven fields in the same order.
 */
using System;

using netclient;

namespace Weiqi.Info
{
    public class Mail
    {
        bool isread;
        public Mail()
        {
            // A new Mail starts unread; Read then overwrites this flag with the value from the
            // stream.
            IsRead = false;
        }
        public static Mail Read(JServerReader reader)
        {
            // Fields are read in the order Write emits them, so reordering either method alone
            // would assign every later value to the wrong field.
            return new Mail()
            {
                Title = reader.ReadString(),
                Body = reader.ReadString(),
                Sender = reader.ReadString(),
                Recv = reader.ReadString(),
                Time = reader.ReadDateTime(),
                IsRead = reader.ReadBoolean(),
                Number = reader.ReadInt()
            };
        }

        /// <summary>
        /// A null m throws on the first property access, before anything is written.
        /// </summary>
        public static void Write(JServerWriter writer, Mail m)
        {
            writer.Write(m.Title);
            writer.Write(m.Body);
            writer.Write(m.Sender);
            writer.Write(m.Recv);
            writer.Write(m.Time);
            writer.Write(m.IsRead);
            writer.Write(m.Number);
        }

        public bool IsRead { get { return isread; } set { isread = value; } }
        string title;
        public string Title { get { return title; } set { title = value; } }
        string body;
        public string Body { get { return body; } set { body = value; } }
        string sender;
        public string Sender { get { return sender; } set { sender = value; } }
        string recv;
        public string Recv { get { return recv; } set { recv = value; } }
        DateTime time;
        public DateTime Time { get { return time; } set { time = value; } }
        int number;
        public int Number { get { return number; } set { number = value; } }
    }
}
