/*
 * Connect is 0 and DisConnect is 1, and NetWorkStatusReport is the callback that receives a status
 * value.
 */
namespace netclient
{
    public enum NetWorkStatus
    {
        Connect = 0, DisConnect=1
    }
    public delegate void NetWorkStatusReport(NetWorkStatus s);

}
