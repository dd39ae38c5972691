/*
 * Checks QiPuNode, the tree that annotates a game record. Written and read back through Wire, it
 * keeps each node's kind, body and children in order. A GameRecord's QiPu, wrapped by
 * QiPuNodeViewModel, hands the callback given at creation a replay of the moves up to whichever
 * node is selected.
 */
using System.Collections.Generic;
using System.Linq;
using Weiqi.Blog;
using Weiqi.Board;
using Weiqi.Info;
using Xunit;
using GameType = Weiqi.Info.GameType;

namespace galsato.Tests
{
    /// <summary>
    /// The annotated game record of the user page: its tree on the wire and on the board.
    /// </summary>
    public class QiPuTests
    {
        /// <summary>
        /// Builds a qizi operation that places a stone of the given colour at (x, y), sent by "a".
        /// </summary>
        static GameOperation Stone(StoneColor c, int x, int y)
        {
            return new GameOperation() { type = GameOperationType.qizi, sender = "a", qiziStone = new Stone(c, new BoardPosition(x, y)) };
        }

        static GameRule Rule()
        {
            UserInfoHead u = new UserInfoHead() { Name = "a", Level = new GoLevel(1) };
            // Both sides are the same user, and after the round trip only the room number, 3, is
            // checked.
            return new GameRule() { type = GameType.WeiqiFriend, sourceUser = u, destUser = u, roomNumber = 3 };
        }

        [Fact]
        public void EveryKindOfNodeComesBackWithItsChildrenInOrder()
        {
            QiPuNode root = new QiPuNode() { Type = QiPuNodeType.game_rule, NodeName = "rule", Rule = Rule() };
            QiPuNode move = new QiPuNode() { Type = QiPuNodeType.game_operation, Operation = Stone(StoneColor.Black, 2, 3) };
            QiPuNode note = new QiPuNode() { Type = QiPuNodeType.explain, NodeName = "idea", NodeDescription = "why not here" };
            // An explain_stone node carries a numbered stone and a list of flagged points.
            QiPuNode variation = new QiPuNode() { Type = QiPuNodeType.explain_stone, ExplainStone = new Stone(StoneColor.White, new BoardPosition(5, 5)) { Number = 2 } };
            variation.FlagStones.AddLast(new Stone(StoneColor.Empty, new BoardPosition(1, 1)) { Flag = StoneFlag.FLAG_A });
            // A node with nothing set reads back as no_value.
            QiPuNode empty = new QiPuNode();
            note.Children.AddLast(variation);
            note.Children.AddLast(empty);
            root.Children.AddLast(move);
            root.Children.AddLast(note);

            // QiPuNode.Read is passed as the reader, so one call on the root brings back the whole
            // tree.
            QiPuNode back = Wire.RoundTrip(w => QiPuNode.Write(w, root), QiPuNode.Read);
            Assert.Equal(QiPuNodeType.game_rule, back.Type);
            Assert.Equal(3, back.Rule.roomNumber);
            // Children come back in the order they were added: the move before the note.
            Assert.Equal("game_operation explain", string.Join(" ", back.Children.Select(c => c.Type)));
            Assert.True(back.Children.First.Value.Operation.qiziStone.Position.equals(new BoardPosition(2, 3)));
            QiPuNode n = back.Children.Last.Value;
            Assert.Equal("why not here", n.NodeDescription);
            Assert.Equal("explain_stone no_value", string.Join(" ", n.Children.Select(c => c.Type)));
            QiPuNode v = n.Children.First.Value;
            Assert.Equal(2, v.ExplainStone.Number);
            Assert.Equal(StoneFlag.FLAG_A, v.FlagStones.Single().Flag);
            // The rule reaches the nodes below the root's children, for their headers.
            Assert.Same(back.Rule, v.Rule);
        }

        [Fact]
        public void ARecordsTreeGivesBackTheMovesUpToTheChosenNode()
        {
            GameRecord game = new GameRecord() { Rule = Rule() };
            game.Operations.AddLast(Stone(StoneColor.Black, 3, 3));
            game.Operations.AddLast(Stone(StoneColor.White, 15, 15));
            game.Operations.AddLast(Stone(StoneColor.Black, 3, 15));
            // QiPu builds a tree whose root has one child per operation, three here.
            QiPuNode tree = game.QiPu;
            Assert.Equal(3, tree.Children.Count);

            List<GameRecord> shown = new List<GameRecord>();
            // The lambda collects each record the view model shows, so the last one in the list
            // answers the latest selection.
            QiPuNodeViewModel root = QiPuNodeViewModel.CreateViewModel(tree, g => shown.Add(g));
            // Selecting the second move yields a record with the first two operations, ending at
            // (15, 15) and sharing the game's rule object.
            root.Children[1].IsSelected = true;
            GameRecord replay = shown.Last();
            Assert.Same(game.Rule, replay.Rule);
            Assert.Equal(2, replay.Operations.Count);
            Assert.True(replay.Operations.Last.Value.qiziStone.Position.equals(new BoardPosition(15, 15)));

            // Choosing another node sets the first back, so choosing it again shows it again.
            root.Children[2].IsSelected = true;
            // The second node is cleared when the third is picked, and the third yields all three
            // moves.
            Assert.False(root.Children[1].IsSelected);
            Assert.Equal(3, shown.Last().Operations.Count);
            root.Children[1].IsSelected = true;
            Assert.Equal(2, shown.Last().Operations.Count);
        }
    }
}
