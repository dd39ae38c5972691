using System.Collections.Generic;

namespace ColorBall.Info
{
    /// <summary>
    /// The ColorBall state of a room that a member receives on entering: the creator's grades and
    /// the operations of the game so far, to be replayed in order.
    /// </summary>
    public class ColorBallGame
    {
        public LinkedList<Grade2> creatorGrades = new LinkedList<Grade2>();
        public LinkedList<ColorBallOperation> data = new LinkedList<ColorBallOperation>();

        public static ColorBallGame Read(netclient.JServerReader reader)
        {
            ColorBallGame game = new ColorBallGame();
            int count = reader.ReadInt();
            for (int i = 0; i < count; i++)
                game.creatorGrades.AddLast(Grade2.Read(reader));
            count = reader.ReadInt();
            for (int i = 0; i < count; i++)
                game.data.AddLast(ColorBallOperation.Read(reader));
            return game;
        }
    }
}
