/*
 * Wraps a tree of QiPuNode records in view models for a WPF tree view, built recursively by
 * CreateViewModel, with each node holding its Parent, Children, its record and a shared selection
 * callback. Within one parent the sibling list reads as a sequence of successive steps, and child
 * lists branch off from a node, which is how Prev, Next and SelectedPath walk the tree. Selecting
 * a node clears selection across the whole tree, rebuilds a GameRecord from the path that leads to
 * it, and passes that record to the callback. LangStrSet should be called on the root after
 * creation, since CreateViewModel leaves lang unset and Header reads it for explain and non-stone
 * operation nodes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.ComponentModel;
using System.Linq;



namespace Weiqi.Blog {
	/// <summary>
	/// Represents a node in the tree view
	/// </summary>
	public class QiPuNodeViewModel : INotifyPropertyChanged {
		MyLang.LangStr lang;
		/// <summary>
		/// 构造时调用
		/// </summary>
		private QiPuNodeViewModel() {
			Children = new ObservableCollection<QiPuNodeViewModel>();
		}

		/// <summary>
		/// Pushes the language strings down the whole subtree and refreshes Header, because explain
		/// and operation headers are built from lang.
		/// </summary>
		public void LangStrSet(MyLang.LangStr lang) {
			this.lang = lang;
			foreach ( var item in this.Children )
				item.LangStrSet(lang);
			OnPropertyChanged("Header");
		}
        /// <summary>
        /// This is used to create the view model for the root node.
        /// </summary>
        /// <param name="Node">The record node that holds the data and list of children.</param>
        /// <param name="s">The callback invoked when a node is selected.</param>
        /// <returns>A QiPuNodeViewModel object.</returns>
        public static QiPuNodeViewModel CreateViewModel(QiPuNode Node, SelectQiPu s) {
            return CreateViewModel(null, Node, s);
        }
        /// <summary>
        /// Used to create the view model for a child node.
        /// </summary>
        /// <param name="parent">The parent NodeViewModel.</param>
        /// <param name="Node">The record node that holds the data and list of children.</param>
        /// <param name="s">The callback invoked when a node is selected.</param>
        /// <returns>A QiPuNodeViewModel object.</returns>
        static QiPuNodeViewModel CreateViewModel(QiPuNodeViewModel parent, QiPuNode Node, SelectQiPu s) {
            // Recurses depth-first, so the view model's Children keep the same order as
            // Node.Children, and each child gets the same callback.
            QiPuNodeViewModel viewModel = new QiPuNodeViewModel();
            viewModel.Parent = parent;
            viewModel.Data = Node;
			viewModel.callBack = s;
            foreach ( QiPuNode child in Node.Children )
                viewModel.Children.Add(CreateViewModel(viewModel, child, s));
            return viewModel;
        }



		public QiPuNodeType NodeType {
			get {
				return Data.Type;
			}
		}

		/// <summary>
		/// Uses the placed stone's color when the node has an operation with a stone, then an
		/// explain stone's color, and otherwise Empty.
		/// </summary>
		public Weiqi.Board.StoneColor Color {
			get {
				if ( Data != null && Data.Operation != null && Data.Operation.qiziStone != null )
					return Data.Operation.qiziStone.Color;
				else if ( Data != null && Data.Type == QiPuNodeType.explain_stone ) {
					return Data.ExplainStone.Color;
				}

				return Weiqi.Board.StoneColor.Empty;
			}
		}

		public Weiqi.Info.GameOperationType OperationType {
			get {
				if ( Data != null && Data.Operation != null ) {
					return Data.Operation.type;
				}
				return Weiqi.Info.GameOperationType.no_value;
			}
		}

		/// <summary>
		/// For a stone on a 19 board at X=3, Y=15: X+1=4 becomes "D", and TwoPosStr(16) gives
		/// 19-16+1=4, so the header is "Number (D , 4)" followed by two spaces and NodeName.
		/// </summary>
		public string Header {
			get {
				string s="";
				switch ( NodeType ) {
					case QiPuNodeType.no_value:
					s="no value";
					break;
					case QiPuNodeType.explain:
					s = lang.Reference ;
					break;
					case QiPuNodeType.game_operation:
                        if ( OperationType == Weiqi.Info.GameOperationType.qizi ) {
                            // Only placing moves show a coordinate; other operation types use the
                            // localized text from GameOperation.ToString.
                            s = Data.Operation.qiziStone.Number + " ("
								+ IntToCharStr(Data.Operation.qiziStone.Position.X + 1) + " , "
                                + TwoPosStr(Data.Operation.qiziStone.Position.Y + 1) + ")";
                        } else {
                            s=Weiqi.Info.GameOperation.ToString(lang, Data.Operation );
                        }    
					break;
					case QiPuNodeType.game_rule:
					s=Data.Rule.ToString ();
					break;
					case QiPuNodeType.explain_stone:
					s = Data.ExplainStone.Number + " ("
						+ IntToCharStr(Data.ExplainStone.Position.X + 1) + " , "
						+ TwoPosStr(Data.ExplainStone.Position.Y + 1) + ")";
					break;
				}
				return s+"  "+Data.NodeName ;
			}
		}
        /// <summary>
        /// Turns a 1-based row index into a count from the far edge: BoardSize - i + 1, so on a 19
        /// board i=1 gives " 19" and i=19 gives "1"; the leading space is added when i, not the
        /// result, is 1 to 9.
        /// </summary>
        private string TwoPosStr(int i) {
            if ( i > 0 && i < 10 ) {
                return " " + (Data.Rule.BoardSize - i + 1);
            }
            return "" + (Data.Rule.BoardSize - i + 1);
        }
        /// <summary>
        /// Maps 1 to 25 onto CharTable; any other value yields "i".
        /// </summary>
        private string IntToCharStr(int i) {
            if ( i > 0 && i <= CharTable.Length ) {
                return CharTable[i - 1];
            }
            return "i";
        }

		private QiPuNode _Data;

		public QiPuNode Data{
			get {
				return _Data;
			}
			set {
				_Data = value;
				OnPropertyChanged("Header");
			}
		}
		/// <summary>
		/// True for the root, and otherwise when this node is the final entry of its parent's
		/// Children.
		/// </summary>
		public bool IsLastSon(){
			if ( Parent == null )
				return true;
			int count = 0;
			foreach ( QiPuNodeViewModel child in Parent.Children ) {
				if ( child == this ) {
					if ( count < Parent.Children.Count - 1 ) {
						return false;
					}
				}
				count++;
			}
			return true;
		}
		/// <summary>
		/// The root and any game operation or rule node are kept; for other nodes the whole subtree
		/// goes, from both the view tree and the record tree.
		/// </summary>
		public void DelNodeOrSubTree() {
			if ( Parent == null )
				return;
			if ( Data.Type==QiPuNodeType.game_operation
				||Data.Type== QiPuNodeType.game_rule) {
				return;
			}
			Parent.Children.Remove( this );
			Parent.Data.Children.Remove( Data );
			OnPropertyChanged("Children");
		}
        /// <summary>
        /// Appends the record at the end of Data.Children but inserts its view model at the front
        /// of Children, then selects it, which fires the callback, and expands this branch upward.
        /// </summary>
        public QiPuNodeViewModel AddNode(QiPuNode NewNode) {
            Data.Children.AddLast(NewNode);
            QiPuNodeViewModel NewNodeVM = new QiPuNodeViewModel();
			NewNodeVM.callBack = callBack;
			NewNodeVM.Parent = this;
			NewNodeVM.Data = NewNode;
			NewNodeVM.lang = lang;
			Children.Insert(0,NewNodeVM);
			NewNodeVM.IsSelected = true;
			IsExpanded = true;

			OnPropertyChanged("Children");
			return NewNodeVM;
        }
		/// <summary>
		/// Same as AddNode except the view model also goes to the end, so view and record orders
		/// match.
		/// </summary>
		public QiPuNodeViewModel AddNodeLastSon( QiPuNode NewNode ) {
			Data.Children.AddLast(NewNode);
			QiPuNodeViewModel NewNodeVM = new QiPuNodeViewModel();
			NewNodeVM.callBack = callBack;
			NewNodeVM.Parent = this;
			NewNodeVM.Data = NewNode;
			NewNodeVM.lang = lang;
			Children.Insert( Children.Count,NewNodeVM );
			NewNodeVM.IsSelected = true;
			IsExpanded = true;

			OnPropertyChanged( "Children" );
			return NewNodeVM;
		}
		/// <summary>
		/// Adds after the parent's last child, not directly after this node; returns null at the
		/// root.
		/// </summary>
		public QiPuNodeViewModel AddNodeAsBrother(QiPuNode NewNode) {
            if ( Parent == null )
                return null;
            return Parent.AddNodeLastSon( NewNode );
        }
		/// <summary>
		/// Steps back one sibling; from the first sibling it returns the parent, and from the root
		/// null.
		/// </summary>
		public QiPuNodeViewModel Prev() {
            QiPuNodeViewModel prev = null;
			if ( Parent == null ) //根节点
				return null;
			else {
                QiPuNodeViewModel now = Parent.Children.First();
				if ( now == this )
					return Parent;
				foreach ( QiPuNodeViewModel child in Parent.Children ) {
					if ( child == this ) {
						return now;
					}
					now = child;
				}
			}
			return prev;//不可能返回null
		}
		/// <summary>
		/// At the root or at the last sibling it moves into the first child, or returns null when
		/// there is none; otherwise it returns the next sibling.
		/// </summary>
		public QiPuNodeViewModel Next() {

            QiPuNodeViewModel after = null;
			if ( Parent == null ) { //根节点
				if ( Children.Count > 0 ) {
					after = Children.First() ;
				} else {
					after = null;
				}
			} else {
				if ( Parent.Children.Last() == this ) {//最后一个
					if ( Children.Count > 0 ) {
						after = Children.First() ;
					} else {
						after = null;
					}
				} else {
					bool BeSelected = false;
					foreach ( QiPuNodeViewModel child in Parent.Children ) {
						if ( child == this ) {
							BeSelected = true; ;
						} else {
							if ( BeSelected ) {
								after = child;
								break;//跳出foreach
							}
						}
					}
				}
			}
			return after;//可能返回null
		}

		public event PropertyChangedEventHandler PropertyChanged;



        /// <summary>
        /// Returns the node's 'parent'.
        /// </summary>
        public QiPuNodeViewModel Parent { get; set; }

        /// <summary>
        /// Returns the logical child nodes of this node.
        /// </summary>
        public ObservableCollection<QiPuNodeViewModel> Children { get; set; }


		/// <summary>
		/// Gets or sets a value indicating whether the node is expanded.
		/// </summary>
		public bool IsExpanded {
			get {
				return _isExpanded;
			}
			// Setting true also expands every ancestor in turn through the recursive Parent call,
			// so the node becomes visible.
			set {
				if ( value != _isExpanded ) {
					_isExpanded = value;
					OnPropertyChanged( "IsExpanded" );
				}

				// Expand all the way down to top-level.
				if ( _isExpanded && Parent != null )
					Parent.IsExpanded = true;
			}
		}

		/// <summary>
		/// Bold marks the selected node; assignments to this property are ignored.
		/// </summary>
		public System.Windows.FontWeight FontWeight {
			set {

			}
			get {
				if ( _isSelected ) {
					return System.Windows.FontWeights.Bold;
				} else {
					return System.Windows.FontWeights.Normal;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the node is selected.
		/// </summary>
		public bool IsSelected {
			get {

				return _isSelected;
			}
			set {
				// Fires only on a false-to-true change, before _isSelected is updated, with the
				// record rebuilt from SelectedPath. The node selected before is set back, and the
				// branch opened down to this node.
				if ( value && !_isSelected ) {
					QiPuNodeViewModel root = this;
					while ( root.Parent != null )
						root = root.Parent;
					// Unselect also sets this node false, which is harmless because _isSelected is
					// still false here and the final block below sets it.
					root.Unselect();
					if ( Parent != null )
						Parent.IsExpanded = true;
					// The path and record are built before this node's flag changes, so they don't
					// depend on it.
					LinkedList<QiPuNodeViewModel> nodes = SelectedPath();
					Weiqi.Info.GameRecord content = ToGameRecord(nodes);
                    if ( callBack != null )
						callBack.Invoke( content );
				}
				if ( _isSelected != value ) {
					_isSelected = value;
					OnPropertyChanged( "IsSelected" );
					OnPropertyChanged( "FontWeight" );
					OnPropertyChanged( "Header" );
				}
			}
		}
		/// <summary>
		/// Walks the subtree clearing selection; called on the root it clears the whole tree.
		/// </summary>
		private void Unselect() {
			IsSelected = false;
			foreach ( QiPuNodeViewModel child in Children )
				child.Unselect();
		}
		/// <summary>
		/// Replays the path into a fresh record: operations are appended in path order, explain
		/// stones become placing operations, a rule node replaces the rule, explain and empty nodes
		/// add nothing, and FlagStones ends up taken from the last node in the path.
		/// </summary>
		static private Weiqi.Info.GameRecord ToGameRecord(LinkedList<QiPuNodeViewModel> d) {
			Weiqi.Info.GameRecord source = new Info.GameRecord();
			QiPuNode qipu;
			Weiqi.Info.GameOperation op;
			foreach ( QiPuNodeViewModel node in d ) {
				qipu = node.Data;
				switch ( qipu.Type ) {
					case QiPuNodeType.game_operation:
					source.Operations.AddLast( qipu.Operation );
					break;
					case QiPuNodeType.no_value:
					break;
					case QiPuNodeType.explain:
					break;
					case QiPuNodeType.game_rule:
					source.Rule = qipu.Rule;
					break;
					case QiPuNodeType.explain_stone:
					op = new Weiqi.Info.GameOperation();
					op.type = Weiqi.Info.GameOperationType.qizi;
					op.qiziStone = qipu.ExplainStone;
					source.Operations.AddLast( op );
					break;
				}
                // Assigned for every node, so each later node overwrites the earlier value.
                source.FlagStones = qipu.FlagStones;
			}
			return source;
		}
		/// <summary>
		/// 返回当前节点子树选中节点组成的路径
		/// </summary>
		/// <returns></returns>
		private LinkedList<QiPuNodeViewModel> SelectedPath() {
			LinkedList<QiPuNodeViewModel> nodes = new LinkedList<QiPuNodeViewModel>();
			if ( Parent != null ) {
				LinkedList<QiPuNodeViewModel> toNow =  Parent.SelectedPath();
				foreach ( QiPuNodeViewModel child in Parent.Children ) {
					toNow.AddLast( child );
					if ( child == this ) {
						break;
					}

				}
				nodes = toNow;
			} else {
				nodes.AddFirst( this );
			}
			return nodes;
		}



		/// <summary>
		/// Always "no value", so NameContainsText is true only for search text contained in that
		/// string, ignoring case.
		/// </summary>
		public string Name {
			get { 
                return "no value"; 
            }
        }



        /// <summary>
        /// Returns true if this node's name contains the search text.
        /// </summary>
        /// <param name="text">The search text.</param>
        /// <returns>True if the search text is found in this node's name.</returns>
		public bool NameContainsText( string text ) {
			// Empty or null search text never matches.
			if ( string.IsNullOrEmpty( text ) ||
				string.IsNullOrEmpty( Name ) ) {
				return false;
			}
			return Name.IndexOf( text, StringComparison.InvariantCultureIgnoreCase ) > -1;
		}


		#region Data


		bool _isExpanded;
		bool _isSelected;
		SelectQiPu callBack;

		/// <summary>
		/// Raises PropertyChanged with the given name only when a handler is attached.
		/// </summary>
		protected virtual void OnPropertyChanged( string propertyName ) {
			if ( this.PropertyChanged != null )
				this.PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
		}

		/// <summary>
		/// Column letters for the header: 25 entries that skip "I", indexed by IntToCharStr with a
		/// 1-based column.
		/// </summary>
		private static string[] CharTable = new string[] {
			 "A" ,"B" ,"C" ,"D" ,"E" ,"F" ,"G" ,"H" ,
			 "J" ,"K" ,"L" ,"M" ,"N" ,"O" ,"P" ,"Q" ,
			 "R" ,"S" ,"T" ,"U" ,"V" ,"W" ,"X" ,"Y" ,"Z" };
		#endregion
	}
}
