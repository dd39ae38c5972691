namespace Weiqi.Info
{
    using System.Collections.ObjectModel;

    public class Room
    {
        public int RoomNumber
        {
            get;
            set;
        }
        public string Title
        {
            get;
            set;
        }
        public string Info
        {
            get;
            set;
        }
        public bool IsLocked(){
			// Null and empty both mean unlocked; any other password, even whitespace, locks the
			// room.
			if(Passwd == null || Passwd.Length ==0)			
				return false;
			else
				return true;
		}

        public string Passwd
        {
            get;
            set;
        }

        public RoomStatus Status
        {
            get;
            set;
        }

        /// <summary>
        /// Created once and never replaced, so bindings keep seeing member adds and removes.
        /// </summary>
        private ObservableCollection < UserInfoHead >  _members = new ObservableCollection<UserInfoHead>();
        public ObservableCollection < UserInfoHead > Members
        {
            get
            {
                return _members;
            }
        }

        private GameRecord Game
        {
            get;
            set;
        }
    }
}
