/*
 * Serializes a game client request as a one-byte signed type tag followed by a payload chosen by
 * the tag. Read mirrors Write step for step, so the two switches must list the same cases in the
 * same way.
 */
using Weiqi.Info;

namespace netclient
{
    public class GameClientRequest
    {
        public GameClientRequestType type;
        public GameRule rule;
        public GameOperation op;

        public static void Write(JServerWriter jwriter, GameClientRequest r)
        {
            jwriter.Write((sbyte)r.type);
            // The four rule types carry a GameRule, game_operation carries a GameOperation, and
            // any other type is sent as the tag alone.
            switch (r.type)
            {
                case GameClientRequestType.send_rule:
                case GameClientRequestType.modify_rule:
                case GameClientRequestType.refuse_rule:
                case GameClientRequestType.agree_rule:
                    GameRule.Write(jwriter, r.rule);
                    break;
                case GameClientRequestType.game_operation:
                    GameOperation.Write(jwriter, r.op);
                    break;
            }
        }

        public static GameClientRequest Read(JServerReader jreader)
        {
            // Whichever of rule and op the tag does not call for is left unset.
            GameClientRequest r = new GameClientRequest();
            r.type = (GameClientRequestType)jreader.ReadSbyte();
            switch (r.type)
            {
                case GameClientRequestType.send_rule:
                case GameClientRequestType.modify_rule:
                case GameClientRequestType.refuse_rule:
                case GameClientRequestType.agree_rule:
                    r.rule = GameRule.Read(jreader);
                    break;
                case GameClientRequestType.game_operation:
                    r.op = GameOperation.Read(jreader);
                    break;
            }

            return r;
        }
    }
}
