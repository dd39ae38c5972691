/*
 * Encodes and decodes one ColorBall room operation as a signed type byte followed by the payload
 * that this type owns: a record, a step, or a board position. Read and Write branch on the same
 * three cases in the same order, so each side stays the mirror of the other. Each case hands off
 * to the payload type's own Read or Write. Read fills only the field that matches type and leaves
 * the other two null.
 */
namespace ColorBall.Info
{
    /// <summary>
    /// One operation of a ColorBall room, passed by the server to every member: a whole record
    /// (a new game), one step, or the ball the player selected.
    /// </summary>
    public class ColorBallOperation
    {
        public ColorBallOperationType type;
        public BoardPosition p;
        public ColorBallStep step;
        public ColorBallRecord record;

        public static ColorBallOperation Read(netclient.JServerReader reader)
        {
            ColorBallOperation op = new ColorBallOperation();
            // Any other type value reads only this byte and returns with all three payload fields
            // null.
            op.type = (ColorBallOperationType)reader.ReadSbyte();
            switch (op.type)
            {
                case ColorBallOperationType.game_record:
                    op.record = ColorBallRecord.Read(reader);
                    break;
                case ColorBallOperationType.one_step:
                    op.step = ColorBallStep.Read(reader);
                    break;
                case ColorBallOperationType.select:
                    op.p = BoardPosition.Read(reader);
                    break;
            }
            return op;
        }

        public static void Write(ColorBallOperation op, netclient.JServerWriter writer)
        {
            writer.Write((sbyte)op.type);
            switch (op.type)
            {
                case ColorBallOperationType.game_record:
                    ColorBallRecord.Write(op.record, writer);
                    break;
                case ColorBallOperationType.one_step:
                    ColorBallStep.Write(op.step, writer);
                    break;
                case ColorBallOperationType.select:
                    BoardPosition.Write(op.p, writer);
                    break;
            }
        }
    }
}
