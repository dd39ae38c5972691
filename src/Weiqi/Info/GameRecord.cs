/*
 * Holds one game's players, rule, ordered operations, result and per-side line-break state, and
 * converts them to and from the server stream. Read parses two player heads and a record tree,
 * rebuilds rule, operations and result from the tree's children, then reads the break-line fields.
 * The tree is cached and rebuilt through QiPu whenever its child count no longer matches the
 * operation count, so Write emits a tree that tracks the list's length. SetColor assigns Black and
 * White from the rule's users.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Weiqi.Blog;
using Weiqi.Board;
using netclient;
using Weiqi.Info;

namespace Weiqi.Info
{
    public class GameRecord
    {
        public UserInfoHead Black;
        public UserInfoHead White;

        /// <summary>
        /// Rule, operations and result start as fresh objects, so a new record can be filled and
        /// written without Read; flagStones starts null.
        /// </summary>
        private GameRule rule = new GameRule();
        private LinkedList<GameOperation> operations = new LinkedList<GameOperation>();
        private GoGameResult result = new GoGameResult();
        private int beKilledBlackStoneCount;
        private int beKilledWhiteStoneCount;
        private LinkedList<Stone> flagStones;

        public int BeKilledBlackStoneCount { get => beKilledBlackStoneCount; set => beKilledBlackStoneCount = value; }
        public int BeKilledWhiteStoneCount { get => beKilledWhiteStoneCount; set => beKilledWhiteStoneCount = value; }
        public GameRule Rule
        {
            get { return rule; }
            set { rule = value; }
        }

        /// <summary>
        /// Rebuilds only when the tree is missing or its child count differs from the operation
        /// count: with 3 operations and a 3-child tree the cache is returned, and after a fourth
        /// AddLast the next access rebuilds. Swapping one operation for another keeps the count and
        /// so keeps the old tree.
        /// </summary>
        public QiPuNode QiPu
        {
            get {
                if ((qipuTree == null) 
                    || (qipuTree.Children.Count != operations.Count))
                {
                    buildQipuTree();
                }
                return qipuTree; 
            }
        }

        public QiPuInfoHead InfoHead
        {
            get
            {
                // Builds a new head on each access, with begin and end both stamped with the
                // current time and names and levels read from Black and White at that moment.
                return new QiPuInfoHead()
                {
                   BeginTime = DateTime.Now,
                   EndTime = DateTime.Now,
                   BlackLevel = Black.Level,
                   BlackName = Black.Name,
                   WhiteLevel = White.Level,
                   WhiteName = White.Name,
                   Rule = rule,
                   Result = result,
                   Info = "",
                   Title = "",
                   Steps = this.Steps,
                   Number = 0
                };
            }
        }

        /// <summary>
        /// Counts placed stones, with each agreed regret taking back two and the running total
        /// floored at zero. Three qizi then regret_agree gives 1, and regret_agree after one qizi
        /// gives 0, not -1. Other types are ignored.
        /// </summary>
        public short Steps
        {
            get
            {
                int res = 0;
                foreach (GameOperation o in Operations)
                {
                    if (o.type == GameOperationType.qizi)
                    {
                        res++;
                    }
                    else if (o.type == GameOperationType.regret_agree)
                    {
                        res -= 2;
                        if (res < 0) res = 0;
                    }
                }
                return (short)res;
            }
        }
        public bool blackBreakLine = false;
        public bool whiteBreakLine = false;
        /// <summary>
        /// Each side starts at a count of 5 and a timer of 5 * 60 = 300; Read overwrites all six
        /// fields.
        /// </summary>
        public sbyte blackBreakLineCount = 5;
        public sbyte whiteBreakLineCount = 5;
        public short blackBreakLineTimer = 5 * 60;
        public short whiteBreakLineTimer = 5 * 60;
        

        public LinkedList<Stone> FlagStones { get => flagStones; set => flagStones = value; }

        public LinkedList<GameOperation> Operations
        {
            get { return operations; }
        }

        public GoGameResult Result
        {
            get { return result; }
        }

        private QiPuNode qipuTree = null;

        public StoneColor NetStepColor() {
            return StoneColor.Black;
        }

        /// <summary>
        /// 根据
        /// 规则Rule::BasicSetWeiqiLevel 或
        /// 规则Rule::BasicSetWeiqiFriend
        /// 中的执子方式，对Player : Black, White 赋值。
        /// </summary>
        public void SetColor() {
            // With a guess colour, or another rule type, Black and White keep their previous
            // values.
            if ((rule.type == GameType.WeiqiUpDownLevel)
                && (rule.weiqiLevel.basicSet.color != BasicSetWeiqiLevel.guess))
            {
                if (rule.weiqiLevel.basicSet.color == BasicSetWeiqiLevel.black)
                {
                    Black = rule.sourceUser;
                    White = rule.destUser;
                }
                else
                {
                    White = rule.sourceUser;
                    Black = rule.destUser;
                }
            }
            if ((rule.type == GameType.WeiqiFriend)
                && (rule.weiqiFriend.basicSet.color != BasicSetWeiqiFriend.guess))
            {
                // Every friend colour from black_9 through black, by enum order, seats the source
                // user as Black; any other non-guess value seats it as White.
                if ((rule.weiqiFriend.basicSet.color >= BasicSetWeiqiFriend.black_9)
                    && (rule.weiqiFriend.basicSet.color <= BasicSetWeiqiFriend.black))
                {
                    Black = rule.sourceUser;
                    White = rule.destUser;
                }
                else
                {
                    White = rule.sourceUser;
                    Black = rule.destUser;
                }
            }
        }

        private void buildQipuTree()
        {
            // The root carries the rule, and each child wraps one operation in list order, all
            // sharing the same rule instance.
            QiPuNode root = new QiPuNode();
            root.Type = QiPuNodeType.game_rule;
            root.Rule = rule;

            QiPuNode node;

            foreach (GameOperation op in operations )
            {
                node = new QiPuNode();
                node.Type = QiPuNodeType.game_operation;
                node.Operation = op;
                node.Rule = rule;

                root.Children.AddLast(node);
            }

            qipuTree = root;
        }

        public static GameRecord Read(netclient.JServerReader reader)
        {
            GameRecord rec = new GameRecord();
            rec.Black = UserInfoHead.Read(reader);
            rec.White = UserInfoHead.Read(reader);
            rec.qipuTree = QiPuNode.Read(reader);
            if (rec.qipuTree.Type == QiPuNodeType.game_rule) {
                rec.rule = rec.qipuTree.Rule;
                foreach (QiPuNode n in rec.qipuTree.Children) {
                    // Children of other types are skipped, which leaves more children than
                    // operations, so the first QiPu access replaces the read tree. If several
                    // result operations appear, the last one wins.
                    if (n.Type == QiPuNodeType.game_operation) {
                        rec.operations.AddLast(n.Operation);
                        n.Rule = rec.qipuTree.Rule;
                        if (n.Operation.type 
                            == GameOperationType.server_publish_game_result) {
                            rec.result = n.Operation.result ;
                        }
                    }
                }
            }

            // The break-line fields follow the tree as boolean, signed byte and short, first for
            // black and then for white; Write emits them in the same order.
            rec.blackBreakLine = reader.ReadBoolean();
            rec.blackBreakLineCount = reader.ReadSbyte();
            rec.blackBreakLineTimer = reader.ReadShort();
            rec.whiteBreakLine = reader.ReadBoolean();
            rec.whiteBreakLineCount = reader.ReadSbyte();
            rec.whiteBreakLineTimer = reader.ReadShort();
            return rec;
        }

        public static void Write(netclient.JServerWriter writer, GameRecord r)
        {
            UserInfoHead.Write(writer, r.Black);
            UserInfoHead.Write(writer, r.White);
            // Goes through QiPu, so a record built here or grown since gets its tree first.
            QiPuNode.Write(writer, r.QiPu);
            writer.Write(r.blackBreakLine);
            writer.Write(r.blackBreakLineCount);
            writer.Write(r.blackBreakLineTimer);
            writer.Write(r.whiteBreakLine);
            writer.Write(r.whiteBreakLineCount);
            writer.Write(r.whiteBreakLineTimer);
        } 
    }
}
