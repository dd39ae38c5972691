/*
 * Routes each incoming chat message into one tab per sender, reusing that sender's existing tab or
 * opening and selecting a new one.
 */
namespace Weiqi.Collogue{	using System.Windows;	using System.Windows.Controls;
	/// <summary>
	/// CollogueDialog.xaml 的交互逻辑
	/// </summary>
	public partial class CollogueDialog:Window
	{
		public CollogueDialog()
		{
			this.InitializeComponent();
		}
		
		public void Message(string sender , string message)
		{
		    CollogueItem ci;
		    // Every tab's content is cast to CollogueItem, and the first tab whose UserName equals
		    // the sender gets the message.
		    foreach(TabItem t in this._TabRoot.Items)
		    {
		        ci = (CollogueItem)t.Content;
		        if (ci.UserName.Equals(sender))
		        {
		            ci.AppendMessage(sender,message);
		            return;
		        }	
		    }

            // create new TabItem
		    TabItem ti = new TabItem();
		    ci = new CollogueItem();
		    ci.UserName = sender;
		    ti.Header = sender;
		    ti.Content = ci;
		    ci.AppendMessage(sender,message);
		    this._TabRoot.Items.Add(ti);
		    this._TabRoot.SelectedItem = ti;  
		}	}}
