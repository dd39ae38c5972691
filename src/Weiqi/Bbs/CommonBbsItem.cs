/*
 * Defines the Bbs message types: an item header, an item body, the item pairing them, a request
 * and a result. Each class reads its fields from a JServerReader, and some write them to a
 * JServerWriter, in a fixed order, so both ends of a message must use the same field sequence.
 * CommonBbsResultData reads a leading type code and uses it to choose which fields follow.
 * CommonBbsItem reads and writes its header before its body, and its setters create the header or
 * body when it is missing.
 */
using System;
using netclient;

namespace Weiqi.Bbs
{
    /// <summary>
    /// Item body; meatData is its only field, and Write sends it as a single string.
    /// </summary>
    public class CommonBbsItemBody
    {
        public string meatData = "";

        /// <summary>
        /// Returns a new body without consuming anything from rin, so meatData keeps its empty
        /// default and the stream position is unchanged.
        /// </summary>
        public static CommonBbsItemBody Read(JServerReader rin)
        {
                CommonBbsItemBody ret = new CommonBbsItemBody();

                return ret;
        }

        public static void Write(JServerWriter rout, CommonBbsItemBody data)
        {
                rout.Write(data.meatData);
        }        
    }

    /// <summary>
    /// Item header; Read and Write handle its seven fields, and setTitle and setAuthor enforce the
    /// length limits below.
    /// </summary>
    public class CommonBbsItemInfo
    {
        /// <summary>
        /// These limits are public static fields, so their values are shared by every instance.
        /// </summary>
        public static int TITLE_MAX_LENGTH = 60;
        public static int AUTHOR_MAX_LENGTH = 20;

        public string author = "";
        public string title = "";
        public int itemNumber = 0;
        public DateTime createTime;
        public int readCounter = 0;
        public string flag = "";
        /// <summary>
        /// CommonBbsItem.setBody sets size to the body's character count.
        /// </summary>
        public int size = 0;

        /// <summary>
        /// Fields are read in the order itemNumber, author, createTime, title, readCounter, flag,
        /// size. Write below emits the same order, and changing only one of the two sequences would
        /// misalign every later field in the stream.
        /// </summary>
        public static CommonBbsItemInfo Read(JServerReader rin)
        {
            CommonBbsItemInfo ret = new CommonBbsItemInfo();

            ret.itemNumber = rin.ReadInt();
            ret.author = rin.ReadUTF();
            ret.createTime = rin.ReadDateTime();
            ret.title = rin.ReadUTF();
            ret.readCounter = rin.ReadInt();
            ret.flag = rin.ReadUTF();
            ret.size = rin.ReadInt();

            return ret;
        }

        public static void Write(JServerWriter ro, CommonBbsItemInfo data)
        {
            ro.Write(data.itemNumber);
            ro.Write(data.author);
            ro.Write(data.createTime);
            ro.Write(data.title);
            ro.Write(data.readCounter);
            ro.Write(data.flag);
            ro.Write(data.size);
        }

        /// <summary>
        /// 设置标题
        /// </summary>
        /// <param name="title">用户输入的标题</param>
        /// <returns>标题是否未被截断</returns>
        public bool setTitle(string title)
        {
            // Null or empty input is stored as two spaces and still returns true, so this method
            // never leaves the title empty. A 60-character title is stored whole and returns true;
            // a 75-character one keeps its first 60 and returns false.
            if (title == null || title == "")
                title = "  ";

            if (title.Length <= TITLE_MAX_LENGTH)
            {
                this.title = title;
                return true;
            }
            else
            {
                // Over-long titles keep TITLE_MAX_LENGTH characters.
                this.title = title.Substring(0, TITLE_MAX_LENGTH);
                return false;
            }
        }

        /// <summary>
        /// 设置作者
        /// </summary>
        /// <param name="author">用户输入的作者</param>
        /// <returns>作者是否未被截断</returns>
        public bool setAuthor(string author)
        {
            // Unlike setTitle, there is no null check, so a null author throws on Length.
            // Over-long names keep AUTHOR_MAX_LENGTH characters.
            if (author.Length <= AUTHOR_MAX_LENGTH)
            {
                this.author = author;
                return true;
            }
            else
            {
                this.author = author.Substring(0, AUTHOR_MAX_LENGTH);
                return false;
            }
        }
    }

    /// <summary>
    /// Pairs a header with a body. Both start null and are filled by Read or by the setters below.
    /// </summary>
    public class CommonBbsItem
    {
        public CommonBbsItemInfo info;
        public CommonBbsItemBody data;
        
        /// <summary>
        /// Reads the header and then the body, mirroring the order used by Write.
        /// </summary>
        public static CommonBbsItem Read(JServerReader rin)
        {
            CommonBbsItem ret = new CommonBbsItem();
            ret.info = CommonBbsItemInfo.Read(rin);
            ret.data = CommonBbsItemBody.Read(rin);

            return ret;
        }

        public static void Write(JServerWriter rout, CommonBbsItem data)
        {
            CommonBbsItemInfo.Write(rout, data.info);
            CommonBbsItemBody.Write(rout, data.data);
        }

        /// <summary>
        /// Reads through info without a null check, so info must already be set by Read or a
        /// setter; getBody and getNumber likewise need data and info.
        /// </summary>
        public string getTitle()
        {
            return this.info.title;
        }

        /// <summary>
        /// Assigns the title directly, so the two-space replacement and 60-character cut of
        /// CommonBbsItemInfo.setTitle do not apply; setAuthor below likewise skips the author
        /// limit.
        /// </summary>
        public void setTitle(string t)
        {
            if (this.info == null)
                this.info = new CommonBbsItemInfo();
            this.info.title = t;
        }

        public void setAuthor(string t)
        {
            if (this.info == null)
                this.info = new CommonBbsItemInfo();
            this.info.author = t;
        }

        /// <summary>
        /// Keeps info.size in step with the body: size becomes t.Length, the UTF-16 character
        /// count, so a 12-character body gives 12. A null t throws when Length is read, after
        /// meatData has already been set to null.
        /// </summary>
        public void setBody(string t)
        {
            if (this.data == null)
                this.data = new CommonBbsItemBody();
            this.data.meatData = t;
            if (this.info == null)
                this.info = new CommonBbsItemInfo();
            this.info.size = t.Length;
        }

        public string getBody()
        {
            return this.data.meatData;
        }

        public int getNumber()
        {
            return this.info.itemNumber;
        }

        public CommonBbsItemInfo getInfo()
        {
            return this.info;
        }
    }

    /// <summary>
    /// Read consumes type, topicName, pageNumber, itemNumber and then a full item; sourceTopicName
    /// and destTopicName keep their null defaults.
    /// </summary>
    public class CommonBbsDataRequest
    {
        public CommonBbsDataRequestType type;
        public string topicName = "";
        public int pageNumber = 0;
        public int itemNumber = 0;
        public CommonBbsItem item = null;
        public string sourceTopicName = null;
        public string destTopicName = null;

        public static CommonBbsDataRequest Read(JServerReader rin)
        {
            CommonBbsDataRequest ret = new CommonBbsDataRequest();

            // The signed byte is cast directly to the enum, so a code with no named member still
            // produces a value.
            ret.type = (CommonBbsDataRequestType)rin.ReadSbyte();
            ret.topicName = rin.ReadUTF();
            ret.pageNumber = rin.ReadInt();
            ret.itemNumber = rin.ReadInt();
            ret.item = CommonBbsItem.Read(rin);

            return ret;
        }
    }

    public class CommonBbsResultData
    {
        public CommonBbsDataRequestType type = CommonBbsDataRequestType.NOOP;
        public string topicName = "";
        public int pageNumber = 0;
        public int commonBbsItemNumber = 0;
        public CommonBbsItem commonBbsData = null;
        public CommonBbsItemInfo[] index = null;
        public string[] allTopic = null;
        public CommonBbsItemInfo itemInfo = null;

        public static CommonBbsResultData Read(JServerReader rin)
        {
            CommonBbsResultData ret = new CommonBbsResultData();

            // The type code decides which fields follow. Each case reads only its own fields, and
            // any other code, NOOP included, reads nothing more and leaves the defaults.
            ret.type = (CommonBbsDataRequestType)rin.ReadSbyte();
            switch (ret.type)
            {
                case CommonBbsDataRequestType.CREATE_TOPIC:
                    ret.topicName = rin.ReadUTF();
                    break;
                case CommonBbsDataRequestType.DEL_TOPIC:
                    ret.topicName = rin.ReadUTF();
                    break;
                case CommonBbsDataRequestType.ADD_ITEM:
                    ret.topicName = rin.ReadUTF();
                    ret.itemInfo = CommonBbsItemInfo.Read(rin);
                    break;
                case CommonBbsDataRequestType.DEL_ITEM:
                    ret.topicName = rin.ReadUTF();
                    ret.commonBbsItemNumber = rin.ReadInt();
                    break;
                case CommonBbsDataRequestType.GET_ITEM:
                    ret.topicName = rin.ReadUTF();
                    // For GET_ITEM the item number comes after the full item, not before it.
                    ret.commonBbsData = CommonBbsItem.Read(rin);
                    ret.commonBbsItemNumber = rin.ReadInt();
                    break;
                case CommonBbsDataRequestType.GET_ITEM_INDEX_IN_TOPIC:
                    ret.topicName = rin.ReadUTF();
                    ret.pageNumber = rin.ReadInt();
                    // A short count precedes the headers; a count of 0 gives an empty array, not
                    // null.
                    short count = rin.ReadShort();
                    ret.index = new CommonBbsItemInfo[count];
                    for (short x = 0; x < count; x++)
                    {
                        ret.index[x] = CommonBbsItemInfo.Read(rin);
                    }
                    break;
                case CommonBbsDataRequestType.GET_ALL_TOPIC:
                    ret.topicName = rin.ReadUTF();
                    // The topic list is prefixed by a short count, and that many strings follow.
                    ret.allTopic = new string[rin.ReadShort()];
                    for (int x = 0; x < ret.allTopic.Length; x++)
                    {
                        ret.allTopic[x] = rin.ReadUTF();
                    }
                    break;
                default:
                    break;
            }

            return ret;
        }
    }
}
