/*
 * Holds a GoTmpField, created with the object, in its public go field.
 */
using Weiqi.Info;

namespace netclient
{
	/// <summary>
	/// 这个类存储共享变量，同一个房间中的不同session共享数据
	/// 例如，“同意退棋”按钮，如果一方退棋，对方阅读后隐藏按钮，自己的Window类是不能隐藏的，需要借用当前类实现操作
	/// </summary>
	public class UserTmpInfo
	{
		public GoTmpField go = new GoTmpField();
	}
}
