/*
 * Holds the data of one annotated board-diagram node: a title, explanation text, a marked stone
 * with an integer kind, a list of other nodes the explanation refers to, and a list of stones
 * under the key point. Every property and field is private, and the class declares no methods or
 * constructor of its own. As a result, only code inside this class can read or change this state.
 */
using System.Collections.Generic;
using Weiqi.Info;

namespace Weiqi.Board
{
    /// <summary>
    /// 围棋图谱节点.
    /// </summary>
    public class WeiqiManualNode
    {
        

        //	节点属性
        //-------------------------------------------------------
        /// <summary>
        /// 题目
        /// </summary>
        private string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }
        private string title = "";

        /// <summary>
        /// 解释
        /// </summary>
        private string Explain
        {
            get
            {
                return explain;
            }
            set
            {
                explain = value;
            }
        }
        private string explain = "";

        /// <summary>
        /// 标记棋子
        /// </summary>
        private Stone Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }
        /// <summary>
        /// Starts as a fresh Stone rather than null.
        /// </summary>
        private Stone key = new Stone();

        /// <summary>
        /// 标记的类型（避免误解）
        /// </summary>
        private int KeyPoint
        {
            get
            {
                return keyPoint;
            }
            set
            {
                keyPoint = value;
            }
        }
        private int keyPoint = 0;


        //	节点关系
        //-------------------------------------------------------
        /// <summary>
        /// 解释引用的节点
        /// </summary>
        private LinkedList<WeiqiManualNode> references = new LinkedList<WeiqiManualNode>();

        /// <summary>
        /// 关键点的子节点
        /// </summary>
        private LinkedList<Stone> subkeys = new LinkedList<Stone>();

    }

}
