/*
 * Builds the main tab control: four game views are created once as fields when the control is
 * constructed, and each is wrapped in its own tab, in the order they are added.
 */
using System.Windows;
using System.Windows.Controls;

namespace galsato
{
  /// <summary>
  /// MainTabItem.xaml 的交互逻辑
  /// </summary>
  public partial class MainTabItem : UserControl
  {
    private Weiqi.Hall.WeiqiHall weiqiHall=new Weiqi.Hall.WeiqiHall();
	private Weiqi.Room.WeiqiRoom weiqiRoom=new Weiqi.Room.WeiqiRoom();
	private Weiqi.Board.WeiqiBoard3D weiqiBoard3d=new Weiqi.Board.WeiqiBoard3D();
    public ColorBall.ColorBallMainGuiV4 colorball=new ColorBall.ColorBallMainGuiV4();
	
    public MainTabItem()
    {
      InitializeComponent();
      // Runs after InitializeComponent because addMyItem adds to TabRoot, which the XAML creates.
      init();
    }
	private void init()
	  {
		{
          addMyItem("五子彩球",colorball);
          addMyItem("围棋大厅",weiqiHall);
          addMyItem("围棋房间",weiqiRoom);
          addMyItem("3D",weiqiBoard3d);
        }
	  }
	/// <summary>
	/// Each call appends one new tab whose header is the given text and whose content is the given
	/// control.
	/// </summary>
	public void addMyItem(string head,Control item)
	  {
        TabItem item2=new TabItem();
        item2.Content=item;
        item2.Header=head;
        TabRoot.Items.Add(item2);
	  }
  }
}
