/*
 * Represents one node of an SGF game tree. It holds its raw property text, a list of parsed
 * SgfActions, links to its parent and child variations, and optional title and commentary text.
 * getAllNode walks a tree breadth-first from its root into a flat list, and toString joins the
 * content with each action's text. Parent and child links are set separately, so linking two nodes
 * takes both setParent and addChild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Weiqi.Sgf
{
    //定义节点类
    public class SgfNode
    {
        /// <summary>
        /// 父节点链接
        /// </summary>
        public SgfNode parent;

        /// <summary>
        /// 子节点链接,支持变化树和分支
        /// </summary>
        public List<SgfNode> children;

        /*
         * 节点内容，内容首项字符应该可以表示SGF技法的类别
         *
         * T       T[aj]
         * L       L[dd:qq]
         * CR      CR[dd][jj]
         * SQ      SQ[ff]
         *
         * CR[jj]TR[dd]
         *
         * B       B[gc]
         * W       W[li]
         * AE      AE[bb][dd]
         * AB      AB[bb:cc]
         *
         * C       C[gree:3]
         */
        public string content;
        public List<SgfActions> allActions;

        public bool hasParsed = false;

        /// <summary>
        /// A value of -1 marks a position that has not been set.
        /// </summary>
        public int startPosition = -1; //当前节点开始的位置
        public int endPosition = -1;//当前节点结束的位置

        /// <summary>
        /// 对局标题
        /// </summary>
        public StringBuilder gameTitle = new StringBuilder("");

        /// <summary>
        /// 对局讲解
        /// </summary>
        public StringBuilder gameExplain = new StringBuilder("");

        //默认构造
        public SgfNode()
        {
            this.parent = null;
            // The lists start empty rather than null, so getAllNode and toString can iterate them
            // on any new node.
            this.children = new List<SgfNode>();
            this.allActions = new List<SgfActions>();
            this.content = "";
        }

        //获取树中的所有节点
        public static List<SgfNode> getAllNode(SgfNode root)
        {
            Queue<SgfNode> queue = new Queue<SgfNode>();
            List<SgfNode> listNode = new List<SgfNode>();
            if (root == null)
                return listNode;
            // Breadth-first order: a root with children A and B, where A has child C, yields root,
            // A, B, C.
            queue.Enqueue(root);
            listNode.Add(root);
            while (queue.Count > 0)
            {
                SgfNode temp = queue.Dequeue();
                // A null entry in a children list ends the walk. That null stays in the result,
                // and nodes still queued are not visited.
                if (temp == null)
                {
                    break;
                }
                if (temp.children.Count <= 0)
                    continue;
                foreach (SgfNode node in temp.children)
                {
                    queue.Enqueue(node);
                    listNode.Add(node);
                }
            }
            return listNode;
        }

        public bool isRoot()
        {
            if (this.parent == null)
                return true;
            return false;
        }

        //添加有棋子在棋盘上走子以外的动作状态的添加
        public void addActions(SgfActions actions)
        {
            this.allActions.Add(actions);
        }

        //设置父节点
        public void setParent(SgfNode parent)
        {
            this.parent = parent;
        }

        //返回父节点
        public SgfNode getParent()
        {
            return this.parent;
        }

        //添加子节点，总是返回true
        public bool addChild(SgfNode child)
        {
            this.children.Add(child);
            return true;
        }

        //获取node的内容
        public string getContent()
        {
            return this.content;
        }

        //设置content的内容
        public void setContent(string s)
        {
            this.content = s;
        }

        //输出node的内容
        public string toString()
        {
            // With no action list the content is returned with a trailing space. Otherwise each
            // action's text is appended after a single space, e.g. content "B[gc]" plus one action
            // gives "B[gc] " followed by that action's text.
            if (this.allActions == null)
                return this.content + " ";
            StringBuilder result = new StringBuilder(this.content == null ? "" : this.content);
            foreach (SgfActions a in this.allActions)
            {
                result.Append(" " + a.toString());
            }
            return result.ToString();

        }
    }
}
