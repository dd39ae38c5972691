/*
 * Combines a user's server record and temporary record, read from the stream in that order, and
 * answers how another user or level relates to this one. The level tests compare this user's
 * CurrentLevel with a given level, and the relation tests scan the friend, dislike, worship and
 * concern lists by name.
 */
using System;

using netclient;

namespace Weiqi.Info
{
    public class UserAllInfo
    {
        private UserInfoServer info;
        private UserTmpInfo tmpInfo;

        public static UserAllInfo Read(JServerReader jreader)
        {
            UserAllInfo uai = new UserAllInfo();

            uai.Info = UserInfoServer.Read(jreader);
            uai.TmpInfo = UserTmpInfo.Read(jreader);

            return uai;
        }

        public netclient.UserInfoServer Info
        {
            get { return info; }
            set { info = value; }
        }
        
        public UserTmpInfo TmpInfo
        {
            get { return tmpInfo; }
            set { tmpInfo = value; }
        }

        /// <summary>
        /// The three level tests split on the sign of CurrentLevel.Compare(lv): zero for same,
        /// negative for up, positive for down, so exactly one of them is true for any lv.
        /// </summary>
        public bool IsSameLevel(GoLevel lv)
        {
            if (Info.goField.CurrentLevel.Compare(lv) == 0)
                return true;
            else
                return false;
        }
        public bool IsUpLevel(GoLevel lv)
        {
            if (Info.goField.CurrentLevel.Compare(lv) < 0)
                return true;
            else
                return false;
        }
        public bool IsDownLevel(GoLevel lv)
        {
            if (Info.goField.CurrentLevel.Compare(lv) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Each relation test walks its list and matches names with string.Equals, which is
        /// case-sensitive; an empty list or a name with no match gives false.
        /// </summary>
        public bool IsFriend(string name)
        {
            foreach (Person person in Info.goField.Relations.Friend)
            {
                if (person.Name.Equals(name))
                    return true;
            }
            return false;
        }
        public bool IsDislike(string name)
        {
            foreach (Person person in Info.goField.Relations.Dislike)
            {
                if (person.Name.Equals(name))
                    return true;
            }
            return false;
        }
        public bool IsWorship(string name)
        {
            foreach (Person person in Info.goField.Relations.Worship)
            {
                if (person.Name.Equals(name))
                    return true;
            }
            return false;
        }
        public bool IsConcern(string name)
        {
            foreach (Person person in Info.goField.Relations.Concern)
            {
                if (person.Name.Equals(name))
                    return true;
            }
            return false;
        }

    }
}
