/*
 * One page of game records received from the server. Read and Write use the same field order, and
 * Heads turns the page into numbered header rows for display.
 */
using System;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using netclient;

namespace Weiqi.Info {

	/*
	 * 棋譜のリスト
	 * サーバーから送られてくる情報
	 */
	public class GameRecordLists {
		private System.Int32 baseIndex = 0;

		public System.Int32 BaseIndex {
			get { return baseIndex; }
		}

		private System.Collections.Generic.LinkedList<GameRecord> data = new System.Collections.Generic.LinkedList<GameRecord>();

		public System.Collections.Generic.LinkedList<GameRecord> Data {
			get { return data; }
		}

		private UserInfoServer info;

		public UserInfoServer Info {
			get { return info; }
		}

		public ObservableCollection<QiPuInfoHead> Heads {
			get {
				// A new collection is built on each get, with rows numbered from baseIndex+1. A
				// baseIndex of 20 with three records gives 21, 22 and 23.
				ObservableCollection<QiPuInfoHead> ret = new ObservableCollection<QiPuInfoHead>();
				int i = 0;
				QiPuInfoHead h;
				foreach (GameRecord g in data) {
					i++;
					h = g.InfoHead;
					h.Number = (baseIndex+i);
					ret.Add(h);
				}
				return ret;
			}
		}

		public static GameRecordLists Read(JServerReader reader) {
			GameRecordLists lists = new GameRecordLists();
			// Wire order is baseIndex, record count, the records, then the user info. A count of
			// zero or less reads no records.
			lists.baseIndex = reader.ReadInt();
			int size = reader.ReadInt();
			for(int i=0;i<size;++i) {
				GameRecord r = GameRecord.Read(reader);
				lists.data.AddLast(r);
			}
			lists.info = UserInfoServer.Read(reader);
			return lists;
		}

		public static void Write(JServerWriter writer, GameRecordLists page) {
			writer.Write(page.baseIndex);
			writer.Write(page.Data.Count);
			foreach(GameRecord z in page.Data) {
				GameRecord.Write(writer, z);
			}
			UserInfoServer.Write(writer, page.info);
		}
	}
}
