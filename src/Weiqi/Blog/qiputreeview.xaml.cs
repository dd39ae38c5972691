/*
 * Shows a game record tree in a tree view and moves the selection through it. SetQiPu wraps a root
 * node in a view model that becomes the single item of the bound collection. The navigation and
 * edit methods start from the tree's selected item, and fall back to that root when nothing is
 * selected. Moves are made by setting IsSelected on the target view model, not by setting the
 * tree's selection directly.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Weiqi.Info;


namespace Weiqi.Blog
{
	public partial class QiPuTreeView : UserControl
	{
		private MyLang.LangStr lang;
		private QiPuNode data;
		private QiPuNodeViewModel dataViewModel;
		/// <summary>
		/// Bound as the tree's items source in the constructor, so clearing and refilling it is
		/// what changes the displayed tree.
		/// </summary>
		ObservableCollection<QiPuNodeViewModel>  ViewModelRoot = new ObservableCollection<QiPuNodeViewModel>();
		
		public QiPuTreeView()
		{
			this.InitializeComponent();
			this._tree.ItemsSource = ViewModelRoot;
		}
		public void LangStrSet(MyLang.LangStr lang)
		{
			// Either call order works, because a language set before SetQiPu is applied to the new
			// view model there.
			this.lang = lang;
			if(DataViewModel != null)
				this.DataViewModel.LangStrSet(lang);
		}
		public void SetQiPu(QiPuNode root, SelectQiPu s)
		{
			this.data = root;
			this.DataViewModel = QiPuNodeViewModel.CreateViewModel(root, s);
			if(lang != null) this.DataViewModel.LangStrSet(lang);
			
			ViewModelRoot.Clear();
			ViewModelRoot.Add(this.DataViewModel);
			// After loading, the last child of the root is selected; with three children the third
			// is chosen. A root without children leaves the selection as it was.
			if(this.DataViewModel.Children != null && this.DataViewModel.Children.Count > 0)
			{
				this.DataViewModel.Children[this.DataViewModel.Children.Count-1].IsSelected = true;
			}
		}
		
		public QiPuNodeViewModel  DataViewModel {
			get{
				return dataViewModel;
			}
			private set{
				dataViewModel = value;
			}
		}
		 
		/// <summary>
		/// 棋谱跳转至开始点
		/// </summary>
		public void SelectedFirst()
		{
			if(this.DataViewModel == null) return;
			this.DataViewModel.IsSelected = true;
		}
		
		public void SelectedLast()
		{
			 if(DataViewModel == null) return;
			 QiPuNodeViewModel node = (QiPuNodeViewModel)this._tree.SelectedItem;
			 if(node == null) node = DataViewModel;
			 QiPuNodeViewModel p = node;
			 // Follows Next() from the start node until it returns null, then selects that node; a
			 // start node with no Next() is selected itself.
			 while(true)
			 {
			 	if(p.Next()== null)
			 	{
			 		p.IsSelected = true;
			 		break;
			 	}
			 	p = p.Next();
			 }
		}
		
		public void SelectedNext()
		{
			if(DataViewModel == null) return;
			QiPuNodeViewModel node = (QiPuNodeViewModel)this._tree.SelectedItem;
			if(node == null)  node = DataViewModel;
			
			if(node.Next() != null)
			{
				node.Next().IsSelected = true;
			}
		}
		
		public void SelectedNext5()
		{
			// Each call reads the tree's selected item again, so the steps advance only as far as
			// the selection follows IsSelected; at the end of the record the remaining calls do
			// nothing.
			for(int i = 0; i < 5; i ++)
			{
				SelectedNext();
			}
		}
		public void SelectedPrev()
		{
			if(DataViewModel == null) return;
			QiPuNodeViewModel node = (QiPuNodeViewModel)this._tree.SelectedItem;
			if(node == null)  node = DataViewModel;
			
			if(node.Prev() != null)
			{
				node.Prev().IsSelected = true;
			}
		}
		
		public void SelectedPrev5()
		{
			for(int i = 0; i < 5; i ++)
			{
				SelectedPrev();
			}
		}
		
		/// <summary>
		/// 编辑当前选中节点。
		/// </summary>
		public QiPuNodeViewModel EditNode()
		{
			QiPuNodeViewModel node = (QiPuNodeViewModel)this._tree.SelectedItem;
			if(node == null) node = DataViewModel;
			if(node == null) return null;
			// The edited data is written back only when the dialog was closed with OK.
			QiPuNodeEditorDialog diag = new QiPuNodeEditorDialog();
			diag.Data = node.Data;
			diag.LangStrSet(lang);
			diag.ShowDialog();
			// The node is returned whether or not the dialog was confirmed.
			if(diag.Ok) node.Data = diag.Data;
			return node;
		}
		
		/// <summary>
		/// 在选中的节点上新建一个兄弟节点。一个显示的节点
		/// </summary>
		/// <returns></returns>
		public QiPuNodeViewModel AddRefenceHeadNode()
		{
			QiPuNodeViewModel node = (QiPuNodeViewModel)this._tree.SelectedItem;
			if(node == null) node = DataViewModel;
			if(node == null) return null;
			
			// The new node is an explain node named ref; where it is placed is decided by AddNode
			// of the selected view model.
			QiPuNode data = new QiPuNode();
			data.Type = QiPuNodeType.explain;
			data.NodeName = "ref";
			
			return node.AddNode(data);
		}
		
		public void DelNode()
		{
			QiPuNodeViewModel node = (QiPuNodeViewModel)this._tree.SelectedItem;
			if(node == null) node = DataViewModel;
			if(node == null) return;

			node.DelNodeOrSubTree();			
		}
	}
}
