/*
 * The rule negotiation codes are 1 to 4, and then game_operation jumps to 10.
 */
namespace netclient
{
    public enum GameClientRequestType : System.SByte
    {
		send_rule = 1, modify_rule, refuse_rule, agree_rule,
        game_operation = 10
    }
}
