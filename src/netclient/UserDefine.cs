/*
 * Holds one user's client preferences (language, remembered login name and password, quiet-room
 * flag, board and color-ball defaults) in one serializable object that is written to and read from
 * a file with SoapFormatter. SoapFormatter stores fields, not properties, so the password goes to
 * the file only in the protected Base64 form that the Passwd setter keeps in its field. Loading
 * never throws: any failure gives a freshly built object with defaults.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Windows;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security.Cryptography;
using System.Text;

namespace netclient
{
    [Serializable()]
    public class UserDefine
    {
        /// <summary>
        /// SoapFormatter does not run this constructor when deserializing, so these defaults apply
        /// only to new objects and to the fallback used by LoadFromSoapFile.
        /// </summary>
        public UserDefine()
        {
            ColorBallLocalDefault = new ColorBallUserSelect();
            WeiqiBoardDefault = new WeiqiBoardUserSelect();
            WeiqiRuleDefault = new WeiqiBoardUserSelect();
            Lang = MyLang.Language.chinese_simple;
        }
        /// <summary>
        /// 使用windows soap 协议保存对象数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="fileName"></param>
        public static void SaveToSoapFile(UserDefine data, string fileName)
        {
                SoapFormatter soapFormatter = new SoapFormatter();
                // FileMode.Create overwrites any existing file, and FileShare.None blocks other
                // opens while writing. Errors here are not caught and reach the caller.
                using (Stream fStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None)) 
                    soapFormatter.Serialize(fStream, data);
        }
        /// <summary>
        /// 读取soap 格式文件，反序列化
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static UserDefine LoadFromSoapFile(string fileName)
        {
            // Built before the read so there is a value to return when the read fails.
            UserDefine userDefine= new UserDefine();
             try
            {
                SoapFormatter soapFormatter = new SoapFormatter();
                using (Stream fStream = File.OpenRead(fileName)) 
                    userDefine = (UserDefine)soapFormatter.Deserialize(fStream);
            }
            catch (Exception)
            {
            }
            // If the file is missing, unreadable or does not hold a UserDefine, the exception is
            // swallowed and the caller gets the defaults from above, with no sign of the error.
            return userDefine;         
        }

        //当地的语言，为下次登录作选择
        MyLang.Language lang;
        /// <summary>
        /// 当地的语言，为下次登录作选择
        /// </summary>
        public MyLang.Language Lang
        {
            get { return lang; }
            set { lang = value; }
        }

        //用户名
        string userName;
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        //密码, kept protected for the current Windows user, so the file never holds it in clear
        string passwd;
        /// <summary>
        /// 密码. A file written before it was protected holds it plain and is still read.
        /// </summary>
        public string Passwd
        {
            get
            {
                // Null and empty are stored unchanged by the setter, so they pass straight
                // through.
                if (string.IsNullOrEmpty(passwd)) return passwd;
                try
                {
                    // Reverses the setter: Base64 text to bytes, DPAPI unprotect for the current
                    // Windows user, then UTF-8 decode. Only the same Windows account can unprotect
                    // the value.
                    return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(passwd), null, DataProtectionScope.CurrentUser));
                }
                catch (Exception)
                {
                    // Base64 decoding or unprotecting fails on old plain text. It also fails on a
                    // value protected under another Windows account, which returns the Base64 text
                    // itself.
                    return passwd;
                }
            }
            set
            {
                // Every non-empty value is UTF-8 encoded, protected, and kept as Base64 so it
                // serializes as text.
                passwd = string.IsNullOrEmpty(value) ? value
                    : Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser));
            }
        }

        //是否记住用户名
        bool isKeepUserName;
        /// <summary>
        /// 是否记住用户名
        /// </summary>
        public bool IsKeepUserName
        {
            get { return isKeepUserName; }
            set { isKeepUserName = value; }
        }

        //是否记住密码
        bool isKeepPasswd;
        /// <summary>
        /// 是否记住密码
        /// </summary>
        public bool IsKeepPasswd
        {
            get { return isKeepPasswd; }
            set { isKeepPasswd = value; }
        }

        //包厢进来，无声音
        bool isRoomQuiet;
        /// <summary>
        /// 包厢进来，无声音
        /// </summary>
        public bool IsRoomQuiet
        {
            get { return isRoomQuiet; }
            set { isRoomQuiet = value; }
        }

        //包厢围棋棋盘显示风格默认设置
        WeiqiBoardUserSelect weiqiBoardDefault;
        /// <summary>
        /// 包厢围棋棋盘显示风格默认设置
        /// </summary>
        public WeiqiBoardUserSelect WeiqiBoardDefault
        {
            get { return weiqiBoardDefault; }
            set { weiqiBoardDefault = value; }
        }

        //包厢围棋单双比数（通用）默认设置
        WeiqiBoardUserSelect weiqiRuleDefault;
        /// <summary>
        /// 包厢围棋单双比数（通用）默认设置
        /// </summary>
        public WeiqiBoardUserSelect WeiqiRuleDefault
        {
            get { return weiqiRuleDefault; }
            set { weiqiRuleDefault = value; }
        }

        //包厢七彩球玩法默认设置
        ColorBallUserSelect colorBallLocalDefault;
        /// <summary>
        /// 包厢七彩球玩法默认设置
        /// </summary>
        public ColorBallUserSelect ColorBallLocalDefault
        {
            get { return colorBallLocalDefault; }
            set { colorBallLocalDefault = value; }
        }       
    }

    [Serializable()]
    public class ColorBallUserSelect
    {
        public ColorBallUserSelect()
        {
            // New selections start in child mode.
            Mode = ColorBall.ColorBallMode.child;
        }
        ColorBall.ColorBallMode mode;
        public ColorBall.ColorBallMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }
    }
}
