/*
 * Represents one step of a walk across the board, from a source position to a destination
 * position, with a step count. GetNextPosition fans out from the destination to its four
 * orthogonal neighbours and returns them as new vectors one step further on. Neighbour coordinates
 * come from the static BoardDefine helpers, using the stored type and define, and only positions
 * that define reports as existing are kept.
 */
using System.Collections.Generic;
using Weiqi.Board.Analysis;
namespace Weiqi.Board.Analysis {
    public class MiniVector {
        public BoardPosition source = null;
        //basepoint
        public BoardPosition dest = null;
        //change point
        private BoardDefine define = null;
        private WeiQiType type;

        public int step = 0;

        public MiniVector(BoardDefine define, WeiQiType type, 
                          BoardPosition source, BoardPosition dest, int step) {
            this.source = source;
            this.dest = dest;
            this.step = step;
            this.define = define;
            this.type = type;
        }

        /// <summary>
        /// Builds the next frontier from dest. Candidates that do not exist on the board are
        /// dropped, and so is the one equal to source, so the walk never steps straight back. Each
        /// survivor becomes a vector from the current dest with step incremented, for example step
        /// 3 yields children at step 4.
        /// </summary>
        public LinkedList<MiniVector> GetNextPosition() {
            LinkedList<MiniVector> vv = new LinkedList<MiniVector>();
            BoardPosition[] pp = new BoardPosition[4];

            pp[0] = new BoardPosition(NextX(dest.X), dest.Y);
            pp[1] = new BoardPosition(PrevX(dest.X), dest.Y);

            pp[2] = new BoardPosition(dest.X, NextY(dest.Y));
            pp[3] = new BoardPosition(dest.X, PrevY(dest.Y));

            for (int i = 0; i < pp.Length; i++) {
                if (this.define.exists(pp[i])) {
                   // Only the position this vector came from is excluded, so longer loops can
                   // still revisit positions.
                   if (!pp[i].equals(this.source)) {
                       vv.AddLast(new MiniVector(define, type, dest, pp[i], step + 1));
                   }
                }
            }
            return vv;
        }

        public  int NextX(int x) {
            return BoardDefine.nextX(this.type, this.define, x);
        }

        public  int NextY(int y) {
            return BoardDefine.nextY(this.type, this.define, y);
        }

        public  int PrevX(int x) {
            return BoardDefine.prevX(this.type, this.define, x);
        }

        public  int PrevY(int y) {
            return BoardDefine.prevY(this.type, this.define, y);
        }
    }
}
