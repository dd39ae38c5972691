/*
 * Lets an admin type a command and send it through an assigned NetCommand, by pressing Enter in
 * the input box or clicking the button. Both paths pass BoolFlag.no, the box text, -6 and an empty
 * string to Message, then clear the box. LangStrSet sets the button caption.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using netclient;
using MyLang;

namespace Weiqi.Admin
{
    /// <summary>
    /// ServerCommand.xaml 的交互逻辑
    /// </summary>
    public partial class ServerCommand : UserControl
    {
        public ServerCommand()
        {
            InitializeComponent();
        }
        public void LangStrSet(LangStr lang)
        {
            this._send.Content = lang.Send;
        }
        private void _input_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                if (NetCommand != null)
                {

                    NetCommand.Message(BoolFlag.no, this._input.Text, -6, "");
                    // Cleared only after a send, so typed text stays when no NetCommand is set.
                    this._input.Text = "";
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (NetCommand != null)
            {

                NetCommand.Message(BoolFlag.no, this._input.Text, -6, "");
                this._input.Text = "";
            }
            
        }
        /// <summary>
        /// Null until the host assigns NetCommand; while null, input is ignored.
        /// </summary>
        NetCommand netCommand;
        /// <summary>
        /// 网络通信类
        /// </summary>
        public NetCommand NetCommand
        {
            get { return netCommand; }
            set { netCommand = value; }
        }
        
    }
}
