/*
 * Decodes one server message: a signed byte type tag, followed by a body read by the matching
 * type's Read.
 */
using System.Windows;
using Weiqi.Info;

namespace netclient
{
	public class GameServerResponse
	{
		public GameServerResponseType type;
		public GameClientRequest request;
		public GameRecord record;
		public GameOperation operation;
		public static GameServerResponse Read(JServerReader jreader)
		{
			GameServerResponse res = new GameServerResponse();
			res.type = (GameServerResponseType)jreader.ReadSbyte();
			// Only the field for the tag is set; a tag not listed here leaves all three fields
			// null.
			switch(res.type)
			{
				case GameServerResponseType.request:
				res.request = GameClientRequest.Read(jreader);
				break;
				case GameServerResponseType.game_begin:
				res.record = GameRecord.Read(jreader);
				break;
				case GameServerResponseType.game_operation:
				res.operation = GameOperation.Read(jreader);
				break;
			}
			return res;
		}
	}
}
