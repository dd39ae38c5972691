/*
 * Declares a progress-display contract with methods to set a total, report amounts or percentages,
 * and show, hide or close the display. It also declares delegates for sending a ClientRequest and
 * for quitting, and a two-state RoomStatus.
 */
using System.Windows.Forms;

namespace netclient
{
    public interface ProcessReport
    {
        void reportCurrent(long current);
        void setTotal(long total);
        void closeDisplay();
        void displayIt();
        void hideIt();
        void reportCurrentPrecent(int percent);
    }
    public delegate void SendClientRequest(ClientRequest c);
    public delegate void QuitApplication();
    public enum RoomStatus : sbyte { idle = 0, in_game }
}
