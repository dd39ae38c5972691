/*
 * The response codes are 0 to 3, with none at the default value 0.
 */
namespace netclient
{
    public enum GameServerResponseType : System.SByte
    {
		none,request, game_begin, game_operation
    }
}
