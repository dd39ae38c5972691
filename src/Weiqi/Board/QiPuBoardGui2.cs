/*
 * Lets a board used for QiPu choose the side to move from a NextStepColorType setting instead of
 * plain alternation read from the logic board. The fixed-color types always give that color. The
 * alternating types track the last accepted stone in a field of their own, and the ABC, abc and
 * flag types give Empty. no_value falls back to BoardGui2's rule.
 */
namespace Weiqi.Board
{
    public class QiPuBoardGui2:BoardGui2
    {
        private NextStepColorType nextStepColorType = NextStepColorType.no_value;
        /// <summary>
        /// Kept apart from the logic board's last color. It is set by the alternating types' setter
        /// and by each accepted SetStone.
        /// </summary>
        StoneColor LastStoneColor = StoneColor.Empty;

        public override StoneColor NextStepColor()
        {
            StoneColor next = StoneColor.Black;
            switch (this.NextStepColorType)
            {
                case NextStepColorType.no_value:
                    next = base.NextStepColor();
                    break;
                case NextStepColorType.black:
                    next = StoneColor.Black;
                    break;
                case NextStepColorType.white:
                    next = StoneColor.White;
                    break;
                // Example: after setting black_white, LastStoneColor is White, so Black is next;
                // once a Black stone is accepted, White is next.
                case NextStepColorType.black_white:
                case NextStepColorType.white_black:
                    if (this.LastStoneColor == StoneColor.Black)
                    {
                        next = StoneColor.White;
                    }
                    else if (this.LastStoneColor == StoneColor.White)
                    {
                        next = StoneColor.Black;
                    }
                    else
                    {
                        next = StoneColor.Empty;
                    }
                    break;
                case NextStepColorType.ABC:
                case NextStepColorType.abc:
                case NextStepColorType.flag_1:
                case NextStepColorType.flag_2:
                    next = StoneColor.Empty;
                    break;
                default:
                    break;
            }
            return next;
        }
        public NextStepColorType NextStepColorType
        {
            set
            {
                // Only the two alternating types seed LastStoneColor; other values leave it as it
                // was.
                nextStepColorType = value;
                if (value == NextStepColorType.black_white)
                {
                    this.LastStoneColor = StoneColor.White;
                }
                else if (value == NextStepColorType.white_black)
                {
                    this.LastStoneColor = StoneColor.Black;
                }
            }
            get
            {
                return nextStepColorType;
            }
        }

        public override bool SetStone(Stone s)
        {
            // Stones replayed through BoardGui2.SetStone(list) also reach this override, so
            // LastStoneColor follows the last stone of a replay.
            bool IsOk =  base.SetStone(s);
            if (IsOk)
            {
                this.LastStoneColor = s.Color;
            }
            return IsOk;
        }
    }

}
