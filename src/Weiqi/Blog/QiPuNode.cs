/*
 * Converts a tree of game-record nodes to and from the netclient binary stream. Each node is laid
 * out as a signed-byte type, then a payload chosen by that type, then a short count of marked
 * stones followed by the stones, then a short count of children followed by each child's full
 * record. The layout is therefore depth-first pre-order. Write produces it by recursion, while
 * Read rebuilds the same order with an explicit stack over ReadNode. Once the whole tree is read,
 * the root's rule is pushed down through the Rule setter.
 */
using Weiqi.Board;
using Weiqi.Info;
using System;
using System.Collections.Generic;
using System.Linq;
using netclient;

namespace Weiqi.Blog
{
    /// <summary>
    /// 图谱节点
    /// </summary>
    public class QiPuNode
    {
        /// <summary>
        /// Writes d and then, recursively, its whole subtree, in exactly the order Read expects. A
        /// type outside the switch writes no payload but still writes the stone and child lists.
        /// Both counts are cast to short, so each list must stay below 32768 entries to read back
        /// correctly.
        /// </summary>
        public static void Write(JServerWriter w,QiPuNode d)
        {
            w.Write((sbyte)d.Type);//QiPuNodeType
            switch (d.Type)
            {
                // A no_value node carries only its type byte; its name and description are not
                // sent.
                case QiPuNodeType.no_value:
                    break;
                case QiPuNodeType.explain:
                    w.Write(d.NodeName);
                    w.Write(d.NodeDescription);
                    break ;
                case QiPuNodeType.explain_stone:
                    w.Write(d.NodeName);
                    w.Write(d.NodeDescription);
                    Stone.Write(w,d.ExplainStone);
                    break ;
                case QiPuNodeType.game_rule:
                    w.Write(d.NodeName);
                    w.Write(d.NodeDescription);
                    GameRule.Write(w,d.Rule);
                    break ;
                case QiPuNodeType.game_operation:
                    w.Write(d.NodeName);
                    w.Write(d.NodeDescription);
                    GameOperation.Write(w,d.Operation);
                    break ;
            }
            w.Write((short)d.FlagStones.Count);
            foreach (Stone s in d.FlagStones)
            {
                Stone.Write(w,s);
            }
            w.Write((short)d.Children.Count);
            foreach (QiPuNode n in d.Children)
            {
                Write(w,n);
            }    
        }
        /// <summary>
        /// Rebuilds the tree written by Write. Each stack entry pairs a node with how many of its
        /// children are still unread. Example: a root with children A (which has one child A1) and
        /// B. (root,2) reads A and leaves (root,1),(A,1). (A,1) reads A1. (A1,0) and (A,0) are then
        /// dropped, and (root,1) reads B.
        /// </summary>
        public static QiPuNode Read(JServerReader r)
        {
            int childCount;
            QiPuNode root = ReadNode(r, out childCount);
            //  读取子节点（按深度优先顺序，使用显式栈）
            Stack<KeyValuePair<QiPuNode, int>> pending = new Stack<KeyValuePair<QiPuNode, int>>();
            pending.Push(new KeyValuePair<QiPuNode, int>(root, childCount));
            while (pending.Count > 0)
            {
                KeyValuePair<QiPuNode, int> top = pending.Pop();
                if (top.Value <= 0) continue;
                // The parent is re-pushed with one fewer before the child is pushed, so it sits
                // below the child. Its next sibling is therefore read only after this child's
                // whole subtree, as the pre-order layout requires.
                pending.Push(new KeyValuePair<QiPuNode, int>(top.Key, top.Value - 1));
                QiPuNode cNode = ReadNode(r, out childCount);
                top.Key.Children.AddLast(cNode);
                pending.Push(new KeyValuePair<QiPuNode, int>(cNode, childCount));
            }
            // The Rule setter copies the root's rule down to every node read below it.
            if (root.Rule != null)
                root.Rule = root.Rule;
            return root;
        }
        /// <summary>
        /// Reads one node's type, payload, marked stones and child count, but none of its children.
        /// The count is handed back so Read knows how many node records follow for this node. A
        /// type value outside the switch reads no payload, mirroring Write.
        /// </summary>
        private static QiPuNode ReadNode(JServerReader r, out int childCount)
        {
            QiPuNode node = new QiPuNode();
            node.Type = (QiPuNodeType)r.ReadSbyte();
            switch (node.Type)
            {
                case QiPuNodeType.no_value:
                    break ;
                case  QiPuNodeType.explain:
                    node.NodeName =  r.ReadString();
                    node.NodeDescription =  r.ReadString();
                    break ;
                case QiPuNodeType.explain_stone :
                    node.NodeName =  r.ReadString();
                    node.NodeDescription =  r.ReadString();
                    node.ExplainStone =  Stone.Read(r);
                    break ;
                case QiPuNodeType.game_rule :
                    node.NodeName =  r.ReadString();
                    node.NodeDescription =  r.ReadString();
                    // The node has no children yet, so the Rule setter here only stores the value.
                    node.Rule =  GameRule.Read(r);
                    break ;
                case QiPuNodeType.game_operation :
                    node.NodeName =  r.ReadString();
                    node.NodeDescription =  r.ReadString();
                    node.Operation =  GameOperation.Read(r);
                    break ;
            }
            //	读取标记的棋子
		    int num_stone =  r.ReadShort();
		    for(int c = 0 ; c < num_stone ; c++)
		    {		
			    Stone stone =  Stone.Read(r);
			    node.FlagStones.AddLast(stone);
		    }
		    //  读取子节点数目
		    childCount =  r.ReadShort();
            return node;
        }
        /// <summary>
        /// 图谱节点类型。
        /// </summary>
        public QiPuNodeType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }
        private QiPuNodeType type;
        ///节点类型为 "对弈规则"
        public GameRule Rule
        {
            get
            {
                return rule;
            }
            set
            {
                // Copies the rule down through every current descendant, but children added later
                // do not get it; Read hands the root's rule down once the whole tree is read.
                rule = value;
                foreach (QiPuNode n in Children)
                {
                    n.Rule = rule;
                }
            }
        }
        private GameRule rule=null;
        ///节点类型为 "网络对弈棋局操作"
        /// 棋局操作
        public GameOperation Operation
        {
            get
            {
                return operation;
            }
            set
            {
                operation = value;
            }
        }
        private GameOperation operation;

        /// <summary>
        /// 节点名称
        /// </summary>    
        public string NodeName
        {
            get
            {
                return nodeName;
            }
            set
            {
                nodeName = value;
            }
        }
        private string nodeName;

        /// <summary>
        /// 节点描述
        /// </summary>    
        public string NodeDescription
        {
            get
            {
                return nodeDescription;
            }
            set
            {
                nodeDescription = value;
            }
        }
        private string nodeDescription;

        ///节点类型为 "自增标记的棋子和解释"	
        public Stone ExplainStone
        {
            get
            {
                return explainStone;
            }
            set
            {
                explainStone = value;
            }
        }
        private Stone explainStone;


        //	节点关系
        //-------------------------------------------------------
        /// <summary>
        /// 节点对应的子节点（变化的分支）
        /// </summary>
        public LinkedList<QiPuNode> Children
        {
            get
            {
                return children;
            }
            set
            {
                children = value;
            }
        }
        private LinkedList<QiPuNode> children;

        /// <summary>
        /// 节点所标记的棋子（主要对于解释节点）
        /// </summary>
        public LinkedList<Stone> FlagStones
        {
            get
            {
                return flagStones;
            }
            set
            {
                flagStones = value;
            }
        }
        private LinkedList<Stone> flagStones;

        //-------------------------------------------------------
        public QiPuNode()
        {
            // Both lists start empty so Write can take their counts and ReadNode can append
            // without null checks. Name and description start as empty strings rather than null.
            this.Children = new LinkedList<QiPuNode>();
            this.FlagStones = new LinkedList<Stone>();
            this.NodeName = "";
            this.NodeDescription = "";

        }

    }

    /// <summary>
    /// Each value is the signed byte that opens a node record in the stream, so renumbering one
    /// changes how existing records are read.
    /// </summary>
    public enum QiPuNodeType : sbyte
    {
        no_value = 0,
        game_rule = 1,
        game_operation = 2,
        explain = 3,
        explain_stone = 4
    }

    public delegate void SelectQiPu(GameRecord gr);
}
