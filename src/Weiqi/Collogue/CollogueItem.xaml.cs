/*
 * A chat pane control. Pressing Enter in the input box or clicking Send passes the typed text to
 * NetCommand as a talk message tagged with UserName, then shows it locally under the player's own
 * name from NetContext. Close asks the main window, reached through NetContext.Root, to close the
 * selection. NetContext and NetCommand must both be assigned before these handlers run.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Weiqi.Info;
using MyLang;

namespace Weiqi.Collogue
{
    /// <summary>
    /// CollogueItem.xaml の相互作用ロジック
    /// </summary>
    public partial class CollogueItem : UserControl
    {
        public CollogueItem()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Sets the Send and Close button captions from the current language strings.
        /// </summary>
        public void LangStrSet(LangStr lang)
        {
            _send.Content = lang.Send;
            _close.Content = lang.Room_Button_Pane_Exit;
        }
        string user_name; public string UserName{get{return user_name;} set{user_name=value;}}
        public void AppendMessage(string sender,string Message)
        {
        }
        private void _input_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                // Without a NetCommand the key press is ignored, so nothing is sent, shown or
                // cleared.
                if (NetCommand != null)
                {
                    NetCommand.Message(netclient.BoolFlag.no,_input.Text,Info.MessageCode.talk,UserName);
                    // Only non-empty text is shown and cleared; for example, name "Li" and input
                    // "hi" append "Li : hi" followed by a carriage return.
                    if (_input.Text.Length > 0)
                    {
                        _display.AppendText(NetContext.MyInfoHead.Name + " : " + _input.Text+"\r");
                        _display.ScrollToEnd();
                        _input.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Performs the same send, show and clear steps as pressing Enter.
        /// </summary>
        private void Send_Button_Click(object sender, RoutedEventArgs e)
        {
            if (NetCommand != null)
            {
                NetCommand.Message(netclient.BoolFlag.no, _input.Text, Info.MessageCode.talk, UserName);
                if (_input.Text.Length > 0)
                {
                    _display.AppendText(NetContext.MyInfoHead.Name + " : " + _input.Text + "\r");
                    _display.ScrollToEnd();
                    _input.Text = "";
                }
            }
        }

        private void Close_Button_Click(object sender, RoutedEventArgs e)
        {
            // NetContext.Root must be a WeiqiClient here, or the cast throws.
            galsato.WeiqiClient wc = (galsato.WeiqiClient)(NetContext.Root);
            wc._mainGui.CloseSelect();
        }

        WeiqiNetContext net_context;
        public WeiqiNetContext NetContext { get { return net_context; } set { net_context = value; } }
        netclient.NetCommand net_command; public netclient.NetCommand NetCommand { get { return net_command; } set { net_command = value; } }
    }
}
